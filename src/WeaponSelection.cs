/*
 * Builds a paged grid of the player's unlocked weapons for choosing what to equip, leaving out
 * weapons already equipped. On enable it registers for E_WeaponEquip events, fetches the unlocked
 * list and removes the equipped names. It then spawns pages and slots, subscribes to filter events
 * and shows the filter bar. On disable it undoes all of this and destroys what it created. Spawned
 * slots are kept in a list so that equip events can find the matching slot. The same clear, filter
 * and respawn sequence runs whenever a filter is applied.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponSelection : MonoBehaviour, EventListener
{
    const int pageCount = 8;
    public UIWeaponSelectionSlot slotPrefab;
    public UIPageHandler pagePrefab;
    public Transform maskParent;
    public PageAnimator pageAnimator;

    private int pageCounter;
    private List<UIPageHandler> pages = new List<UIPageHandler>();
    /// <summary>
    /// Tracks every spawned slot, both for equip lookups and for explicit destruction in Clear.
    /// </summary>
    private List<UIWeaponSelectionSlot> spawnedSlots = new List<UIWeaponSelectionSlot>();

    private void OnEnable()
    {
        Eve.Listen<E_WeaponEquip>(EquipWeapon, this);
        List<string> allWeapons = WeaponDataLoader.GetUnLockedWeapons(true);
#region Hack to remove equiped weapons
        // Equipped weapons are removed before the page count is computed, so the count matches the
        // slots actually spawned.
        allWeapons = FilterEquipedWeapons(allWeapons);
#endregion
        SpawnPages(allWeapons.Count);
        SpawnWeapons(allWeapons);
        UIFilterButton.Event_FilterApplied += WeaponSelection_Event_FilterApplied;
        MonoSingleton<UIWeaponFilter>.Instance.ActivateFilterBar(true);
    }

    private void OnDisable()
    {
        MonoSingleton<UIWeaponFilter>.Instance.ActivateFilterBar(false);
        UIFilterButton.Event_FilterApplied -= WeaponSelection_Event_FilterApplied;
        // This pairs with the Listen call in OnEnable, so each enable registers afresh after the
        // previous one was cancelled.
        Eve.CancelListener(this, "WeaponSelection");
        Clear();
    }

    private void SpawnWeapons(List<string> weapons)
    {
        if (weapons != null && weapons.Count > 0)
        {
            for (int i = 0; i < weapons.Count; i++)
            {
                // Every eighth index starts a new page: index 8 goes on page 1, and index 16 on
                // page 2.
                if (i > 0 && (i % 8) == 0)
                {
                    pageCounter++;
                }

                UIWeaponSelectionSlot weapon = Instantiate(slotPrefab) as UIWeaponSelectionSlot;
                weapon.transform.SetParent(pages[pageCounter].transform);
                weapon.name = "WS "+ weapons[i];
                weapon.transform.localScale = Vector3.one;

                weapon.Init(weapons[i]);
                // The slot is recorded so that EquipWeapon and Clear can reach it later.
                spawnedSlots.Add(weapon);
            }
        }
    }

    private void SpawnPages(int count)
    {
        // Integer division plus one always yields at least one page: 0 weapons give 1, 7 give 1, 8
        // give 2 and 16 give 3, in which case the third page stays empty.
        int pageCount = (count / 8) + 1;

        for (int i = 0; i < pageCount; i++)
        {
            UIPageHandler page = Instantiate(pagePrefab) as UIPageHandler;
            page.transform.SetParent(maskParent, false);
            page.transform.localScale = Vector3.one;
            page.name = "Page " + (i + 1);

            pages.Add(page);
        }

        pageAnimator.IncreaseWidth(pageCount);
    }

    private void Clear()
    {
        // Slots are destroyed explicitly first, then their pages. Both lists and the page counter
        // are then reset for the next build.
        for (int i = 0; i < spawnedSlots.Count; i++)
        {
            Destroy(spawnedSlots[i].gameObject);
        }

        for (int i = 0; i < pages.Count; i++)
        {
            Destroy(pages[i].gameObject);
        }

        spawnedSlots.Clear();
        pages.Clear();
        pageCounter = 0;
    }

#region Hack
    /// <summary>
    /// For each non-null equipped name, removes the first matching entry from the list. The list
    /// passed in is changed in place and also returned.
    /// </summary>
    private List<string> FilterEquipedWeapons(List<string> allWeapons)
    {
        var equipedWeapons = GameDataLoader.GameData.equipedWeapons;
        for (int i = 0; i < equipedWeapons.Length; i++)
        {
            if (equipedWeapons[i] != null)
            {
                var weaponName = equipedWeapons[i];
                // Find returns the matching string, or null when the name is not in the list.
                var toRemove = allWeapons.Find(item => item == weaponName);
                if (toRemove != null)
                {
                    allWeapons.Remove(toRemove);
                }
            }
        } 

        return allWeapons;
    }
#endregion

    private void EquipWeapon(BaseEvent bEvent)
    {
        E_WeaponEquip ev = bEvent as E_WeaponEquip;

        // Only the first slot whose weapon name matches is updated; null or destroyed slots fail
        // the check and are skipped.
        foreach (var slot in spawnedSlots)
        {
            if (slot != null && slot.Weapon.weaponName == ev.Weapon)
            {
                // Passes the event's Equip flag so the slot can show its equipped state.
                slot.WeaponIsEquiped(ev.Equip);
                break;
            }
        }
    }

    private void WeaponSelection_Event_FilterApplied(UIWeaponFilter.Filters filter)
    {
        // Same order as on enable: clear, fetch, drop the equipped names, then spawn.
        Clear();

        List<string> filteredWeapons = new List<string>();
        switch (filter)
        {
            case UIWeaponFilter.Filters.COMMON:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByRarety(Rarety.COMMON);
                break;

            case UIWeaponFilter.Filters.RARE:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByRarety(Rarety.RARE);
                break;

            case UIWeaponFilter.Filters.LEGENDARY:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByRarety(Rarety.LEGENDARY);
                break;

            case UIWeaponFilter.Filters.FISTS:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByWeaponType(WeaponType.FIST);
                break;

            case UIWeaponFilter.Filters.MEDIUM:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByWeaponType(WeaponType.MEDIUM);
                break;

            case UIWeaponFilter.Filters.SHORT:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByWeaponType(WeaponType.SHORT);
                break;

            case UIWeaponFilter.Filters.LONG:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByWeaponType(WeaponType.LONG);
                break;

            case UIWeaponFilter.Filters.THROW:
                filteredWeapons = WeaponDataLoader.GetUnlockedWeaponsByWeaponType(WeaponType.THROWABLE);
                break;

            // The favourite filter falls back to the full unlocked list.
            case UIWeaponFilter.Filters.FAVOURITE:
                filteredWeapons = WeaponDataLoader.GetUnLockedWeapons(true);
                break;
        }
        #region Hack to remove the already equiped weapons
        filteredWeapons = FilterEquipedWeapons(filteredWeapons);
        #endregion
        SpawnPages(filteredWeapons.Count);
        SpawnWeapons(filteredWeapons);
    }
}
