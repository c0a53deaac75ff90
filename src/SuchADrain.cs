/*
 * Daily challenge that passes a shrinking health value to the player's DrainHealth while the round
 * runs unpaused; the countdown reaching zero fails it, and killing all enemies completes it.
 */
using UnityEngine;

public class SuchADrain : DailyChallenge {

    public float totalTime = 100f;
    private Player player;

    private float healthTimer;

    protected override void Start() {
        base.Start();
        this.healthTimer = totalTime;
        this.player = GameSceneManager.Instance.Player as Player;
    }

    private void Update() {
        if (GameSceneManager.GameIsPaused) return;   
        if (GameSceneManager.GameState == RoundState.GAME_STARTED && player != null && player.LifeValue > 0)
        {
            this.healthTimer -= Time.deltaTime;
            if (this.healthTimer > 0)
            {
                // The value is the remaining share of totalTime as a percentage; e.g. 100 s in
                // total with 75 s left gives 75.
                float health = 100f * (this.healthTimer / totalTime);
                player.DrainHealth(health);
            }
            else 
            {
                ChallengeFailed();
            }
        }
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }
   
}
