/*
 * Slows the player for a timed clear: Start sets the ChallengeTimer to timeLimit and applies
 * speedModifier to the Player's move state. The timer finishing fails the challenge, and an
 * ALL_ENEMIES_DIED round event before then completes it.
 */
using UnityEngine;

public class FeelingSluggish : DailyChallenge
{
    #region Fields

    public float speedModifier = 0.5f;
    public float timeLimit = 10f;
    private ChallengeTimer timer;
    private Player player;

    #endregion

    #region Methods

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

        player = GameSceneManager.Instance.Player as Player;
        // Applied once here; nothing in this class sets the speed back.
        player.moveState.SetSpeedModifier(speedModifier);
    }

    void OnDisable()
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
