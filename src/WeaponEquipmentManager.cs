/*
 * Equips and unequips the player's weapon in response to Eve events. E_ActiveWeapon equips by name
 * or unequips, and E_WeaponDurabilityChanged resets a pooled weapon's durability when restore is
 * requested. Equipping looks the weapon up in WeaponPool, sets the combo's maximum hit count by
 * type, and either shows hand sprites or, for LEGENDARY weapons, parents a special weapon object
 * to a hand. It then updates the animator weapon type and movement speed. Init must run first,
 * since it stores the player and registers both listeners.
 */
using UnityEngine;

[System.Serializable]
public class WeaponEquipmentManager : EventListener {

    public WeaponsPool WeaponPool;
	public SpriteRenderer leftHand;
	public SpriteRenderer rightHand;
	public SpriteRenderer thumb;

    Player player;
    SpecialWeapons specialWeaponBehaviour;
    
    WeaponItem weaponData;

	public SpecialWeapons SpecialWeaponBehaviour
	{
		get { return specialWeaponBehaviour; }
	}

    /// <summary>
    /// Null means unarmed, the case PlayerCombat checks before reading weapon damage.
    /// </summary>
    public WeaponItem CurrentWeapon
    {
        get 
        {
            if (weaponData != null)
                return weaponData;
            return null; 
        }
    }

    public void Init(Player player)
    {
        this.player = player;
        Eve.Listen<E_ActiveWeapon>(SetWeapon, this);
        Eve.Listen<E_WeaponDurabilityChanged>(DurabilityChanged, this);
    }

    /// <summary>
    /// Does nothing when unarmed. Otherwise it restores the thumb for fists, returns any special
    /// weapon under the pool's transform, clears sprites and data, and resets to fist animation,
    /// default speed and a 17-hit combo.
    /// </summary>
    public void UnuseWeapon(bool doPoof = false)
	{
		if(weaponData != null)
		{
			if(weaponData.weaponType == WeaponType.FIST)
			{
				Color color = thumb.color;
				color.a = 1f;
				thumb.color = color;
			}

            if (specialWeaponBehaviour != null)
            {
                specialWeaponBehaviour.transform.SetParent(WeaponPool.transform);
                specialWeaponBehaviour.Deactivate();
                specialWeaponBehaviour = null;
            }

			leftHand.sprite = null;
			rightHand.sprite = null;
			weaponData = null;
            player.moveState.SetMovingSpeed(null);
            player.PlayerAnimator.SetWeaponType(WeaponType.FIST);
            player.combat.Combo.SetMaxHitCombo(true, 17);
		}		
	}

	void UseWeapon(string weapon)
	{
		weaponData = WeaponPool.GetWeapon(weapon);
        
		WeaponItemResources resources = WeaponPool.GetWeaponResources(weapon);

		if(resources == null)
		{
			Debug.LogError("WeaponEquipmentManager : UseWeapon - resources not found for weapon -> "+ weapon);
			return;
		}

		if(weapon != null)
		{
			// Maximum combo by type: fists 17, short, medium and long 2, and throwables switch it
			// off with (false, 0). Any other type keeps the previous setting.
			switch(weaponData.weaponType)
			{
			case WeaponType.FIST:
	            player.combat.Combo.SetMaxHitCombo(true, 17);
				break;
			case WeaponType.SHORT:
	            player.combat.Combo.SetMaxHitCombo(true, 2);
				break;
			case WeaponType.MEDIUM:
	            player.combat.Combo.SetMaxHitCombo(true, 2);
				break;
			case WeaponType.LONG:
	            player.combat.Combo.SetMaxHitCombo(true, 2);
				break;
			case WeaponType.THROWABLE:
	            player.combat.Combo.SetMaxHitCombo(false, 0);
				break;
			}
		}
        // Releases a special weapon left from an earlier equip, so at most one stays parented to a
        // hand.
        if (specialWeaponBehaviour != null)
        {
            specialWeaponBehaviour.transform.SetParent(WeaponPool.transform);
            specialWeaponBehaviour.Deactivate();
            specialWeaponBehaviour = null;
        }
        // Non-legendary weapons are plain hand sprites. Fists also get a second-hand sprite and
        // hide the thumb by alpha 0, which UnuseWeapon sets back to 1.
        if (weaponData.weaponRarety != Rarety.LEGENDARY)
        {
            leftHand.sprite = resources.weaponSprite;
            if (weaponData.weaponType == WeaponType.FIST)
            {
                rightHand.sprite = resources.secondHandSprite;

                Color color = thumb.color;
                color.a = 0f;
                thumb.color = color;
            }
            else
            {
                rightHand.sprite = null;
            }
        }
        else
        {
            leftHand.sprite = null;
            rightHand.sprite = null;
            // The pooled special object goes on the left hand, or the right for fists. The one
            // weapon named below additionally shows both sprites and hides the thumb.
            Transform parent = leftHand.transform;
            specialWeaponBehaviour = WeaponPool.GetSpecialWeapon(weaponData.weaponName);
            if (weaponData.weaponType == WeaponType.FIST)
                parent = rightHand.transform;
            if (specialWeaponBehaviour != null)
            {
                specialWeaponBehaviour.transform.SetParent(parent);
                specialWeaponBehaviour.InitWeapon(player, weaponData);
                if (weaponData.weaponName == "COCK SOCK")
                {
                    Color color = thumb.color;
                    color.a = 0f;
                    thumb.color = color;
                    leftHand.sprite = resources.weaponSprite;
                    rightHand.sprite = resources.secondHandSprite;
                }
            }
        }

		player.PlayerAnimator.SetWeaponType(weaponData.weaponType);
        player.moveState.SetMovingSpeed(weaponData);
	}

	void SetWeapon(BaseEvent bEvent)
	{
		E_ActiveWeapon weaponEvent = bEvent as E_ActiveWeapon;

		// Unequips both when Equip is false and when Equip is true with a null or empty name.
		if(weaponEvent.Equip)
		{
			if(!string.IsNullOrEmpty(weaponEvent.ActiveWeapon))
			{
				UseWeapon(weaponEvent.ActiveWeapon);
			}
			else
			{
                UnuseWeapon();
			}
		}
		else
		{
			UnuseWeapon();
		}
	}
	
	void DurabilityChanged(BaseEvent bEvent)
	{
		E_WeaponDurabilityChanged weaponEvent = bEvent as E_WeaponDurabilityChanged;
		
		// Only restore requests act here. Wear events such as HitLanded's, sent with restore
		// false, are ignored because the item's durability was already lowered.
		if(weaponEvent.RestoreDurability)
		{
			WeaponPool.GetWeapon(weaponEvent.WeaponName).ResetDurability();
		}
	}
}
