/*
 * Plays the Knockback animation on entry and does nothing per frame or on exit, so another caller
 * must change the state.
 */
using UnityEngine;

[System.Serializable]
public class FistedState : State {
    #region Variables

    #region Private Variables

    private EnemyBase _enemyBase;


    #endregion

    #endregion

    #region Controller Methods

    /// <summary>
    /// Stores ToState, though this state never reads it.
    /// </summary>
    public void Init(StateMachine fsm, Entity enemy, string toState) {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore() {
        _enemyBase.AnimatorBase.PlayAnimation("Knockback");
    }

    public override void UpdateState(float deltaTime) {
       
    }

    public override void DoAfter() {

    }

    #endregion
}
