using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapon box panel: tells whoever follows the box (the menu tutorial) when it opens (true)
/// and when it closes (false). Opened with a weapon's name (the tutorial's gift) it hands over that
/// weapon; opened without one it takes the box's price in illumi and draws a weapon by the cards'
/// chances. A weapon already owned is paid out in weapon points of its rarity instead.
/// </summary>
public class WeaponBox : MonoBehaviour
{
    public delegate void WeaponBoxDelegate(bool opened);

    public static event WeaponBoxDelegate Event_WeaponBoxPanelOpened;

    public UISelectedWeaponCard card;
    public UIWeaponShieldAnimator shield;

    void OnEnable()
    {
        if (Event_WeaponBoxPanelOpened != null)
        {
            Event_WeaponBoxPanelOpened(true);
        }
    }

    /// <summary>
    /// Runs once the panel manager has opened the panel with its parameter.
    /// </summary>
    void Start()
    {
        string weapon = GetComponent<Panel>().Parameter;

        if (string.IsNullOrEmpty(weapon))
        {
            HCSystem.AvailableSC -= ConfigurationLoader.Configuration.weapon_pack_currency_purchase_cost;
            NotificationManager.Instance.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);
            weapon = WeaponDataLoader.GetRandomWeaponBasedOnProbability();
        }

        WeaponItem item = WeaponDataLoader.GetWeaponData(weapon);

        if (item.unlocked)
        {
            int points = WeaponPointsSystem.GetPointsFromRarety(item.weaponRarety);
            shield.UpdatePoints(points);
            WeaponPointsSystem.Credit(points);
            WeaponPointsSystem.AnimateCreditFrom(points, shield.transform.position);
            shield.BringShield();
            shield.StartCounterAnimation();
        }
        else
        {
            WeaponDataLoader.SavePurchasedWeapons(new List<string> { weapon });
        }

        card.weaponNameComponent.text = item.weaponName;
        card.weapon.sprite = WeaponDataLoader.GetWeaponIcon(weapon);
        card.weaponDescription.text = item.description;
    }

    void OnDisable()
    {
        if (Event_WeaponBoxPanelOpened != null)
        {
            Event_WeaponBoxPanelOpened(false);
        }
    }

    /// <summary>
    /// Closes the panel; the box poster hears it as the back button and shows the illumi left.
    /// </summary>
    public void Close()
    {
        PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
        Eve.TriggerEvent(new E_BackButtonClicked());
    }
}
