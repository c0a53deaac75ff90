/*
 * One wheel slot showing a fist, lock, weapon or empty state, with a durability fill and a rarity
 * badge; legendary weapons also get a charge bar and counter. UIWheel sets its data, wear and
 * charge. Update then drains the charge bar toward its target each frame while the game pause, the
 * dodge pause and isActive allow it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWheelSlot : MonoBehaviour, EventListener
{
    public enum SlotState { Locked, Fist, Weapon, Empty, Broken }

    public SlotState slotState;

    public Sprite lockImage;
    public Sprite fistImage;

    public Image weaponIcon;
    public Image durabilityImage;

    public Image background;
    public Image chargePower;
    public Image brokenWeapon;

    public Text chargedCounter;

    public WeaponItem Weapon
    {
        get;
        private set;
    }

    public bool IsBroken
    {
        get;
        private set;
    }
    public bool isActive = true;
    public GameObject banner;

    public Sprite common;
    public Sprite rare;
    public Sprite legendary;

    public Image weaponTypeImage;

    private bool decreaseCharge = false;

    public RectTransform MyRectTransform { get; private set; }

    /// <summary>
    /// Full durability taken from UpdateUI; UpdateDurability divides by it, so a Weapon state must
    /// be set first.
    /// </summary>
    private float durability;
    //Charge bar stuff
    float timer;
    float target;
    float duration;
    bool isDodgePaused = false;

    private void Awake()
    {
        Eve.Listen<E_SpecialWeaponDodgePause>(PauseSpecialWeaponUI, this);
        MyRectTransform = GetComponent<RectTransform>();
        // A slot left Empty in the prefab starts with a transparent icon.
        if (slotState == SlotState.Empty)
        {
            ChangeAlpha(weaponIcon, false);
        }
        weaponTypeImage.enabled = false;
        chargePower.enabled = false;
        brokenWeapon.enabled = false;
        banner.SetActive(false);
    }

    /// <summary>
    /// The fill is timer over duration while above target; it then snaps to target and hides the
    /// bar when target is zero.
    /// </summary>
    void Update()
    {
        if (!GameSceneManager.GameIsPaused && !isDodgePaused && isActive)
        {
            if (decreaseCharge)
            {
                if (chargePower.fillAmount > target)
                {
                    timer -= Time.deltaTime;
                    chargePower.fillAmount = timer / duration;
                }
                else
                {
                    chargePower.fillAmount = target;

                    if (chargePower.fillAmount == 0)
                    {
                        chargePower.enabled = false;
                    }
                    decreaseCharge = false;
                }
            }
        }
    }
    /// <summary>
    /// Legendary weapons also show the charge bar and banner and reset the counter to the weapon's
    /// charges. An empty name, as for the fist, leaves Weapon unchanged.
    /// </summary>
    public void SetWeaponData(SlotState state, string weapon)
    {
        slotState = state;

        if (!string.IsNullOrEmpty(weapon))
        {
            Weapon = WeaponDataLoader.GetWeaponData(weapon);
            weaponTypeImage.enabled = true;
            switch (Weapon.weaponRarety)
            {
                case Rarety.COMMON:
                    weaponTypeImage.sprite = common;
                    break;
                case Rarety.RARE:
                    weaponTypeImage.sprite = rare;
                    break;
                case Rarety.LEGENDARY:
                    weaponTypeImage.sprite = legendary;
                    chargePower.enabled = true;
                    banner.SetActive(true);
                    charges = Weapon.charges;
                    chargedCounter.text = charges.ToString();
                    break;
               
            }
        }

        UpdateUI(slotState, weapon);
    }

    /// <summary>
    /// The fill is dur over full durability, so 30 of 120 gives 0.25, and exactly 0 marks the slot
    /// Broken. A restore refills to 1 and resets the weapon, whatever dur is.
    /// </summary>
    public void UpdateDurability(float dur, bool restore = false)
    {
        durabilityImage.fillAmount = dur / durability;

        if (!restore)
        {
            if (dur == 0)
            {
                IsBroken = true;
                slotState = SlotState.Broken;
                brokenWeapon.enabled = true;
                chargePower.enabled = false;
            }
        }
        else
        {
            IsBroken = false;
            slotState = SlotState.Weapon;
            durabilityImage.fillAmount = 1f;
            Weapon.ResetDurability();
            brokenWeapon.enabled = false;
        }
    }

    /// <summary>
    /// Counter shown on the slot, set in SetWeaponData and lowered by one per charge activation,
    /// never below zero.
    /// </summary>
    int  charges = 0;
    /// <summary>
    /// For example, dur 6, charges 1 and maxCharges 4 give timer 2 and target 0.25. From a fuller
    /// bar, Update starts the fill near 0.33 and reaches 0.25 about half a second later. The shown
    /// counter drops by one from its own count.
    /// </summary>
    public void ActivateChargeBar(float dur, int charges, int maxCharges)
    {
        if (chargePower.enabled)
        {
            duration = dur;
            timer = dur / (maxCharges - (float)charges);
            target = (float)charges / (float)maxCharges;
            DecreaseCharges();
            decreaseCharge = true; 
        }
    }


    /// <summary>
    /// The Weapon state shows full durability through UpdateDurability; Empty hides the background
    /// and empties the fill but leaves the icon.
    /// </summary>
    private void UpdateUI(SlotState state, string weaponId)
    {
        switch (state)
        {

            case SlotState.Fist:
                weaponIcon.sprite = fistImage;
                background.enabled = true;
                ChangeAlpha(weaponIcon, true);
                durabilityImage.color = Color.green;
                durabilityImage.fillAmount = 1f;

                break;
            case SlotState.Locked:
                weaponIcon.sprite = lockImage;
                background.enabled = true;
                ChangeAlpha(weaponIcon, true);
                break;
            case SlotState.Weapon:
                WeaponItem iw = WeaponDataLoader.GetWeaponData(weaponId);
                weaponIcon.sprite = WeaponDataLoader.GetWeaponIcon(weaponId);
                background.enabled = true;



                durability = iw.durability;

                UpdateDurability(durability);

                ChangeAlpha(weaponIcon, true);
                break;
            case SlotState.Empty:
                background.enabled = false;
                durabilityImage.fillAmount = 0f;
                break;
        }
    }

    private void DecreaseCharges()
    {
        this.charges--;
        if (charges < 0)
        {
            charges = 0;
        }
        chargedCounter.text = charges.ToString();
    }
    /// <summary>
    /// Only alpha changes; the tint stays.
    /// </summary>
    private void ChangeAlpha(Image sprite, bool show)
    {
        if (show)
        {
            Color c = sprite.color;
            c.a = 1.0f;
            sprite.color = c;
        }
        else
        {
            Color c = sprite.color;
            c.a = 0.0f;
            sprite.color = c;
        }
    }

    /// <summary>
    /// Freezes the charge drain in Update until an event arrives with Pause false.
    /// </summary>
    private void PauseSpecialWeaponUI(BaseEvent bEvent)
    {
        E_SpecialWeaponDodgePause e = bEvent as E_SpecialWeaponDodgePause;
        isDodgePaused = e.Pause;
    }
}
