/*
 * Throws the weapon as a projectile that catches enemies and kills them when the throw ends.
 * OnSpecialWeaponStateStart records the current parent, triggers the player animation, spends a
 * charge and turns the effects on after a delay. OnSpecialWeaponAttack detaches the weapon, turns
 * it to face the player's direction and hands it to weaponThrow. Each enemy it touches is parented
 * to the weapon and stored in hittedEnemies. OnStateEnd runs on weaponThrow's reset event, or
 * after Deactivate's delay while the weapon is active. It kills and destroys those enemies, puts
 * the weapon back under its old parent unless it is used, and hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JetFister : SpecialWeapons
{
    public GameObject shadowFX;
    public ThrowingWeapon weaponThrow;
    /// <summary>
    /// Parent the weapon had when the state started. OnStateEnd restores it because
    /// OnSpecialWeaponAttack clears the parent.
    /// </summary>
    Transform initialTransform;
    const float FX_DELAY = 0.75f;
    /// <summary>
    /// Enemies caught in the current throw, so each one is reparented and hit only once. OnStateEnd
    /// empties it.
    /// </summary>
    List<EnemyBase> hittedEnemies = new List<EnemyBase>();
    const string jetAnimation = "Activate";

    float deactivationDelay = 1f;
    // Use this for initialization

    protected override void Awake()
    {
        hittedEnemies = new List<EnemyBase>();
        base.Awake();
    }

    void OnEnable()
    {
        // Subscribed on enable and removed in OnDisable, so a disabled weapon ignores
        // weaponThrow's reset.
        weaponThrow.ThwrowableWeaponReseted += OnStateEnd;
    }

    void Start ()
    {
        attackDuration = 1f;
        weaponDuration = .1f;
        skipAttackAnimation = true;
	}
	
	void OnDisable()
    {
        ActivateFX(false);
        weaponThrow.ThwrowableWeaponReseted -= OnStateEnd;
    }

    public override void RangedWeaponCollision(EnemyBase enemy, IDamageable damageable)
    {
        if (!hittedEnemies.Contains(enemy))
        {
            hittedEnemies.Add(enemy);
            // The enemy is parented to the weapon. The hit deals 0 damage because the kill happens
            // in OnStateEnd.
            enemy.transform.SetParent(transform);
            damageable.OnHit(_ownerId, 0, DamageType.JETFISTER);
        }
    }
    public override void OnSpecialWeaponStateStart()
    {
        initialTransform = transform.parent;
        currentPlayer.PlayerAnimator.SetTrigger("JetFister");
        isActive = true;
        DecreaseCharges(true);
        StartCoroutine(StartFX());
    }

    public override void OnStateEnd()
    {
        ActivateFX(false);
        if (hittedEnemies != null)
        {
            for (int i = 0; i < hittedEnemies.Count; i++)
            {
                // Entries that compare equal to null, such as already destroyed Unity objects, are
                // skipped.
                if (hittedEnemies[i] != null)
                {
                    hittedEnemies[i].Kill();
                    Destroy(hittedEnemies[i].gameObject);
                }
            }
            hittedEnemies.Clear();
        }
        // isUsed is read before ChargesCheck below, so only earlier ends affect it here. Otherwise
        // the weapon is reattached and its local transform reset, which undoes the rotation and
        // flipped scale set in OnSpecialWeaponAttack.
        if (!isUsed)
        {
            transform.SetParent(initialTransform);
            animator.SetBool(jetAnimation, false);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
        weaponThrow.isActive = false;
        isActive = false;
        ChargesCheck();
        transform.gameObject.SetActive(false);
        Eve.TriggerEvent(new E_UnEquipWeapons());
    }

    public override void Deactivate()
    {
        if (isActive)
        {
            // While a throw is active, hiding waits deactivationDelay seconds and then runs
            // OnStateEnd instead of the base reset.
            StartCoroutine(DeactivationDelay(deactivationDelay));
        }
        else
        {
            base.Deactivate();
        }
    }

    public override void OnSpecialWeaponAttack()
    {
        Vector3 playerDirection = Vector3.right;
        float directionFix = 1;

        // Any direction other than exactly right is treated as left.
        if(currentPlayer.Direction != Vector3.right)
        {
            playerDirection = Vector3.left;
            directionFix = -1;
        }

        transform.SetParent(null);
        animator.SetBool(jetAnimation,true);
        weaponThrow.ThrowWeapon(playerDirection, transform.position,currentPlayer.transform.position);
        transform.Rotate(new Vector3( -transform.rotation.eulerAngles.x, -transform.rotation.eulerAngles.y, -transform.rotation.eulerAngles.z));
        transform.Rotate(new Vector3(0, 0, 90));
        // The y scale is 1 for a rightward throw and -1 otherwise.
        transform.localScale = new Vector3(1, directionFix, 1);
    }

    void ActivateFX(bool state)
    {
        weaponFX.SetActive(state);
        shadowFX.SetActive(state);
    }

    IEnumerator DeactivationDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        OnStateEnd();
    }

    /// <summary>
    /// The effects appear FX_DELAY (0.75 s) after the state starts. ActivateFX(false) in OnStateEnd
    /// and OnDisable hides them.
    /// </summary>
    IEnumerator StartFX()
    {
        yield return new WaitForSeconds(FX_DELAY);
        ActivateFX(true);
    }
}
