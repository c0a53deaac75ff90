/*
 * Melee attack state for the Capt.Anime boss. It plays the slow or fast attack animation depending
 * on the shared BubbleIsOn flag, and the boss can be hit only while this state runs. UpdateState
 * times out after a fixed duration and picks the next state. It sends the boss to the go-to-point
 * state once the special timer exceeds specialAttackTime, and otherwise back to ToState. The
 * ATTACK animation event lands the hit, and ATTACK_END leaves early. Init must run first because
 * every other method uses the boss it stores.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainAnimeAttack : State, ICanDamage
{
    /// <summary>
    /// Time limit in seconds for one visit when BubbleIsOn is false. The fast limit below applies
    /// while it is true.
    /// </summary>
    private const float slowAttackDuration = 2.5f;
    private const float fastAttackDuration = 1.2f;
    
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5;
    public DamageType DamageType { get { return _damageType; } }
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public float DamageValue { get { return _damageValue; } }

    public float specialAttackTime;

    private CaptainSailorMoon boss;

    private float attackTimer;
    /// <summary>
    /// Not reset in DoBefore, so it keeps adding up over repeated visits and only returns to zero
    /// when the go-to-point branch is taken.
    /// </summary>
    private float specialAttackTimer;

    private string goToPointState;

    public void Init(StateMachine fsm, Entity enemy, string toState, string goToPoint)
    {
        base.Init(fsm, toState);

        boss = enemy as CaptainSailorMoon;
        goToPointState = goToPoint;
    }

    public override void DoBefore()
    {
        attackTimer = 0;
        // DoAfter clears this again, so damage is accepted only while the attack state is active.
        boss.CanBeDamaged = true;

        if (!CaptainSailorMoon.BubbleIsOn)
        {
            boss.AnimatorBase.PlayAnimation(CaptainAnimeAnimator.Attack);
        }
        else
        {
            boss.AnimatorBase.PlayAnimation(CaptainAnimeAnimator.FastAttack);
        }
    }

    public override void UpdateState(float deltaTime)
    {
        attackTimer += deltaTime;
        specialAttackTimer += deltaTime;

        if (!CaptainSailorMoon.BubbleIsOn)
        {
            if (attackTimer > slowAttackDuration)
            {
                // Example with specialAttackTime = 6, bubble off and no ATTACK_END: each visit
                // adds just over 2.5 s. Visits one and two reach about 5 s and go to ToState, and
                // the third passes 6 and goes to the go-to-point state.
                if (specialAttackTimer > specialAttackTime)
                {
                    ChangeState(goToPointState);
                    specialAttackTimer = 0;
                }
                else
                {
                    ChangeState(ToState);
                }
            }
        }
        else
        {
            if (attackTimer > fastAttackDuration)
            {
                if (specialAttackTimer > specialAttackTime)
                {
                    ChangeState(goToPointState);
                    specialAttackTimer = 0;
                }
                else
                {
                    ChangeState(ToState);
                }
            }
        }
    }

    public override void DoAfter()
    {
        boss.CanBeDamaged = false;
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                AttackAction();
                break;
            
            case AnimationEvents.ATTACK_END:
                // Leaving on ATTACK_END does not reset specialAttackTimer, so time spent here
                // still counts toward the next special attack.
                ChangeState(ToState);
                break;
        }
    }

    private void AttackAction()
    {
        PlayerBase player = MonoSingleton<GameSceneManager>.Instance.Player;

        if (player != null)
        {
            // A bubble charges one hit: this hit deals DOUBLE_DAMAGE and clears the flag. From
            // then on UpdateState uses the 2.5 s limit and the next DoBefore plays the normal
            // attack.
            if (CaptainSailorMoon.BubbleIsOn)
            {
                _damageType = DamageType.DOUBLE_DAMAGE;
                CaptainSailorMoon.BubbleIsOn = false;
            }
            else
            {
                _damageType = DamageType.NORMAL;
            }

            // The hit lands only if the player is on the side the boss faces and within the
            // go-to-attack state's attackDistance.
            if (boss.Direction == Vector3.right && player.transform.position.x > boss.transform.position.x ||
                boss.Direction == Vector3.left && player.transform.position.x < boss.transform.position.x)
            {
                float distance = AIHelper.GetDistance(boss.transform.position, player.transform.position);

                if (distance <= boss.GoToAttackState.attackDistance)
                {
                    IDamageable target = player.GetComponent(typeof(IDamageable)) as IDamageable;
                    if (target != null)
                    {
                        target.OnHit(_ownerId, _damageValue, _damageType);
                    }
                }

            }
        }
    }
}
