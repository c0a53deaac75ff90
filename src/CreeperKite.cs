/*
 * Fails on any hit to the player, whatever the damage type, and completes on an ALL_ENEMIES_DIED
 * round event.
 */
using UnityEngine;

public class CreeperKite : DailyChallenge
{
    #region Unity Life Cycle

    void OnEnable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type += Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    void OnDisable()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Player_Event_PlayerGot_Hit_By_Damage_Type;
    }

    #endregion

    #region Virtuals Overrides

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// The damage type is ignored, so one hit of any kind ends the run.
    /// </summary>
    void Player_Event_PlayerGot_Hit_By_Damage_Type(DamageType damageType)
    {
        ChallengeFailed();
    }

    #endregion
}
