/*
 * Melee weapon that keeps the animator's Attacking flag on for weaponDuration (10 s) and hits with
 * DWARF damage on each attack. At the end it clears the flag, checks charges and raises the base
 * finished event.
 */
using UnityEngine;

public class TheDwarfMaker : SpecialWeapons
{
    // Use this for initialization
    void Start()
    {
        weaponDuration = 10F;
    }

    void OnEnable()
    {
        // A weapon shown again while still active and not used gets its attack animation back. The
        // flag is set only if the animator is initialized and active and enabled.
        if (isActive && !isUsed)
        {
            if (animator.isInitialized)
            {
                if (animator.isActiveAndEnabled)
                    animator.SetBool(Attack, true);
            }
        }
    }

    public override void OnSpecialWeaponStateStart()
    {
        animator.SetBool(Attack, true);
        isActive = true;
        DecreaseCharges(true);
    }

    public override void OnSpecialWeaponAttack()
    {
        MeleeAttack(DamageType.DWARF);
    }

    protected override void OnDurationEnd()
    {
        animator.SetBool(Attack, false);
        isActive = false;
        ChargesCheck();
        base.OnDurationEnd();
    }
}
