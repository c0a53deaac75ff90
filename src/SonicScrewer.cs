/*
 * Pushes every active entity on the side the player faces with a PUSH hit. It shows its effect and
 * the player's Sonic Screwer animation for weaponDuration (1 s).
 */
using UnityEngine;

public class SonicScrewer : SpecialWeapons
{
	// Use this for initialization
	void Start ()
    {
        weaponDuration = attackDuration = 1f;
        skipAttackAnimation = true;
	}
    
    public override void OnSpecialWeaponStateStart()
    {
        currentPlayer.PlayerAnimator.SetBool("Sonic Screwer",true);
        isActive = true;
        DecreaseCharges(true);
    }

    public override void OnSpecialWeaponAttack()
    {
        weaponFX.SetActive(true);
        PushEnemies();
    }

    protected override void OnDurationEnd()
    {
        isActive = false;
        weaponFX.SetActive(false);
        currentPlayer.PlayerAnimator.SetBool("Sonic Screwer", false);
        ChargesCheck();
    }

    private void PushEnemies()
    {
        for (int i = 0; i < GameSceneManager.Instance.SwarmManager.ActiveEntities.Count; i++)
        {
            Entity enemy = GameSceneManager.Instance.SwarmManager.ActiveEntities[i];

            if (enemy != null)
            {
                // Direction is compared with exact right and left vectors. An entity at exactly
                // the player's x, or any other direction value, is skipped.
                if ((currentPlayer.Direction == Vector3.right && enemy.transform.position.x > currentPlayer.transform.position.x)
                    || (currentPlayer.Direction == Vector3.left && enemy.transform.position.x < currentPlayer.transform.position.x))
                {
                    // Unlike MeleeAttack there is no tag, height or distance check, so every
                    // entity in the live list on that side can be hit.
                    IDamageable enemyDamageable = enemy.GetComponent(typeof(IDamageable)) as IDamageable;

                    if (enemyDamageable != null)
                    {
                        enemyDamageable.OnHit(_ownerId, weaponDamage, DamageType.PUSH);
                    }
                }
            }
        }
    }


}
