/*
 * Plays out an enemy's death: it hides the animator object, shows blood, turns off the colliders
 * and can spawn an Illumi for the enemy. After delay seconds it resurrects the enemy, raises
 * E_EnemyDied and moves to ToState. DoAfter reverses the visual and collider changes and resets
 * the timer, the scale and the turned-dwarf flag.
 */
using UnityEngine;

[System.Serializable]
public class DwarfDeathState : State {
    #region Variables

    #region Private Variables

    protected EnemyBase _enemyBase;

    protected float timer;

    #endregion

    #region Public Variables

    /// <summary>
    /// When false, DoBefore skips the Illumi spawn.
    /// </summary>
    public bool spawnIllumi = true;

    public float delay = .5f;

    #endregion

    #endregion

    #region Controller Methods

    public void Init(StateMachine fsm, Entity enemy, string toState) {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore() {
        _enemyBase.AnimatorBase.gameObject.SetActive(false);
        _enemyBase.specialFX.SetBloodActive(true);
        _enemyBase.ToggleColliders(false);
        if (spawnIllumi)
        {
            MonoSingleton<GameSceneManager>.Instance.SpawnIllumi(_enemyBase);
        }
        
    }

    public override void UpdateState(float deltaTime) {
        // The delay is timed in seconds of accumulated deltaTime; with 0.2-second frames and delay
        // 0.5, the totals are 0.2, 0.4 and 0.6, so the third update fires.
        timer += deltaTime;

        if(timer > delay)
        {
            // Resurrect runs before the event is raised, then the state switch follows.
            _enemyBase.Resurrect();

            Eve.TriggerEvent(new E_EnemyDied(_enemyBase));

            ChangeState(ToState);
        }
    }

    public override void DoAfter() {
        // The timer is reset only on exit, so the next entry counts from zero.
        timer = 0;
        _enemyBase.AnimatorBase.gameObject.SetActive(true);
        _enemyBase.specialFX.SetBloodActive(false);
        _enemyBase.ToggleColliders(true);
        _enemyBase.transform.localScale = Vector3.one;
        // Clears the TurnDwarfState flag on the enemy's special behaviour, so a later turn starts
        // from false.
        _enemyBase.specialBehavior.TurnDwarfState.hasTurnedDwarf = false;
    }

    #endregion
}
