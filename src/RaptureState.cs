/*
 * A state that raises an enemy riseSpeed units per second with its rapture effect on, then hands
 * over to ToState once duration has passed.
 */
using UnityEngine;

/// <summary>
/// Hesus Toast's rapture: the enemy rises in its light for duration seconds, then is dead.
/// </summary>
[System.Serializable]
public class RaptureState : State
{
    public float riseSpeed = 3f;
    public float duration = 1.5f;

    private EnemyBase _enemyBase;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0f;
        _enemyBase.specialFX.SetRaptureActive(true);
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        _enemyBase.transform.position += Vector3.up * riseSpeed * deltaTime;

        // The test is strict. With duration 1.5 and 0.5 s updates, the change comes on the fourth
        // update (timer 2.0), after the enemy has risen 6 units at speed 3.
        if (timer > duration)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        _enemyBase.specialFX.SetRaptureActive(false);
    }
}
