/*
 * Counts equipped weapons from the weapon-init event and broken weapons from the wheel, then fires
 * a durability event once every equipped weapon has broken.
 */
using UnityEngine;

public class TimeBeast : MonoBehaviour, EventListener
{
	private int equipedWeapons;
	private int brokenWeapons;

	#region IUnityMessages

	private void Awake()
	{
		// Subscribes to E_InitWeapons through Eve in Awake, while the weapon-break event is bound
		// and unbound with enable and disable.
		Eve.Listen<E_InitWeapons>(EquipWeapons, this);
	}

	private void OnEnable()
	{
		UIWheel.Event_WeaponBroke += UIWheel_Event_WeaponBroke;
	}

	private void OnDisable()
	{
		UIWheel.Event_WeaponBroke -= UIWheel_Event_WeaponBroke;
	}
	#endregion

	private void UIWheel_Event_WeaponBroke(string weapon)
	{
		brokenWeapons++;

		// The event fires only on the exact break that makes the counts equal; with 2 equipped,
		// the second break triggers it.
		if (equipedWeapons == brokenWeapons)
		{
			WeaponItem item = WeaponDataLoader.GetWeaponData(weapon);
			Eve.TriggerEvent(new E_WeaponDurabilityChanged(item.weaponName, item.durability, true));
		}
	}

	private void EquipWeapons(BaseEvent bEvent)
	{
		E_InitWeapons ibEvent = (E_InitWeapons)bEvent;
		int weaponCount = 0;

		foreach (string weapon in ibEvent.Weapons)
		{
			// Empty slots arrive as null and are not counted.
			if (weapon != null)
			{
				weaponCount++;
			}
		}

		equipedWeapons = weaponCount;
	}
}
