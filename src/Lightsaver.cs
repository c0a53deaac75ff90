/*
 * Melee weapon that turns its effect and animator on for the state and hits with ELECTRICITY
 * damage on each attack. After weaponDuration (10 s) it turns them off and checks charges.
 */
using UnityEngine;

public class Lightsaver : SpecialWeapons
{
	// Use this for initialization
	void Start ()
    {
        weaponDuration = 10f;
	}
    
    public override void OnSpecialWeaponStateStart()
    {
        SetFXActive(true);
        isActive = true;
        // A charge is spent only when at least one remains.
        if(weaponCharges >= 1)
            DecreaseCharges(true);
    }

    public override void OnSpecialWeaponAttack()
    {
        MeleeAttack(DamageType.ELECTRICITY);
    }

    protected override void OnDurationEnd()
    {
        SetFXActive(false);
        isActive = false;
        ChargesCheck();
    }

    void SetFXActive(bool state)
    {
        weaponFX.SetActive(state);
        animator.enabled = state;
    }
}
