/*
 * Starts its countdown only once the player turns into beast mode. The E_TransformToBeastMode
 * listener sets the ChallengeTimer to seconds on a BEAST transition. An enemy dying while
 * TransformationController reports any state other than BEAST fails the challenge, as does the
 * timer finishing, and an ALL_ENEMIES_DIED round event completes it.
 */
using UnityEngine;

public class BeastBash : DailyChallenge
{
    #region Fields

    public float seconds;
    private ChallengeTimer timer;

    #endregion

    #region Unity Life Cycle

    protected override void Awake()
    {
        base.Awake();

        Eve.Listen<E_TransformToBeastMode>(StartCounter, this);
    }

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

    #region Utility

    void StartCounter(BaseEvent bEvent)
    {
        E_TransformToBeastMode beastMode = (E_TransformToBeastMode)bEvent;

        if (beastMode.State == OBROTRAState.BEAST)
        {
            // TimerHasStarted keeps a later return to beast mode from restarting the countdown.
            if (!timer.TimerHasStarted)
            {
                timer.SetTimer(seconds);
            }
        }
    }

    #endregion

    #region Event Handlers

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        // The state is read at the moment of death, not when the hit landed.
        if (TransformationController.StateOfOBROTRA != OBROTRAState.BEAST)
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
