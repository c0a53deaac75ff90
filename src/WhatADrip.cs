/*
 * Daily challenge completed by killing all enemies; only acid hits on the player fail it, and
 * other damage types are ignored.
 */
using UnityEngine;

public class WhatADrip : DailyChallenge
{
	private void OnEnable () 
	{
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
	}

	private void OnDisable () 
	{
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
	}
	
    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    private void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        if (damageType == DamageType.ACID)
        {
            ChallengeFailed();
        }
    }
}
