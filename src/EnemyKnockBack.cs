/*
 * Knockback reaction for an enemy, run as three timed phases: a short push away from the player
 * shaped by a height curve, a stay on the ground, then a get-up, after which control goes to
 * ToState. The enemy is invulnerable from entry until the state is left. On entry it also raises a
 * leave-aggro event when its swarm status is OPEN, and runs a mission check.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EnemyKnockBack : State
{
    enum FallStates {
        KNOCKBACK,
        FALL,
        STANDUP
    }

    public float knockbackSpeed = 10;
    public float stayDownDuration = 1;
    public float knockBackDuration = 0.1f;
    public float getUpduration = 0.65f;

    public AnimationCurve knockBackCurve;

    private EnemyBase _enemyBase;
    private FallStates states;
    private Vector3 dir;
    private float timer;
    private bool nextState;

    public EnemyKnockBack()
    {

    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        this.Init(fsm);

        _enemyBase = (EnemyBase)enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _enemyBase.IsInvulnerable = true;

        _enemyBase.AnimatorBase.PlayAnimation("Knockback");
        nextState = false;

        // Flattened after normalizing, so vertical offset shrinks the push: a relative offset of
        // (3, 4) gives dir (0.6, 0, 0).
        dir = (_enemyBase.transform.position - GameSceneManager.Instance.Player.transform.position).normalized;
        dir.y = 0;

        states = FallStates.KNOCKBACK;

        if (_enemyBase.SwarmStatus == SwarmStatus.OPEN)
        {
            
            Eve.TriggerEvent(new E_EnemyRequestsAgro(_enemyBase, Aggro.LEAVE));
        }
        MissionDataLoader.CheckIfMissionIsCompleted("A4");
        timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;

        switch (states)
        {
            case FallStates.KNOCKBACK:

                if (timer < knockBackDuration)
                {

                    // The curve is read at half the elapsed time, so with the 0.1 s default it is
                    // sampled only over 0 to 0.05.
                    Vector3 pointPosition = new Vector3(_enemyBase.transform.position.x, _enemyBase.transform.position.y + knockBackCurve.Evaluate(timer * 0.5f));
                    AIHelper.MoveTowards(_enemyBase.transform, pointPosition + dir, deltaTime, knockbackSpeed);

                    AIHelper.CheckBorders(_enemyBase.transform);

                    // nextState makes the On The Ground clip start once, halfway through the push.
                    if (timer > knockBackDuration*0.5f && !nextState)
                    {
                        nextState = true;
                        _enemyBase.AnimatorBase.PlayAnimation("On The Ground");
                    }
                }
                else
                {
                    // Each phase restarts the shared timer; with the defaults the whole fall lasts
                    // about 0.1 + 1 + 0.65 = 1.75 s.
                    timer = 0;
                    states = FallStates.FALL;
                }

                break;
            case FallStates.FALL:

                if (timer > stayDownDuration)
                {
                    timer = 0;
                    states = FallStates.STANDUP;
                    _enemyBase.AnimatorBase.PlayAnimation("Getup");
                }

                break;
            case FallStates.STANDUP:

                if (timer > getUpduration)
                {
                    ChangeState(ToState);
                }

                break;
            default:
                break;
        }



    }

    public override void DoAfter()
    {
        _enemyBase.IsInvulnerable = false;
    }

}
