/*
 * Daily challenge in which every enemy death must be by drowning: any other damage type fails it,
 * and all enemies dying completes it.
 */
using UnityEngine;

public class Plunge : DailyChallenge
{
	public Bridge bridge;
	private float timer;
	public float secondsToActivateBridge = 5.0f;

	private void OnEnable()
	{
		EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
	}

	private void Update()
	{
		// While the round runs and the bridge is down, time accumulates; once it passes
		// secondsToActivateBridge (5 s by default), the bridge is raised again and the count
		// restarts.
		if (GameSceneManager.GameState == RoundState.GAME_STARTED && !bridge.IsBridgeActive)
		{
			timer += Time.deltaTime;
			if (timer > secondsToActivateBridge)
			{
				bridge.ActivateBridge();
				timer = 0f;
			}
		}
	}

	private void OnDisable()
	{
		EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected override void GameStarted()
    {
		bridge.ActivateBridge();
    }


   protected override void AllEnemiesDied ()
   {
		ChallengeCompleted();
   }

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.DROWN)
        {
            ChallengeFailed();
        }
    }
}
