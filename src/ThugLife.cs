/*
 * Timed daily challenge: killing all enemies within the seconds limit completes it, while the
 * timer finishing first fails it.
 */
using UnityEngine;

public class ThugLife : DailyChallenge {

    public float seconds;
    private ChallengeTimer timer;

   private void OnEnable()
    {
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected override void Start() {
        base.Start();
        if (timer == null)
        {
            timer = GameObject.FindObjectOfType<ChallengeTimer>();
        }
        // Relies on a ChallengeTimer in the scene, which the scene manager places for cards with
        // hasTimer.
        timer.SetTimer(this.seconds);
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
