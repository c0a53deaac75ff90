/*
 * Requires each kill to follow the previous one within one second. The first kill stamps startTime
 * and sets firstEnemyKilled, and each later kill within the gap restamps it; a kill after the gap
 * fails. Update also fails once the gap has passed while enemies are still active, and an
 * ALL_ENEMIES_DIED round event completes the challenge.
 */
using UnityEngine;

public class DoubleDamage : DailyChallenge
{
    #region Fields

    private int counter;
    private float startTime;
    private bool firstEnemyKilled;
    private float seconds = 1f;

    #endregion

    #region Unity Life Cycle

    protected void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    /// <summary>
    /// Fails every frame once a gap passes while an enemy is still up.
    /// </summary>
    void Update()
    {
        if (firstEnemyKilled && MonoSingleton<GameSceneManager>.Instance.SwarmManager.ActiveEntities.Count > 0)
        {
            if (Time.time - startTime > seconds)
            {
                ChallengeFailed();
            }
        }
    }

    protected void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    #endregion

    #region Virtuals

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    #endregion

    #region Event Handlers

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        // A startTime of 0 marks that no kill has been stamped yet.
        if (startTime == 0)
        {
            startTime = Time.time;
            counter++;
            firstEnemyKilled = true;
        }
        else
        {
            // Kills at 3.0 and 3.8 fall within the gap; a next kill at 5.0 comes 1.2 seconds later
            // and fails.
            if (Time.time - startTime > seconds)
            {
                ChallengeFailed();
            }
            else
            {
                counter++;
                startTime = Time.time;
            }
        }

        if (counter == seconds)
        {
            startTime = Time.time;
        }
    }

    #endregion
}
