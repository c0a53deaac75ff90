/*
 * Timed daily challenge: all enemies must die by charge attack before the timer ends; a death of
 * any other type, or the timer running out, fails it.
 */
using UnityEngine;

public class TearGas : DailyChallenge {

    public float timeLimit = 10f;
    private ChallengeTimer timer;

    protected void OnEnable()
    {
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished += ChallengeTimer_Event_TimeFinished;
    }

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
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
        ChallengeTimer.Event_TimeFinished -= ChallengeTimer_Event_TimeFinished;
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

    /// <summary>
    /// Checked per death, so a single non-charge kill fails the run even if the other kills
    /// qualify.
    /// </summary>
    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        if (damageType != DamageType.CHARGE_ATTACK)
        {
            ChallengeFailed();
        }
    }
    
    private void ChallengeTimer_Event_TimeFinished()
    {
        ChallengeFailed();
    }
}
