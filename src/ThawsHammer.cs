/*
 * Melee weapon that shows chargedParticles while active and hits with THAWED damage on each
 * attack. After weaponDuration (6 s) it hides the particles and checks charges.
 */
using UnityEngine;

public class ThawsHammer : SpecialWeapons
{
    public GameObject chargedParticles;
	// Use this for initialization
	void Start ()
    {
        weaponDuration = 6f;
	}
	
    public override void OnSpecialWeaponStateStart()
    {
        chargedParticles.SetActive(true);
        isActive = true;
        DecreaseCharges(true);
    }

    public override void OnSpecialWeaponAttack()
    {
        MeleeAttack(DamageType.THAWED);
    }

    protected override void OnDurationEnd()
    {
        chargedParticles.SetActive(false);
        isActive = false;
        ChargesCheck();
    }
}
