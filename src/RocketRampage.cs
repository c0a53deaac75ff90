/*
 * Survival daily challenge: Start configures the launcher with the rocket count and homing flag,
 * the launcher fires when the game starts and stops on game completion, and the timer running out
 * completes the challenge.
 */
using UnityEngine;

public class RocketRampage : DailyChallenge {

    public int numberOfRockets = 50;
    public float timeLimit;
	public bool homming;
    public RocketLauncher rocketLauncher;
    private ChallengeTimer timer;

    protected void OnEnable()
    {
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected override void Start() {
        base.Start();
		// Configuration must come before GameStarted, which only triggers the launch.
		rocketLauncher.SetLaunchInfo(this.numberOfRockets, homming);
        if (timer == null)
        {
            timer = GameObject.FindObjectOfType<ChallengeTimer>();
        }
        timer.SetTimer(this.timeLimit);
    }

    protected void OnDisable()
    {
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    protected override void GameStarted()
    {
        rocketLauncher.LaunchRockets();
    }

    protected override void GameCompleted()
    {
        base.GameCompleted();
        rocketLauncher.StopSendingRockets();
    }

    private void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeCompleted();
    }
   
}
