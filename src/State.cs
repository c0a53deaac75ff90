using System;

/// <summary>
/// One behaviour of a state machine: DoBefore when entered, UpdateState each frame while current,
/// DoAfter when left. ToState names the state it hands over to.
/// </summary>
[Serializable]
public abstract class State
{
    protected StateMachine stateMachine;

    public string ToState { get; set; }

    public void Init(StateMachine fsm)
    {
        stateMachine = fsm;
    }

    public void Init(StateMachine fsm, string toState)
    {
        stateMachine = fsm;
        ToState = toState;
    }

    public void ChangeState(string stateName)
    {
        stateMachine.ChangeState(stateName);
    }

    public virtual void DoBefore()
    {
    }

    public virtual void UpdateState(float deltaTime)
    {
    }

    public virtual void FixedUpdateState()
    {
    }

    public virtual void DoAfter()
    {
    }

    public virtual void OnAnimationTrigger(AnimationEvents aEvent)
    {
    }
}
