/*
 * Builds the weapon shop's daily stock and shows it as slots. Awake picks the list once, seeded by
 * the day of the year. The list holds one legendary, three rare and four common weapons, with one
 * common place given to a fixed weapon while the tutorial runs. Each enable spawns slots for that
 * list and each disable destroys them, announcing opening and closing through the static event.
 * Purchase events switch the matching slot to unlocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWeaponShop : MonoBehaviour, EventListener
{
    public delegate void WeaponShopDelegate(bool opened);
    public static event WeaponShopDelegate Event_WeaponShopOpened;
    #region PUBLIC_VARIABLES
    public UIWeaponShopSlot slotPrefab;

    public UIPageHandler pageController;
    #endregion

    #region PRIVATE_VARIABLES

    private const int pageCount = 8;

    private List<string> todaysWeapons = new List<string>();

    private List<UIWeaponShopSlot> spawnedLockedWeapons = new List<UIWeaponShopSlot>();

    private int rareCount = 3;

    private int commonCount = 4;
    #endregion

    #region UNITY_METHODS

    void Awake()
    {
        Eve.Listen<E_WeaponPurchased>(WeaponPurchased, this);

        ChooseWeaponsBasedOnSeed();
    }

    void OnEnable()
    {
        SpawnWeapons(todaysWeapons);
        if (Event_WeaponShopOpened != null)
        {
            Event_WeaponShopOpened(true);
        }
    }

    void OnDisable()
    {
        if (Event_WeaponShopOpened != null)
        {
            Event_WeaponShopOpened(false);
        }

        for(int i = 0; i < spawnedLockedWeapons.Count; i++)
        {
            Destroy(spawnedLockedWeapons[i].gameObject);
        }
        spawnedLockedWeapons.Clear();
    }

    #endregion

    #region PRIVATE_METHODS

    private void SpawnWeapons(List<string> weapons)
    {
        if(weapons != null && weapons.Count > 0)
        {
            foreach(string weapon in weapons)
            {
                WeaponItem item = WeaponDataLoader.GetWeaponData(weapon);

                UIWeaponShopSlot slot = Instantiate(slotPrefab);
                slot.transform.SetParent(pageController.transform);
                slot.transform.localScale = Vector3.one;
                slot.Init(item,false);
                slot.name = weapon;
                spawnedLockedWeapons.Add(slot);
            }
        }
    }

    private void ChooseWeaponsBasedOnSeed()
    {
        int seed = DateManager.DayOfYear();

        todaysWeapons = SelectTodaysWeapons(seed);
    }

    private List<string> SelectTodaysWeapons(int seed)
    {
        // A fixed seed makes System.Random return the same sequence, so the picks repeat for the
        // same day as long as the rarity lists come back in the same order.
        System.Random prng = new System.Random(seed);
        
        List<string> common = WeaponDataLoader.GetWeaponsBasedOnWeaponRarety(Rarety.COMMON);
        List<string> rare = WeaponDataLoader.GetWeaponsBasedOnWeaponRarety(Rarety.RARE);
        List<string> legendary = WeaponDataLoader.GetWeaponsBasedOnWeaponRarety(Rarety.LEGENDARY);

        List<string> todaysWeapons = new List<string>();
        for (int i = 0; i < 1; i++)
        {
            int pick = prng.Next(0, legendary.Count);

            todaysWeapons.Add(legendary[pick]);

            // Removing each pick stops a rarity from repeating a weapon. A list shorter than its
            // count makes Next(0, 0) return 0, and the indexer then throws.
            legendary.RemoveAt(pick);
        }

        for (int i = 0; i < rareCount; i++)
        {
            int pick = prng.Next(0, rare.Count);

            todaysWeapons.Add(rare[pick]);

            rare.RemoveAt(pick);
        }

        if (TutorialManagerPart2.IsTutotialOn)
        {
            // The fixed weapon replaces one common pick, keeping eight entries in total.
            commonCount -= 1;

            todaysWeapons.Add("KATANA");
        }
        
        for (int i = 0; i < commonCount; i++)
        {
            int pick = prng.Next(0, common.Count);

            todaysWeapons.Add(common[pick]);

            common.RemoveAt(pick);    
        }

        return todaysWeapons;
    }

    private void WeaponPurchased(BaseEvent bEvent)
    {
        E_WeaponPurchased weaponEvent = bEvent as E_WeaponPurchased;

        // Slots are matched by WeaponItem.weaponName against the event's Weapon value; a purchase
        // with no matching spawned slot changes nothing.
        UIWeaponShopSlot slot = spawnedLockedWeapons.Find(item => item.Weapon.weaponName == weaponEvent.Weapon);

        if(slot != null)
        {
            slot.SetUnlockedState(true);
        }
    }
    #endregion
}
