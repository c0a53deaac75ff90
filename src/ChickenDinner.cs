/*
 * Sets a ChallengeTimer to timeLimit on Start and fails when it finishes; an ALL_ENEMIES_DIED
 * round event before then completes the challenge.
 */
using UnityEngine;

public class ChickenDinner : DailyChallenge
{
    #region Fields

    /// <summary>
    /// There is no default here, so the inspector value sets the limit.
    /// </summary>
    public float timeLimit;
    private ChallengeTimer timer;

    #endregion

    #region Unity Life Cycle

    protected void OnEnable()
    {
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected override void Start()
    {
        base.Start();
        if (timer == null)
        {
            timer = FindObjectOfType<ChallengeTimer>();
        }
        timer.SetTimer(timeLimit);
    }

    protected void OnDisable()
    {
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

    void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }

    #endregion
}
