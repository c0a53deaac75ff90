/*
 * Picks a landing spot inside the active area's player bounds when the state begins, moves the
 * enemy toward it at fallSpeed each update, and changes to ToState once the enemy is within 0.01
 * of it.
 */
using UnityEngine;
using System;

/// <summary>
/// An enemy coming in from the top drops onto a random spot of the floor below, then hands over.
/// </summary>
[Serializable]
public class FallState : State
{
    public float fallSpeed = 15f;

    private EnemyBase _enemyBase;
    private Vector3 landingPoint;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        Bounds floor = MonoSingleton<GameSceneManager>.Instance.ActiveArea.PlayerBounds;
        // Only x is kept from the current position, clamped into the floor, so with a floor from 0
        // to 10 an enemy entering at x 12 lands at x 10; y is drawn anywhere within the floor's
        // height.
        float x = Mathf.Clamp(_enemyBase.transform.position.x, floor.min.x, floor.max.x);
        landingPoint = new Vector3(x, UnityEngine.Random.Range(floor.min.y, floor.max.y), _enemyBase.transform.position.z);
        _enemyBase.AnimatorBase.PlayAnimation("Fall");
    }

    public override void UpdateState(float deltaTime)
    {
        AIHelper.MoveTowards(_enemyBase.transform, landingPoint, deltaTime, fallSpeed);

        if (AIHelper.GetDistance(_enemyBase.transform.position, landingPoint) < 0.01f)
        {
            ChangeState(ToState);
        }
    }
}
