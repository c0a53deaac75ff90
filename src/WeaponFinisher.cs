/*
 * Daily challenge limited to a katana: Start raises an event listing only that weapon, and every
 * enemy death must be flagged as a weapon kill or the run fails.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponFinisher : DailyChallenge 
{
	protected override void Start () 
	{
        base.Start();
        Eve.TriggerEvent(new E_InitWeapons(new List<string>() { "KATANA" }));
	}

	private void OnEnable () 
	{
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
	}

	private void OnDisable () 
	{
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
	}
	
    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (!enemy.IsKilledByWeapon)
        {
            ChallengeFailed();
        }
    }
}
