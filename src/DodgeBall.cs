/*
 * Fails when the player is hit by a football and completes on an ALL_ENEMIES_DIED round event.
 */
using UnityEngine;

public class DodgeBall : DailyChallenge
{
    #region Unity Life Cycle

    protected void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    protected void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    #endregion

    #region Virtuals

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    #endregion

    #region Event Handlers

    void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        // Only FOOTBALL hits count; other damage leaves the challenge running.
        if (damageType == DamageType.FOOTBALL)
        {
            ChallengeFailed();
        }
    }

    #endregion
}
