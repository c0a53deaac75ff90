/*
 * A state that only links itself to the machine in Init and takes no action on entry, per frame or
 * on exit.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AsmundSummonState : State
{
    public AsmundSummonState()
    {

    }

    public void Init(StateMachine fsm, Entity entity)
    {
        this.Init(fsm);
    }

    public override void DoBefore()
    {

    }

    public override void UpdateState(float deltaTime)
    {

    }

    public override void DoAfter()
    {

    }

}
