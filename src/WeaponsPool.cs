using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's weapons in the fight: each weapon's data and resources, and the objects made from
/// its prefab (a legendary's special weapon, kept once; thrown weapons, reused once they land),
/// kept under this object.
/// </summary>
public class WeaponsPool : MonoBehaviour
{
    private readonly Dictionary<string, SpecialWeapons> specialWeapons = new Dictionary<string, SpecialWeapons>();
    private readonly Dictionary<string, List<ThrowingWeapon>> throwableWeapons = new Dictionary<string, List<ThrowingWeapon>>();
    private readonly Dictionary<string, WeaponItem> weapons = new Dictionary<string, WeaponItem>();

    /// <summary>
    /// One copy of each weapon for the round, so it keeps its wear across swaps.
    /// </summary>
    public WeaponItem GetWeapon(string weapon)
    {
        if (!weapons.ContainsKey(weapon))
        {
            weapons[weapon] = WeaponDataLoader.GetWeaponData(weapon);
        }

        return weapons[weapon];
    }

    public WeaponItemResources GetWeaponResources(string weapon)
    {
        return WeaponDataLoader.GetWeaponResources(weapon);
    }

    /// <summary>
    /// Null for a weapon without a special weapon prefab.
    /// </summary>
    public SpecialWeapons GetSpecialWeapon(string weapon)
    {
        SpecialWeapons special;
        if (!specialWeapons.TryGetValue(weapon, out special))
        {
            special = Make<SpecialWeapons>(weapon);
            specialWeapons[weapon] = special;
        }

        return special;
    }

    /// <summary>
    /// A thrown weapon that is not flying, or a new one.
    /// </summary>
    public ThrowingWeapon GetThrowableWeapon(string weapon)
    {
        List<ThrowingWeapon> thrown;
        if (!throwableWeapons.TryGetValue(weapon, out thrown))
        {
            thrown = new List<ThrowingWeapon>();
            throwableWeapons[weapon] = thrown;
        }

        ThrowingWeapon free = thrown.Find(item => item != null && !item.isActive);
        if (free == null)
        {
            free = Make<ThrowingWeapon>(weapon);
            thrown.Add(free);
        }

        return free;
    }

    private T Make<T>(string weapon) where T : Component
    {
        GameObject prefab = GetWeaponResources(weapon).weaponPrefab;
        if (prefab == null || prefab.GetComponent<T>() == null)
        {
            return null;
        }

        T made = Instantiate(prefab, transform).GetComponent<T>();
        made.gameObject.SetActive(false);
        return made;
    }
}
