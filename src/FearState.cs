/*
 * Keeps an enemy walking between random points in the area, picking a new point whenever it
 * arrives. Nothing in this state calls ChangeState, so the exit has to come from outside. ToState
 * is stored but not read here.
 */
using UnityEngine;

[System.Serializable]
public class FearState : State {
    #region Variables

    #region Private Variables

    private EnemyBase _enemyBase;

    private Vector2 _targetPosition;

    #endregion

    #region Public Variables

    public float speed = 6;

    #endregion

    #endregion

    #region Controller Methods

    /// <summary>
    /// Must run before entry, because UpdateState uses _enemyBase with no null check.
    /// </summary>
    public void Init(StateMachine fsm, Entity enemy, string toState) {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore() {
        // The animation is skipped for enemies without an AnimatorBase, but the movement still
        // runs.
        if (_enemyBase.AnimatorBase!=null)
        _enemyBase.AnimatorBase.PlayAnimation("Walk");

        _targetPosition = AIHelper.GenerateNewPointInArea();
    }

    public override void UpdateState(float deltaTime) {
        var dist = AIHelper.GetDistance(_enemyBase.transform.position, _targetPosition);
        // Inside 0.5 units the enemy stands still that frame and gets a new target, so it pauses
        // for one frame at each point.
        if (dist > 0.5f) {
            AIHelper.MoveTowards(_enemyBase.transform, _targetPosition, deltaTime, speed);
            _enemyBase.CheckForFlip(_targetPosition.x);
        }
        else {
            _targetPosition = AIHelper.GenerateNewPointInArea();
        }
    }

    public override void DoAfter() {

    }

    #endregion
}
