/*
 * Shows equipped weapons as slots on a circular wheel, where a slot's index in spawnedSlots is its
 * place on screen. Indices 0 to 4 tween to five fixed points, and index 2 is the enlarged centre
 * that holds the active weapon. Game events rebuild, turn, update and clear the wheel. Turning
 * rotates slots among indices 1 to topSlot, skips Empty or Broken ones and announces the centre
 * through E_ActiveWeapon. When the centred weapon breaks, the fist is rotated back to the centre
 * and Event_WeaponBroke is raised.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWheel : MonoBehaviour, EventListener
{

    public delegate void WeaponDelegate(string weapon);
    /// <summary>
    /// Raised with the broken weapon's name after the fist is back in the centre.
    /// </summary>
    public static event WeaponDelegate Event_WeaponBroke = null;

    public RectTransform handler;
    public UIWheelSlot UISlot;

    /// <summary>
    /// Seconds per move tween; scale tweens take half of this.
    /// </summary>
    public float scrollSpeed = 0.1f;
    public  List<UIWheelSlot> spawnedSlots = new List<UIWheelSlot>();

    const int degrees = 30;
    const float animationDuration = 0.3f;
    const int centerSlot = 2;

    /// <summary>
    /// Radius and angle step in degrees used by CirclePosition.
    /// </summary>
    int radius = 400;
    int distance = 45;

    /// <summary>
    /// Index of the slot that rotates into position 1 on ScrollUp; EquipWeapons sets it to 2 with
    /// one weapon, 3 with two and 4 with three.
    /// </summary>
    int topSlot = 3;

    /// <summary>
    /// Five target points filled once in Awake; slot i is tweened to uiPoints[i].
    /// </summary>
    List<UIPoint> uiPoints = new List<UIPoint>();
    
    private void Awake()
	{
        Eve.Listen<E_InitWeapons>(EquipWeapons, this);
        Eve.Listen<E_WeaponDurabilityChanged>(DurabilityChanged, this);
        Eve.Listen<E_StartSpecialWeaponCharge>(StartCharge, this);
        Eve.Listen<E_UnEquipWeapons>(UnequipWeapon, this);
        Eve.Listen<E_TurnWeapon>(TurnWeapon, this);
        Eve.Listen<E_ClearWeaponWheel>(ClearWheel, this);
        Eve.Listen<E_RoundState>(Round, this);

        CreateUIPoints();
    }

    /// <summary>
    /// Moves the slot at topSlot to index 1 and shifts the others down one, so the former index 1
    /// becomes the centre. With two weapons, [x, w0, fist, w1] becomes [x, w1, w0, fist].
    /// </summary>
    private void ScrollUp()
    {
        if (spawnedSlots != null && spawnedSlots.Count > 0)
        {
            spawnedSlots[centerSlot].isActive = false;

            UIWheelSlot tempSlot = spawnedSlots[topSlot];
            spawnedSlots.Remove(spawnedSlots[topSlot]);
            spawnedSlots.Insert(1, tempSlot);

            // Draws the slot now at topSlot behind its siblings.
            spawnedSlots[topSlot].MyRectTransform.SetAsFirstSibling();

            // The loop ends because the fist, which this code never marks Empty or Broken, lies
            // within indices 1 to topSlot.
            while (spawnedSlots[2].slotState == UIWheelSlot.SlotState.Empty || spawnedSlots[2].slotState == UIWheelSlot.SlotState.Broken)
            {
                tempSlot = spawnedSlots[topSlot];
                spawnedSlots.Remove(spawnedSlots[topSlot]);
                spawnedSlots.Insert(1, tempSlot);
            }

            if (spawnedSlots[2].slotState == UIWheelSlot.SlotState.Fist)
            {
                Eve.TriggerEvent(new E_ActiveWeapon(string.Empty, true));
            }
            else
            {
                Eve.TriggerEvent(new E_ActiveWeapon(spawnedSlots[2].Weapon.weaponName, true));
            }

            // UIWheelSlot.Update drains a charge bar only while isActive is set, so only the
            // centre slot counts down.
            spawnedSlots[2].isActive = true;
            AnimateSlots();
        }
    }

    /// <summary>
    /// Used for E_TurnWeapon: moves index 1 to topSlot and shifts the rest up one. With two
    /// weapons, [x, w0, fist, w1] becomes [x, fist, w1, w0], centring w1; with one weapon, topSlot
    /// 2 just swaps indices 1 and 2.
    /// </summary>
    private void ScrollDown()
    {
        if (spawnedSlots != null && spawnedSlots.Count > 0)
        {
            spawnedSlots[centerSlot].isActive = false;

            UIWheelSlot tempSlot = spawnedSlots[1];
            spawnedSlots.Remove(spawnedSlots[1]);
            spawnedSlots.Insert(topSlot, tempSlot);

            spawnedSlots[1].MyRectTransform.SetAsFirstSibling();
            while (spawnedSlots[2].slotState == UIWheelSlot.SlotState.Empty || spawnedSlots[2].slotState == UIWheelSlot.SlotState.Broken)
            {
                tempSlot = spawnedSlots[1];
                spawnedSlots.Remove(spawnedSlots[1]);
                spawnedSlots.Insert(topSlot, tempSlot);
            }
           
            if (spawnedSlots[2].slotState == UIWheelSlot.SlotState.Fist)
            {
                Eve.TriggerEvent(new E_ActiveWeapon(string.Empty, true));
            }
            else
            {
                Eve.TriggerEvent(new E_ActiveWeapon(spawnedSlots[2].Weapon.weaponName,true));
            }
            
            spawnedSlots[2].isActive = true;
            AnimateSlots();
        }
    }

    /// <summary>
    /// Starts slot n at 45 degrees times n + 4, from straight down onward, before AnimateSlots
    /// moves it. Index 2 becomes the fist, so at least three slots are needed.
    /// </summary>
    private void SpawnSlots(int slots)
    {
        Vector3 unitCenter = handler.anchoredPosition;
        //for each unit to be drawn

        for (int currentUnit = 0; currentUnit < slots; currentUnit++)
        {
            //position on circle go for next unit pos
            Vector3 unitPos = CirclePosition(currentUnit + 4, unitCenter, radius);
            UIWheelSlot newSlot = Instantiate(UISlot, unitPos, Quaternion.identity) as UIWheelSlot;
            // Passing false keeps unitPos as the local position, which is the anchored space it
            // was computed in.
            newSlot.transform.SetParent(handler.transform, false);

            spawnedSlots.Add(newSlot);
        }
        spawnedSlots[centerSlot].SetWeaponData(UIWheelSlot.SlotState.Fist, string.Empty);
    }

    /// <summary>
    /// Points lie at 135, 180, 225, 270 and 315 degrees, so the centre point sits lower left of
    /// handler at 225 degrees. It is scaled to 1.2, against 0.9 for the rest.
    /// </summary>
    private void CreateUIPoints()
    {
        UIPoint newPoint = null;

        Vector3 unitCenter = handler.anchoredPosition;
        int slots = 5;
        int multiplier = 3;

        for (int currentUnit = 0; currentUnit < slots; currentUnit++)
        {
            Vector3 unitPos = CirclePosition(currentUnit + multiplier, unitCenter, radius);

            if (currentUnit == centerSlot)
            {
                newPoint = new UIPoint(unitPos, new Vector3(1.2f, 1.2f, 1f));
            }
            else
            {
                newPoint = new UIPoint(unitPos, new Vector4(0.9f, 0.9f, 1f));
            }
            uiPoints.Add(newPoint);
        }
    }

    /// <summary>
    /// Angles run clockwise from the top because sine gives x and cosine gives y; a multiplier of 4
    /// gives 180 degrees, the point one radius below center.
    /// </summary>
    Vector3 CirclePosition(int distanceMultiplier, Vector3 center, float radius)
    {
        float rotation = distanceMultiplier * distance;
        Vector3 pos = Vector3.zero;
        pos.x = center.x + radius * Mathf.Sin(rotation * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(rotation * Mathf.Deg2Rad);
        pos.z = center.z;
        return pos;
    }

    /// <summary>
    /// Slots from index 5 on, which exist with four or more weapons, are not moved.
    /// </summary>
    private void AnimateSlots()
    {
        for (int currentSlot = 0; currentSlot < spawnedSlots.Count; currentSlot++)
        {
            if (currentSlot >= 0 && currentSlot <= 4)
            {
                LeanTween.moveLocal(spawnedSlots[currentSlot].gameObject, uiPoints[currentSlot].Position, scrollSpeed);
                LeanTween.scale(spawnedSlots[currentSlot].gameObject, uiPoints[currentSlot].Scale, scrollSpeed * 0.5f);
            }
        }
    }

    private void TurnWeapon(BaseEvent bEvent)
    {
        ScrollDown();
    }
    /// <summary>
    /// With n non-empty names it spawns n + 2 slots and places the first three names at indices 1,
    /// 3 and 4 around the fist at 2, setting topSlot to match. Index 0 and any slot past 4 keep the
    /// prefab's state. With no names the wheel is hidden and the old slots stay. The filtered list
    /// goes to the swarm manager in both cases.
    /// </summary>
    private void EquipWeapons(BaseEvent bEvent)
    {
        E_InitWeapons data = bEvent as E_InitWeapons;
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        List<string> weapons = new List<string>();

        foreach (string weapon in data.Weapons)
        {
            if (!string.IsNullOrEmpty(weapon))
            {
                weapons.Add(weapon);
            }
        }

        if (weapons.Count > 0)
        {
            if (spawnedSlots.Count > 0)
            {
                foreach (UIWheelSlot slot in spawnedSlots)
                {
                    Destroy(slot.gameObject);
                }
                spawnedSlots.Clear();
            }

            SpawnSlots(weapons.Count + 2);

            AnimateSlots();

            spawnedSlots[1].SetWeaponData(UIWheelSlot.SlotState.Weapon, weapons[0]);
            spawnedSlots[1].name = spawnedSlots[1].Weapon.weaponName;
            if (weapons.Count > 1 && weapons[1] != null)
            {
                spawnedSlots[3].SetWeaponData(UIWheelSlot.SlotState.Weapon, weapons[1]);
                spawnedSlots[3].name = spawnedSlots[3].Weapon.weaponName;
                topSlot = 3;
            }
            else
            {
                topSlot = 2;
            }
            if (weapons.Count > 2 && weapons[2] != null)
            {
                spawnedSlots[4].SetWeaponData(UIWheelSlot.SlotState.Weapon, weapons[2]);
                spawnedSlots[4].name = spawnedSlots[4].Weapon.weaponName;
                topSlot = 4;
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        GameSceneManager.Instance.SwarmManager.EquipWeapons(weapons);
    }
    private void DurabilityChanged(BaseEvent bEvent)
    {
        E_WeaponDurabilityChanged e = bEvent as E_WeaponDurabilityChanged;

        // Wear applies to the centre slot unless it is the fist; a restore instead finds the first
        // Broken slot with the named weapon anywhere on the wheel.
        if (!e.RestoreDurability && spawnedSlots[2].slotState != UIWheelSlot.SlotState.Fist)
        {

            spawnedSlots[2].UpdateDurability(e.Durability);
            if (spawnedSlots[2].IsBroken)
            {
                // Read before UnequipWeapon rotates the fist into index 2.
                string weaponName = spawnedSlots[2].Weapon.weaponName;
                UnequipWeapon();

                if (Event_WeaponBroke != null)
                {
                    Event_WeaponBroke(weaponName);
                }
            }
        }

        if (e.RestoreDurability)
        {
            foreach (UIWheelSlot slot in spawnedSlots)
            {
                if (slot != null && slot.slotState == UIWheelSlot.SlotState.Broken && slot.Weapon.weaponName == e.WeaponName)
                {
                    slot.UpdateDurability(e.Durability, e.RestoreDurability);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The slot ignores these values unless its charge bar is showing.
    /// </summary>
    private void StartCharge(BaseEvent bEvent)
    {
        E_StartSpecialWeaponCharge e = bEvent as E_StartSpecialWeaponCharge;
        spawnedSlots[centerSlot].ActivateChargeBar(e.Duration, e.Charges, e.MaxCharges);
    }

    /// <summary>
    /// Makes one unconditional ScrollUp-style step, then more until the fist is centred. [x, fist,
    /// w1, w0] with w1 broken becomes [x, w0, fist, w1] after one step.
    /// </summary>
    private void UnequipWeapon(BaseEvent bEvent = null)
    {
        if (spawnedSlots.Count > 0)
        {
            UIWheelSlot tempSlot = spawnedSlots[topSlot];
            spawnedSlots.Remove(spawnedSlots[topSlot]);
            spawnedSlots.Insert(1, tempSlot);

            spawnedSlots[topSlot].MyRectTransform.SetAsFirstSibling();
            while (spawnedSlots[2].slotState != UIWheelSlot.SlotState.Fist)
            {
                tempSlot = spawnedSlots[topSlot];
                spawnedSlots.Remove(spawnedSlots[topSlot]);
                spawnedSlots.Insert(1, tempSlot);
            }
            if (spawnedSlots[2].slotState == UIWheelSlot.SlotState.Fist || spawnedSlots[2].slotState == UIWheelSlot.SlotState.Broken)
            {
                Eve.TriggerEvent(new E_ActiveWeapon(string.Empty, true));
            }
            else
            {
                Eve.TriggerEvent(new E_ActiveWeapon(spawnedSlots[2].Weapon.weaponName, true));
            }

            AnimateSlots();
        }
    }

    /// <summary>
    /// topSlot and uiPoints are kept for the next EquipWeapons.
    /// </summary>
    private void ClearWheel(BaseEvent bEvent)
    {
        if (spawnedSlots.Count > 0)
        {
            foreach (UIWheelSlot slot in spawnedSlots)
            {
                Destroy(slot.gameObject);
            }
            spawnedSlots.Clear();
        }
    }

    /// <summary>
    /// Only GAME_COMPLETED and GAME_LOST clear the wheel.
    /// </summary>
    private void Round(BaseEvent bEvent)
    {
        E_RoundState rState = bEvent as E_RoundState;
        switch (rState.State)
        {
            case RoundState.GAME_COMPLETED:
            case RoundState.GAME_LOST:
                ClearWheel(bEvent); 
                break;
           
        }
    }


}
