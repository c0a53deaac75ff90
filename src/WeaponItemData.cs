/*
 * Defines a weapon's stats and its companion assets. The stats record keeps a per-object
 * durability counter that starts from the base durability, and maps weapon type to an attack
 * range. The icon and resource records sit in separate list assets and are matched to the stats
 * list by position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class WeaponItem : ScriptableObject
{
    public string ID;
    public string weaponName;
    public string description;
    public WeaponType weaponType;
    public Rarety weaponRarety;

    public int damage;
    public int moveSpeed;
    public int durability;
    public bool unlocked;
    public float damageModifier;
    public List<CharacterID> characterIDS;
    public int charges;

    int tempDurability;

    bool initialized = false;

    /// <summary>
    /// The first read after creation or after ResetDurability copies durability in. With durability
    /// 10, a read gives 10, setting 7 then reads 7, and after ResetDurability it reads 10 again. A
    /// value set before any read is overwritten by that first read.
    /// </summary>
    public int CurrentWeaponDurability
    {
        get
        {
            if(!initialized)
            {
                initialized = true;
                tempDurability = durability;
            }
            return tempDurability;
        }

        set
        {
            tempDurability = value;
        }
    }

    public void ResetDurability()
    {
        initialized = false;
    }

    /// <summary>
    /// Gives a fixed reach per type; THROWABLE and any type not listed give 0.
    /// </summary>
    public float GetRange()
    {
        switch (weaponType)
        {
            case WeaponType.FIST:
                return 5.5f;
            case WeaponType.SHORT:
                return 6f;
            case WeaponType.MEDIUM:
                return 7f;
            case WeaponType.LONG:
                return 8f;
            case WeaponType.THROWABLE:
                return 0f;
        }

        return 0;
    }

    public string WeaponShareImageFileName
    {
        get
        {
            return this.weaponName + ".jpg";
        }
    }
}

[System.Serializable]
public class WeaponItemUI : ScriptableObject
{
    public Sprite weaponIcon;
}

[System.Serializable]
public class WeaponItemResources : ScriptableObject
{
    public Sprite weaponSprite;
    public Sprite secondHandSprite;
    public GameObject weaponPrefab;
    public AudioClip weaponSFX;
    public AudioClip weaponAttackSFX;
}

[System.Serializable]
public class WeaponItemUIList : ScriptableObject
{
    public List<WeaponItemUI> weaponList = new List<WeaponItemUI>();
}

[System.Serializable]
public class WeaponItemResourcesList : ScriptableObject
{
    public List<WeaponItemResources> weaponList = new List<WeaponItemResources>();
}

[System.Serializable]
public class WeaponList : ScriptableObject
{
    public List<WeaponItem> weaponList = new List<WeaponItem>();
}
