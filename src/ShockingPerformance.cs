/*
 * Daily challenge completed when all enemies die, provided each death is by electricity; any other
 * damage type reports failure at once.
 */
using UnityEngine;

public class ShockingPerformance : DailyChallenge {

    private void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    private void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.ELECTRICITY)
        {
            ChallengeFailed();
        }
    }

   
}
