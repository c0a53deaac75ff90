/*
 * Completes on an ALL_ENEMIES_DIED round event before a ChallengeTimer set to timeLimit finishes.
 * An enemy dying from any damage type other than FLIP_KICK fails it, as does the timer ending.
 */
using UnityEngine;

public class FlipEmOff : DailyChallenge
{
    #region Fields

    public float timeLimit = 10f;
    private ChallengeTimer timer;

    #endregion

    #region Unity Life Cycle

    void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected override void Start()
    {
        base.Start();
        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }
        // Started in Start, after OnEnable has subscribed the handler, so the finish event is
        // heard.
        timer.SetTimer(timeLimit);
    }

    void OnDisable()
    {
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    #endregion

    #region Virtuals

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    #endregion

    #region Event Handlers

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        Debug.Log(damageType);
        // Every kill is judged, so one kill of another type ends the run even when all the others
        // were flip kicks.
        if (damageType != DamageType.FLIP_KICK)
        {
            ChallengeFailed();
        }
    }

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }

    #endregion
}
