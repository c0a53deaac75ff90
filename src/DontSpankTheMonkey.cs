/*
 * Requires killing every enemy but the Makeup Monkey, which must stay alive. GameStarted counts
 * the active EnemyBase entities not named "Makeup Monkey". Each other death raises counter,
 * completion fires when counter reaches that count, and a monkey death fails the challenge.
 */
using UnityEngine;

public class DontSpankTheMonkey : DailyChallenge
{
    #region Fields

    private int enemiesToKill;
    private int counter;

    #endregion

    #region Unity Life Cycle

    void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    void OnDisable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
    }

    #endregion

    #region Virtuals

    protected override void GameStarted()
    {
        foreach (var soldiers in GameSceneManager.Instance.SwarmManager.ActiveEntities)
        {
            if (soldiers is EnemyBase && ((EnemyBase)soldiers).Name != "Makeup Monkey")
            {
                enemiesToKill++;
            }
        }
    }

    #endregion

    #region Event Handlers

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (enemy.Name == "Makeup Monkey")
        {
            ChallengeFailed();
        }
        else
        {
            counter++;
        }

        // Checked after each death, the monkey's included; once failed, ChallengeCompleted returns
        // without recording.
        if (counter == enemiesToKill)
        {
            ChallengeCompleted();
        }
    }

    #endregion
}
