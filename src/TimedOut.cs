/*
 * Timed daily challenge that completes when all enemies die and fails when the timeLimit timer
 * finishes first.
 */
using UnityEngine;

public class TimedOut : DailyChallenge {

    public float timeLimit;
    private ChallengeTimer timer;

    /// <summary>
    /// Subscribes on enable and unsubscribes on disable, so a disabled instance gets no timer
    /// events.
    /// </summary>
    private void OnEnable()
    {
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected override void Start()
    {
        base.Start();
        if (timer == null)
        {
            timer = GameObject.FindObjectOfType<ChallengeTimer>();
        }
        timer.SetTimer(this.timeLimit);
    }

    private void OnDisable()
    {
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    private void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
