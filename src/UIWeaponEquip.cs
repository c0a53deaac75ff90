/*
 * Manages the weapon-equip screen's three slots and starts the fight. On enable it loads equipped
 * weapons from GameDataLoader into the slot cards and the Weapons cache, and decides whether the
 * third slot is permanently unlocked, temporarily unlocked or locked. On disable it writes the
 * non-null cached weapons back. slotsCount limits random picks and saving to two slots unless the
 * third is unlocked. StartFight spends energy and may show an ad; DoStart then loads the chosen
 * scene or starts in-scene, and clears the temporary unlock.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWeaponEquip : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public WeaponEquipSlot[] weaponSlots;

    public int SelectedSlot
    {
        get { return selectedSlot; }
    }

    public static UIWeaponEquip Instance
    {
        get { return instance; }
    }
    #endregion

    #region PRIVATE_VARIABLES
    private bool unlocked;

    private int selectedSlot;

    private int slotsCount = 2;

    /// <summary>
    /// Static, so a temporary unlock survives this object being disabled and re-enabled until
    /// DoStart clears it.
    /// </summary>
    static bool isThirdSlotUnlocked;


    private List<string> Weapons = new List<string>(3);

    private static UIWeaponEquip instance = null;
    #endregion

    #region UNITY_METHODS

    void Awake()
    {
        // The first instance to wake becomes Instance; later ones keep running but are not exposed
        // through it.
        if(Instance == null)
        {
            instance = this;
        }

        weaponSlots = GetComponentsInChildren<WeaponEquipSlot>();

        // Needs at least three WeaponEquipSlot children, since slots 0 to 2 are indexed directly.
        for (int i = 0; i < 3; i++)
        {            
            Weapons.Add(null);
            weaponSlots[i].SetSlotIndex(i);
        }
    }

    void OnEnable()
    {
        unlocked = GameDataLoader.GameData.slotIsUnlocked;

        if (unlocked)
        {
            // Once raised to three, slotsCount stays three for the lifetime of this object.
            slotsCount = 3;
        }

        // A slot opened by a video is emptied once its fight has started.
        if (!unlocked && !isThirdSlotUnlocked)
        {
            GameDataLoader.EquipedWeapon(null, 2);
        }

        for (int i = 0; i < GameDataLoader.EquipedWeapons.Length; i++)
        {
            LoadSelectedWeapons(GameDataLoader.EquipedWeapons[i], i);
        }

        if (isThirdSlotUnlocked)
        {
            TemporarelyUnlockSlot();
        }
    }

    void OnDisable()
    {
        // Only the first slotsCount slots are saved. Null entries are skipped, so an emptied slot
        // is not written here; UnEquipWeapon has already stored its null.
        for(int i = 0; i < slotsCount; i++)
        {
            if(Weapons[i] != null)
            {
                GameDataLoader.EquipedWeapon(Weapons[i], i);
            }
        }
    }
    #endregion

    #region PUBLIC_METHODS

    public void RandomizeWeapons()
    {
        List<string> weapons = new List<string>();

        //get Randomize Weapons
        for (int i = 0; i < slotsCount; i++)
        {
            int counter = 0;
            string weapon = WeaponDataLoader.GetRandomOwnedWeapon();

            bool exists = weapons.Exists(item => item == weapon);

            // Up to ten retries try to avoid a duplicate. If the owned pool is too small, a
            // duplicate is still accepted after the tenth retry.
            while (exists && counter < 10)
            {
                counter++;
                weapon = WeaponDataLoader.GetRandomOwnedWeapon();

                exists = weapons.Exists(item => item == weapon);
            }

            weapons.Add(weapon);
        }

        //init them
        for (int i = 0; i < slotsCount; i++)
        {
            weaponSlots[i].InitCard(weapons[i]);
            Weapons[i] = weapons[i];
            GameDataLoader.EquipedWeapon(weapons[i], i);
        }

        AnalyticsHelper.WeaponSelect(AdActions.IS.RANDOM);
    }

    public void UnEquipWeapon(int Slot)
    {
        string weapon = GameDataLoader.EquipedWeapons[Slot];

        // The event carries the weapon that was equipped, read before the slot is cleared.
        Eve.TriggerEvent(new E_WeaponEquip(weapon, Slot, false));

        Weapons[Slot] = null;

        GameDataLoader.EquipedWeapon(null, Slot);

        AnalyticsHelper.WeaponEquip(AdActions.IS.SLOT_UNEQUIP, AdLabels.IS.SLOT, new Dictionary<string, object>
        {
            { "slotPosition", Slot.ToString() }
        });
    }

    public void TemporarelyUnlockSlot()
    {
        isThirdSlotUnlocked = true;

        weaponSlots[2].UnlockSlot();
    }

    public void SetSelectedSlot(int slot)
    {
        selectedSlot = slot;
    }

    public void UnlockSlot()
    {
        PopUpManager.Instance.LoadPopUp("Unlock Slot Popup");

        AnalyticsHelper.WeaponSelect(AdActions.IS.SLOT_UNLOCK);
    }

    public void StartFight()
    {
        if (!EnergySystemManager.SpendOrWarn())
        {
            return;
        }

        AnalyticsHelper.LogWeaponEquipAnalyticsEvents(Weapons);

        // With no ad zone, or no ad available, DoStart runs at once; otherwise it runs as the ad's
        // callback.
        if (AdsConfig.weaponSelectionAdzone != null)
        {
            if (AdsConfig.weaponSelectionAdzone.IsAvailable)
            {
                AdsConfig.weaponSelectionAdzone.showAd(DoStart);
            }
            else
            {
                DoStart();
            }
        }
        else
        {
            DoStart();
        }
    }
    #endregion

    #region PRIVATE_METHODS
    private void DoStart()
    {
        if (LoadingManager.ActiveScene == "Main Menu")
        {
            LoadingManager.LoadScene(MonoSingleton<MainMenuManager>.Instance.SceneToLoad);
        }
        else
        {
            PanelManager.Instance.ClosePanel();
            MonoSingleton<UIController>.Instance.StartGame();
        }

        isThirdSlotUnlocked = false;
    }

    private void LoadSelectedWeapons(string weaponName, int slot)
    {
        if (!string.IsNullOrEmpty(weaponName))
        {
            Weapons[slot] = weaponName;
            weaponSlots[slot].InitCard(weaponName);
        }
        else
        {
            // An empty last slot is shown unlocked or locked according to the permanent flag;
            // other empty slots are closed.
            if (slot == weaponSlots.Length - 1)
            {
                if (unlocked)
                {
                    weaponSlots[slot].UnlockSlot();
                }
                else
                {
                    weaponSlots[slot].LockSlot();
                }
            }
            else
            {
                weaponSlots[slot].Close();
            }
        }
    }
    #endregion
}
