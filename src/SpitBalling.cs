/*
 * Survival daily challenge: fireballs launch when the game starts and stop on completion; any hit
 * to the player, of any damage type, fails it, while lasting until the timer finishes completes
 * it.
 */
using UnityEngine;

public class SpitBalling : DailyChallenge {

    public float timeLimit = 10f;
    public PoopFireBallLauncher launcher;
    private ChallengeTimer timer;

    protected void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

    protected override void Start() {
        base.Start();
        if (timer == null)
        {
            timer = GameObject.FindObjectOfType<ChallengeTimer>();
        }
        // timeLimit defaults to 10 seconds and needs a ChallengeTimer already in the scene.
        timer.SetTimer(this.timeLimit);
    }

    protected void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }


    protected override void GameStarted()
    {
        launcher.LaunchFireballs();
    }

    protected override void GameCompleted()
    {
        base.GameCompleted();
        launcher.StopFireBalls();
    }

    private void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeCompleted();
    }

    private void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        ChallengeFailed();
    }
}
