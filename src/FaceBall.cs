/*
 * Completes on an ALL_ENEMIES_DIED round event before a ChallengeTimer set to timeLimit finishes.
 * Any enemy dying from a damage type other than FOOTBALL fails the challenge, as does the timer
 * ending.
 */
using UnityEngine;

public class FaceBall : DailyChallenge
{
    #region Fields

    public float timeLimit = 10f;
    private ChallengeTimer timer;

    #endregion

    #region Unity Life Cycle

    protected void OnEnable()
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
        // Unity runs OnEnable before Start, so the finish handler is subscribed before the timer
        // starts.
        timer.SetTimer(timeLimit);
    }

    protected void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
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
        // Each death is checked, so one kill of another type ends the run.
        if (damageType != DamageType.FOOTBALL)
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
