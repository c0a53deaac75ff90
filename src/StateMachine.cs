/*
 * Stores one instance per state type in two dictionaries, one keyed by the type and one by its
 * simple name, so a state can hand over by a name string through State.ChangeState. Changing state
 * calls DoAfter on the current state, then sets the new one as current and calls its DoBefore. The
 * update calls do nothing until a state has been entered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds states by their type; a state is also found by its type name, as TransitionTo names it.
/// </summary>
public class StateMachine
{
    private readonly Dictionary<Type, State> states = new Dictionary<Type, State>();
    private readonly Dictionary<string, State> statesByName = new Dictionary<string, State>();

    public State CurrentState { get; private set; }

    public void AddState<T>(State state) where T : State
    {
        // Adding a second state under the same type replaces the first in both maps.
        states[typeof(T)] = state;
        statesByName[typeof(T).Name] = state;
    }

    public bool HasBehaviour<T>() where T : State
    {
        return states.ContainsKey(typeof(T));
    }

    /// <summary>
    /// Enters the state without leaving the current one (DoAfter is not called).
    /// </summary>
    public void SetState<T>() where T : State
    {
        // A type never added throws KeyNotFoundException from the dictionary indexer.
        Enter(states[typeof(T)]);
    }

    public void ChangeState<T>() where T : State
    {
        Change(states[typeof(T)]);
    }

    public void ChangeState(string stateName)
    {
        State state;
        // An unknown name only logs; the current state keeps running.
        if (!statesByName.TryGetValue(stateName, out state))
        {
            Debug.LogError("StateMachine: no state " + stateName);
            return;
        }

        Change(state);
    }

    public void UpdateStateMachine(float deltaTime)
    {
        if (CurrentState != null)
        {
            CurrentState.UpdateState(deltaTime);
        }
    }

    public void FixedUpdateStateMachine()
    {
        if (CurrentState != null)
        {
            CurrentState.FixedUpdateState();
        }
    }

    private void Change(State state)
    {
        if (CurrentState != null)
        {
            CurrentState.DoAfter();
        }

        Enter(state);
    }

    private void Enter(State state)
    {
        // CurrentState is set before DoBefore, so if DoBefore changes state itself, the later
        // state stays current.
        CurrentState = state;
        state.DoBefore();
    }
}
