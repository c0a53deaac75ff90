using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the next state at random by weight; a state's chance is its weight over the sum of all
/// weights.
/// </summary>
[Serializable]
public class DecisionState : State
{
    private Dictionary<string, int> decisions;

    public void Init(StateMachine fsm, Dictionary<string, int> weights)
    {
        this.Init(fsm);
        decisions = weights;
    }

    public override void UpdateState(float deltaTime)
    {
        int total = 0;
        foreach (int weight in decisions.Values)
        {
            total += weight;
        }

        int pick = UnityEngine.Random.Range(0, total);
        foreach (KeyValuePair<string, int> decision in decisions)
        {
            if (pick < decision.Value)
            {
                ChangeState(decision.Key);
                return;
            }

            pick -= decision.Value;
        }
    }
}
