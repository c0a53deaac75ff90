/*
 * Daily challenge won by knocking the jouster off before the timer runs out; it fails if the timer
 * ends or if every enemy counted at game start dies first.
 */
using UnityEngine;

public class JoustMissed : DailyChallenge {
	private ChallengeTimer timer;

    public float timeLimit = 10f;
    private int counter;
    private int totalCounter;

    protected void OnEnable()
    {
        HoboBrain.Event_JousterKnockedOff += HoboBrain_Event_JousterKnockedOff;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    /// <summary>
    /// Expects a ChallengeTimer in the scene; the scene manager instantiates one for cards with
    /// hasTimer.
    /// </summary>
    protected override void Start() {
        base.Start();
        if (timer == null)
        {
            timer = GameObject.FindObjectOfType<ChallengeTimer>();
        }
        timer.SetTimer(this.timeLimit);
    }

    protected void OnDisable()
    {
        HoboBrain.Event_JousterKnockedOff -= HoboBrain_Event_JousterKnockedOff;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected override void GameStarted()
    {
        // Taken at game start from the swarm's active entities; e.g. with 4 active, the fourth
        // death of any damage type fails the run.
        totalCounter = GameSceneManager.Instance.SwarmManager.ActiveEntities.Count;
    }

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        counter++;
        if (counter == totalCounter)
        {
            ChallengeFailed();
        }
    }

    private void HoboBrain_Event_JousterKnockedOff()
    {
        ChallengeCompleted();
    }

    private void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
