/*
 * Makes an enemy wander between random points with its colliders off, and hands over to ToState
 * once the player comes close. DoBefore turns off the colliders, starts the walk animation and
 * picks the first target. Each UpdateState call first checks the player's distance, then either
 * steps toward the target or picks a new one.
 */
using UnityEngine;

[System.Serializable]
public class DwarfBehaviourState : State {
    #region Variables

    #region Private Variables

    private EnemyBase _enemyBase;

    /// <summary>
    /// Target point the enemy walks toward; it is replaced whenever the enemy comes within 0.5
    /// units of it.
    /// </summary>
    private Vector2 _targetPosition;

    #endregion

    #region Public Variables

    public float speed = 6;

    float distRange = 1.5f;

    float yRange = 1.5f;

    #endregion

    #endregion

    #region Controller Methods

    /// <summary>
    /// Must run before the state is entered, because the other methods use _enemyBase without a
    /// null check; the as cast gives null for an Entity that is not an EnemyBase.
    /// </summary>
    public void Init(StateMachine fsm, Entity enemy, string toState) {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore() {
        // Every collider is switched off on entry, and nothing in this state switches them back
        // on.
        foreach (var item in _enemyBase.Colliders)
        {
            item.enabled = false;
        }

        _enemyBase.AnimatorBase.PlayAnimation("Walk");
        _targetPosition = AIHelper.GenerateNewPointInArea();
    }

    public override void UpdateState(float deltaTime) {
        // ChangeState does not end this call, so the movement step below still runs on the frame
        // the switch is requested.
        CheckForDeath();

        var dist = AIHelper.GetDistance(_enemyBase.transform.position, _targetPosition);
        // At a distance of 0.4 the enemy does not move that frame and only gets a new target; at
        // 0.6 it steps toward the current one.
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

    #region Private Methods

    void CheckForDeath()
    {
        var pPos = MonoSingleton<GameSceneManager>.Instance.Player.transform.position;

        // Both tests use the Init-time ranges: the player must be under 1.5 units away and under
        // 1.5 units apart vertically.
        if (Vector3.Distance(pPos, _enemyBase.transform.position) < distRange)
            if (Mathf.Abs(pPos.y - _enemyBase.transform.position.y) < yRange)
                ChangeState(ToState);
    }

    void CompletelyDead()
    {
        _enemyBase.Kill();
        
    }

    #endregion
}
