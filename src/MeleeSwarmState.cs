/*
 * Idle-and-wander behaviour for a melee enemy while it is part of a swarm. It cycles between
 * standing idle for idleTime and walking to random on-screen points, and after each idle spell has
 * a one-in-ten chance of trying to charge. Charging only happens when no other enemy is charging
 * and the machine has an EnemyChargingState; otherwise the enemy goes back to idle. Losing
 * SWARMING status at the end of an idle spell or a walk hands control to ToState. The enemy turns
 * to face the player every frame.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MeleeSwarmState : State
{
    public float idleTime = 3;
    public float moveSpeed = 4;
    public float samePositionDuration = 1;

    private enum SwarmStates
    {
        IDLE,
        WALK,
        CHARGE
    }

    float timer;
    float samePositionTimer;
    private Vector3 movePoint;
    float playerDistance = 12;

    private Vector3 previousPosition;
    private SwarmStates swarmState;

    private EnemyBase _enemyBase;

    public MeleeSwarmState()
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
        movePoint = AIHelper.GenerateNewPointInScreen(_enemyBase.transform, 7, playerDistance);
        timer = 0;
        samePositionTimer = 0;
        swarmState = SwarmStates.IDLE;
        _enemyBase.AnimatorBase.PlayAnimation("Idle");
    }

    public override void UpdateState(float deltaTime)
    {
        switch (swarmState)
        {
            case SwarmStates.IDLE:
                timer += deltaTime;

                if (timer > idleTime)
                {
                    if (_enemyBase.SwarmStatus == SwarmStatus.SWARMING)
                    {
                        // Range(0, 10) on ints yields 0 to 9, so this is a 10% chance.
                        if (UnityEngine.Random.Range(0, 10) == 0)
                        {
                            swarmState = SwarmStates.CHARGE;
                        }
                        else
                        {
                            swarmState = SwarmStates.WALK;
                            samePositionTimer = 0;
                            _enemyBase.AnimatorBase.PlayAnimation("Walk");
                            movePoint = AIHelper.GenerateNewPointInScreen(_enemyBase.transform, 7, playerDistance);

                            // Points are redrawn until one is at least 5 units away from the
                            // enemy.
                            while (AIHelper.GetDistance(_enemyBase.transform.position, movePoint) < 5)
                            {
                                movePoint = AIHelper.GenerateNewPointInScreen(_enemyBase.transform, 7, playerDistance);
                            }
                        }
                    }
                    else // lost the swarm
                    {
                        ChangeState(ToState);
                    }
                }
                break;
            case SwarmStates.WALK:
                float distance = AIHelper.GetDistance(_enemyBase.transform.position, movePoint);

                // Within 1 unit counts as arrived.
                if (distance > 1)
                {
                    AIHelper.MoveTowards(_enemyBase.transform, movePoint, deltaTime, moveSpeed);

                    // Stall detection: each frame with no movement adds to samePositionTimer, and
                    // after samePositionDuration (1 s by default) a new point is picked. Moving
                    // frames do not clear the timer.
                    if (previousPosition != _enemyBase.transform.position)
                    {
                        previousPosition = _enemyBase.transform.position;
                    }
                    else
                    {
                        samePositionTimer += deltaTime;

                        if (samePositionTimer > samePositionDuration)
                        {
                            movePoint = AIHelper.GenerateNewPointInScreen(_enemyBase.transform, 7, playerDistance);
                            samePositionTimer = 0;
                        }
                    }

                }
                else
                {
                    if (_enemyBase.SwarmStatus == SwarmStatus.SWARMING)
                    {
                        swarmState = SwarmStates.IDLE;
                        _enemyBase.AnimatorBase.PlayAnimation("Idle");
                        timer = 0;
                    }
                    else // lost the swarm
                    {
                        ChangeState(ToState);
                    }
                }

                break;
            case SwarmStates.CHARGE:
                // check if it has charging enemies
                if (GameSceneManager.Instance.SwarmManager.ChargingEnemies.Count < 1)
                {
                    if (stateMachine.HasBehaviour<EnemyChargingState>())
                    {
                        GameSceneManager.Instance.SwarmManager.FromSwarmingToAgro(_enemyBase);
                        stateMachine.ChangeState<EnemyChargingState>();
                        // This break leaves the switch, skipping the fallback to idle below.
                        break;
                    }
                }
                
                // if not let it stay in the swarm for the attack
                swarmState = SwarmStates.IDLE;
                // timer is not reset, so it stays above idleTime and the next IDLE frame rolls the
                // charge chance again at once.
                _enemyBase.AnimatorBase.PlayAnimation("Idle");
                break;
            default:
                break;
        }

        // Runs after every branch, including frames that called ChangeState.
        _enemyBase.CheckForFlip(GameSceneManager.Instance.Player.transform.position.x);
    }

    public override void DoAfter()
    {

    }
}
