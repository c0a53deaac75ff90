/*
 * Keeps one static, lazily built catalogue of weapon definitions and the player's purchased weapon
 * names, and answers queries by rarity, type, lock state and random chance. Every public entry
 * calls ValidateDatabase, which on first use creates the list and runs the one-time load. That
 * load takes weapon assets from Resources, reads the saved purchase list back under "data3" and
 * unlocks each purchased weapon. Purchase, restore and unload calls change both the unlocked flags
 * and the purchase list, then write the list back to "data3".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;


public class WeaponDataLoader {

    /// <summary>
    /// Holds the purchased names that are mirrored to and from the save file; it is replaced by the
    /// loaded copy when one exists, and otherwise stays the empty instance made by
    /// ValidateDatabase.
    /// </summary>
    static PurchasedWeapons _purchasedWeapons;
    static bool _isDatabaseLoaded = false;

    #region Public Properties
    static List<WeaponItem> _weaponList = null;
    /// <summary>
    /// Reading either property triggers the lazy load first.
    /// </summary>
    public static List<WeaponItem> WeaponList { get { ValidateDatabase(); return _weaponList; } }
    public static List<string> PurchasedWeapon { get { ValidateDatabase(); return _purchasedWeapons.purchasedItems; } }
    #endregion

    #region Public Methods
    /// <summary>
    /// The flag makes the load run once per run of the app. When this is called directly before
    /// anything else, LoadDataBaseForce enters ValidateDatabase, which creates the list and calls
    /// back here, so a full load finishes before the outer one resumes; the outer pass then adds
    /// only weapons not already in the list.
    /// </summary>
    public static void LoadDatabase() {
        if (!_isDatabaseLoaded)
        {
            LoadDataBaseForce();
            _isDatabaseLoaded = true;
        }
    }
 
    /// <summary>
    /// Draws random indices until one has the requested rarity, so the catalogue must hold at least
    /// one weapon of that rarity; each matching weapon is equally likely.
    /// </summary>
    public static string GetRandomWeaponBasedOnRarety(Rarety rarety)
    {
        ValidateDatabase();
        string result = "";

        int randomIndex = UnityEngine.Random.Range(0, _weaponList.Count);
        while(_weaponList[randomIndex].weaponRarety != rarety)
        {
            randomIndex = UnityEngine.Random.Range(0, _weaponList.Count);
        }

        result = _weaponList[randomIndex].weaponName;
        return result;
    }



    public static List<string> GetUnlockedWeaponsByRarety(Rarety rarety)
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        foreach (WeaponItem _i in _weaponList)
        {
            if(_i.unlocked && _i.weaponRarety == rarety)
            {
                _result.Add(_i.weaponName);
            }
        }

        return _result;
    }



    public static List<string> GetLockedWeaponsByRarety(Rarety rarety)
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        foreach (WeaponItem _i in _weaponList)
        {
            if (!_i.unlocked && _i.weaponRarety == rarety)
            {
                _result.Add(_i.weaponName);
            }
        }

        return _result;
    }



    public static List<string> GetUnlockedWeaponsByWeaponType(WeaponType weaponType)
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        foreach (WeaponItem _i in _weaponList)
        {
            if (_i.unlocked && _i.weaponType == weaponType)
            {
                _result.Add(_i.weaponName);
            }
        }

        return _result;
    }

    public static List<string> GetWeaponsBasedOnWeaponRarety(Rarety rarety)
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        foreach (WeaponItem _i in _weaponList)
        {
            if (_i.weaponRarety == rarety)
            {
                _result.Add(_i.weaponName);
            }
        }

        return _result;
    }


    public static List<string> GetWeaponsBasedOnWeaponType(WeaponType weaponType)
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        foreach (WeaponItem _i in _weaponList)
        {
            if (_i.weaponType == weaponType)
            {
                _result.Add(_i.weaponName);
            }
        }

        return _result;
    }



    /// <summary>
    /// Uses the same rejection loop as the rarity draw, so at least one weapon must be unlocked.
    /// </summary>
    public static string GetRandomOwnedWeapon()
    {
        ValidateDatabase();
        string result = "";

        int randomIndex = UnityEngine.Random.Range(0, _weaponList.Count);
        while (_weaponList[randomIndex].unlocked == false)
        {
            randomIndex = UnityEngine.Random.Range(0, _weaponList.Count);
        }

        result = _weaponList[randomIndex].weaponName;
        return result;
    }



    #region Get Weapons based on Probability
    /// <summary>
    /// Rolls the rarity first, then picks a weapon of that rarity uniformly. Two independent rolls
    /// in 0..100 are compared with the gold and green percentages: with 5 and 20, legendary comes
    /// up about 5% of the time, rare about 0.95 × 20 ≈ 19%, and common the remaining 76%. The
    /// chosen rarity must exist in the catalogue for the draw loop to end.
    /// </summary>
    public static string GetRandomWeaponBasedOnProbability()
    {
        ValidateDatabase();

        Rarety result = Rarety.COMMON;

        float randomDigit3 = UnityEngine.Random.Range(0, 100f);
        float randomDigit2 = UnityEngine.Random.Range(0, 100f);

        float _legendaryWeaponChance = ConfigurationLoader.Configuration.gold_weapon_win_percentage_per_card;
        float _rareWeaponChance = ConfigurationLoader.Configuration.green_weapon_win_percentage_per_card;

        if (randomDigit3 <= _legendaryWeaponChance)
        {
            result = Rarety.LEGENDARY;
        }
        else if (randomDigit2 <= _rareWeaponChance)
        {
            result = Rarety.RARE;
        }
        else
        {
            result = Rarety.COMMON;
        }

        int randomIndex = UnityEngine.Random.Range(0, _weaponList.Count);
        while(_weaponList[randomIndex].weaponRarety != result)
        {
            randomIndex = UnityEngine.Random.Range(0, _weaponList.Count);
        }

        return _weaponList[randomIndex].weaponName;
    }

    /// <summary>
    /// Applies the same rarity rule through a seeded System.Random, so one seed with the same
    /// catalogue and configuration returns the same weapon.
    /// </summary>
    public static string GetRandomWeaponBasedOnProbabilityWithSeed(int seed)
    {
        ValidateDatabase();

        System.Random r = new System.Random(seed);
        Rarety result = Rarety.COMMON;

        // Next(0, 100) yields whole numbers 0 to 99, and with the <= test a chance of 5 is met by
        // the six values 0 to 5.
        int randomDigit3 = r.Next(0, 100);
        int randomDigit2 = r.Next(0, 100);

        float _legendaryWeaponChance = ConfigurationLoader.Configuration.gold_weapon_win_percentage_per_card;
        float _rareWeaponChance = ConfigurationLoader.Configuration.green_weapon_win_percentage_per_card;

        if (randomDigit3 <= _legendaryWeaponChance)
        {
            result = Rarety.LEGENDARY;
        }
        else if (randomDigit2 <= _rareWeaponChance)
        {
            result = Rarety.RARE;
        }
        else
        {
            result = Rarety.COMMON;
        }

        int randomIndex = r.Next(0, _weaponList.Count);
        while(_weaponList[randomIndex].weaponRarety != result)
        {
            randomIndex = r.Next(0, _weaponList.Count);
        }

        return _weaponList[randomIndex].weaponName;
    }
    #endregion

    #region Weapon Accessors
    /// <summary>
    /// Returns names whose unlocked flag equals the argument, so passing false lists the locked
    /// weapons.
    /// </summary>
    public static List<string> GetUnLockedWeapons(bool isUnlocked)
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        for(int i = 0; i < _weaponList.Count; i ++)
        {
            if(_weaponList[i].unlocked == isUnlocked)
            {
                _result.Add(_weaponList[i].weaponName);
            }
        }

        return _result;
    }

    /// <summary>
    /// Each of the count draws is independent, so names can repeat; a count of zero or less gives
    /// an empty list.
    /// </summary>
    public static List<string> GetWeapons(int count)
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        for(int i = 0; i < count; i ++)
        {
            string _new = GetRandomWeaponBasedOnProbability();
            _result.Add(_new);
        }

        return _result;
    }


    public static List<string> GetAllWeapons()
    {
        ValidateDatabase();
        List<string> _result = new List<string>();

        foreach(WeaponItem _i in _weaponList)
        {
            _result.Add(_i.weaponName);
        }

        return _result;
    }

    /// <summary>
    /// Returns a fresh copy of the matching asset, so changes such as durability on the result
    /// leave the catalogue entry untouched; the name must match an entry.
    /// </summary>
    public static WeaponItem GetWeaponData(string WeaponName)
    {
        ValidateDatabase();

        WeaponItem _new = UnityEngine.Object.Instantiate(_weaponList.Find(item => item.weaponName == WeaponName)) as WeaponItem;

        return _new;
    }
    #endregion

    /// <summary>
    /// Finds the weapon's position in the catalogue and takes the same position in the
    /// WeaponsResources list, so both assets must keep their entries in the same order; the entry
    /// is copied before the list asset is unloaded.
    /// </summary>
    public static WeaponItemResources GetWeaponResources(string WeaponName)
    {
        ValidateDatabase();
        int index = 0;

        if(_weaponList != null)
            index = _weaponList.FindIndex(item => item.weaponName == WeaponName);

        WeaponItemResourcesList _itemList = Resources.Load<WeaponItemResourcesList>("Weapons/WeaponsResources");
        WeaponItemResources _new = UnityEngine.Object.Instantiate(_itemList.weaponList[index]) as WeaponItemResources;

        Resources.UnloadAsset(_itemList);
        return _new;
    }

    /// <summary>
    /// Uses the same index pairing against the WeaponsUIResources list and returns the icon sprite
    /// of a copied entry.
    /// </summary>
    public static Sprite GetWeaponIcon(string WeaponName)
    {
        ValidateDatabase();
        int index = 0;

        WeaponItemUIList _itemList = Resources.Load<WeaponItemUIList>("Weapons/WeaponsUIResources");

        if (_weaponList != null)
            index = _weaponList.FindIndex(item => item.weaponName == WeaponName);

        WeaponItemUI _new = UnityEngine.Object.Instantiate(_itemList.weaponList[index]) as WeaponItemUI;

        Resources.UnloadAsset(_itemList);
        return _new.weaponIcon;
    }

    #region Loading and Unloading Weapons
    /// <summary>
    /// Adds each new name to the purchase list and unlocks the matching catalogue weapon even when
    /// the name was already owned, then saves the list once at the end.
    /// </summary>
    public static void SavePurchasedWeapons(List<string> weapons)
    {
        ValidateDatabase();
        bool isWeaponLoaded = false;
        foreach (string weapon in weapons)
        {
            if (_purchasedWeapons.purchasedItems.Contains(weapon) == false)
            {
                _purchasedWeapons.purchasedItems.Add(weapon);
                isWeaponLoaded = true;
            }
            else
            {
                Debug.LogWarning("Weapon Data Loader tried to save weapon, weapon already has purchased.");
            }

            int _index = _weaponList.FindIndex(item => item.weaponName == weapon);
            if (_index != -1)
            {
                _weaponList[_index].unlocked = true;
            }

            // The flag is never cleared inside the loop, so after the first newly added weapon the
            // event is built on that iteration and on every later one.
            if (isWeaponLoaded)
            {
                EventBuilder.Build(AdCategories.IS.WEAPONS_COLLECTION_MM, AdActions.IS.WEAPON_STAMPED, AdLabels.IS.WEAPONS_OWNED, AdValues.IS.DEFAULT);
            }
        }

        Debug.Log("Weapon Saved");
        MobileSaveLoadManager.SaveData<PurchasedWeapons>("data3", _purchasedWeapons);
    }

    /// <summary>
    /// Removes the names from the purchase list and locks matching weapons; unknown or unowned
    /// names are passed over, and the list is saved even when nothing changed.
    /// </summary>
    public static void UnLoadPurchasedWeapons(params string[] weaponNames)
    {
        ValidateDatabase();
        foreach(string weapon in weaponNames)
        {
            if(_purchasedWeapons.purchasedItems.Contains(weapon))
            {
                _purchasedWeapons.purchasedItems.Remove(weapon);
            }

            WeaponItem _item = _weaponList.Find(item => item.weaponName == weapon);
            if (_item != null) {
                _item.unlocked = false;
            }
        }
        Debug.Log("Weapon Unloaded");
        MobileSaveLoadManager.SaveData<PurchasedWeapons>("data3", _purchasedWeapons);
    }

    /// <summary>
    /// Merges the given names into the purchase list without duplicates, then sets unlocked on
    /// every catalogue weapon named anywhere in that list, old or new, before saving.
    /// </summary>
    public static void RestoreWeapons(List<string> weapons)
    {
        ValidateDatabase();
        foreach (string weapon in weapons)
        {
            if (!_purchasedWeapons.purchasedItems.Contains(weapon))
            {
                _purchasedWeapons.purchasedItems.Add(weapon);
            }
        }

        if(_purchasedWeapons != null)
        {
            foreach(string _weapon in _purchasedWeapons.purchasedItems)
            {
                foreach(WeaponItem _item in _weaponList)
                {
                    if(_weapon == _item.weaponName)
                    {
                        _item.unlocked = true;
                    }
                }
            }
        }
        MobileSaveLoadManager.SaveData<PurchasedWeapons>("data3", _purchasedWeapons);
    }
    #endregion

    #endregion

    #region Private Methods
    static void LoadDataBaseForce() {
        ValidateDatabase();

        WeaponList _weaponDatabase = Resources.Load<WeaponList>("Weapons/WeaponsData");

        foreach (WeaponItem _weapon in _weaponDatabase.weaponList)
        {
            if (!_weaponList.Contains(_weapon)){
                _weaponList.Add(_weapon);
            }
        }

        PurchasedWeapons _weaponsPurchased = MobileSaveLoadManager.LoadData<PurchasedWeapons>("data3") as PurchasedWeapons;

        if (_weaponsPurchased != null)
        {
            foreach (string _weapon in _weaponsPurchased.purchasedItems)
            {
                foreach (WeaponItem _item in _weaponList)
                {
                    if (_weapon == _item.weaponName)
                    {
                        _item.unlocked = true;
                        break;
                    }
                }
            }
            _purchasedWeapons = _weaponsPurchased;
        }
        else
        {
            // When no saved list comes back, the empty record made by ValidateDatabase is written
            // out, so a file exists on the next run.
            MobileSaveLoadManager.SaveData<PurchasedWeapons>("data3", _purchasedWeapons);
        }

        Resources.UnloadAsset(_weaponDatabase);
    }


    /// <summary>
    /// Assigning the list before calling LoadDatabase is what stops the load's own ValidateDatabase
    /// call from recursing again.
    /// </summary>
    static void ValidateDatabase() {

        if (_weaponList == null)
        {
            _weaponList = new List<WeaponItem>();
            if (_purchasedWeapons == null)
            {
                _purchasedWeapons = new PurchasedWeapons();
            }
            LoadDatabase();
        }
    }
    #endregion

}
