using System;

/// <summary>
/// Sends a swarming enemy to its swarm state and any other to its decision state.
/// </summary>
[Serializable]
public class SwarmDecision : State
{
    private EnemyBase _enemyBase;
    private string decisionState;
    private string swarmState;

    public SwarmDecision(StateMachine fsm, EnemyBase enemy, string toDecision, string toSwarm)
    {
        this.Init(fsm);

        _enemyBase = enemy;
        decisionState = toDecision;
        swarmState = toSwarm;
    }

    public override void UpdateState(float deltaTime)
    {
        if (_enemyBase.SwarmStatus == SwarmStatus.SWARMING)
        {
            ChangeState(swarmState);
        }
        else
        {
            ChangeState(decisionState);
        }
    }
}
