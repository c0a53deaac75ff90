/*
 * Stuns every enemy whose x lies strictly inside the player's active-area bounds, then vibrates
 * the device for 2 s. OnSpecialWeaponStateStart marks the weapon active and spends a charge.
 * OnSpecialWeaponAttack stamps startTime and applies the stun. Update replaces the base timer: it
 * vibrates each frame until 2 s have passed, then deactivates the weapon and checks charges.
 */
using UnityEngine;

public class RampantDestruction : SpecialWeapons
{
    private float startTime;
    
    // Use this for initialization
    void Start()
    {
        weaponDuration = 2f;
    }

	// Update is called once per frame
    protected override void Update()
    {
        // A dodge pause stops the vibration but not the 2 s clock, because startTime is an
        // absolute Time.time.
        if (!isDodgePaused && isActive)
        {
            if (Time.time - startTime < 2)
                Handheld.Vibrate();
            else
            {
                isActive = false;
                ChargesCheck();
            }
        }
    }

    public override void OnSpecialWeaponStateStart()
    {
        isActive = true;
        DecreaseCharges(true);
    }

    public override void OnSpecialWeaponAttack()
    {
        startTime = Time.time;
        StunEnemiesOnScreen();
    }

    void StunEnemiesOnScreen()
    {
        for (int i = 0; i < GameSceneManager.Instance.SwarmManager.ActiveEntities.Count; i++)
        {
            EnemyBase rampant = GameSceneManager.Instance.SwarmManager.ActiveEntities[i] as EnemyBase;

            if (rampant != null)
            {
                if (rampant.transform.position.x < GameSceneManager.Instance.ActiveArea.PlayerBounds.max.x)
                {
                    if (rampant.transform.position.x > GameSceneManager.Instance.ActiveArea.PlayerBounds.min.x)
                    {
                        IDamageable rampantDamageable = rampant.GetComponent(typeof(IDamageable)) as IDamageable;

                        if (rampantDamageable != null)
                        {
                            // The stun time is set on the enemy before OnHit is called with STUN
                            // damage.
                            rampant.specialBehavior.StunState.stunTime = 6f;
                            rampantDamageable.OnHit(_ownerId, weaponDamage, DamageType.STUN);

                        }
                    }
                }
            }
        }
    }
}
