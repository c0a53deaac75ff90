/*
 * Singleton that owns the left-hand and right-hand control sets and switches them in response to
 * control and weapon events. The saved right-handed setting decides which set is shown: when it is
 * true, leftHandControls is activated, and CurrentControls returns that same set. Button toggles
 * go to both sets, so they stay in step whichever one is visible. hasWeapons records whether
 * weapons were equipped, so the swap button can be restored when OTHER_FORMS_OFF arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIControlsManager : MonoSingleton<UIControlsManager>, EventListener
{
    public UIMobileControls leftHandControls;
    public UIMobileControls rightHandControls;

    private bool hasWeapons = false;

	/// <summary>
	/// Uses the same handedness mapping as ActivateControls, so it returns the set that CONTROLS_ON
	/// makes visible.
	/// </summary>
	public UIMobileControls CurrentControls
	{
		get
		{
			if(GameDataLoader.GameData.rightHandedControls)
			{
				return leftHandControls;
			}
			else 
			{
				return rightHandControls;
			}
		}
	}

    void Awake()
    {
        Eve.Listen<E_ChangeControls>(ActivateControls, this);
		Eve.Listen<E_InitWeapons>(EquipWeapons, this);
    }

    void OnDestroy()
    {
        // Removes both listeners registered in Awake.
        Eve.CancelListener(this, "UIControlsManager");
    }

	public void ActivateAttackButton(bool value)
	{
		leftHandControls.EnableAttackButton(value);
		rightHandControls.EnableAttackButton(value);
	}

	public void ActivateActionButton(bool value)
	{
		leftHandControls.EnableActionButton(value);
		rightHandControls.EnableActionButton(value);
	}

	/// <summary>
	/// Unlike ActivateWeaponButton, this leaves hasWeapons unchanged.
	/// </summary>
	public void ActivateWeaponSwapButton(bool value)
	{
		leftHandControls.EnableWeaponSwapButton(value);
		rightHandControls.EnableWeaponSwapButton(value);
	}
	
	public void ActivateJoystick(bool value)
	{
		leftHandControls.EnableJoystick(value);
		rightHandControls.EnableJoystick(value);
	}
	
	void ActivateWeaponButton(bool activate)
	{
		hasWeapons = activate;
		leftHandControls.EnableWeaponSwapButton(activate);
		rightHandControls.EnableWeaponSwapButton(activate);
	}

    void ActivateControls(BaseEvent bEvent)
    {
        E_ChangeControls eEvent = (E_ChangeControls)bEvent;

        switch(eEvent.Controls)
        {
            case Controls.CONTROLS_ON:
                if(GameDataLoader.GameData.rightHandedControls)
                {
                    rightHandControls.gameObject.SetActive(false);
                    leftHandControls.gameObject.SetActive(true);
                }
                else 
                {
                    leftHandControls.gameObject.SetActive(false);
                    rightHandControls.gameObject.SetActive(true);
                }
            break;
            // Shows the handed set without hiding the other one, disables action and weapon swap
            // on both sets, and keeps the joystick on.
            case Controls.BEAST_ON:
                if(GameDataLoader.GameData.rightHandedControls)
                {
                    leftHandControls.gameObject.SetActive(true);
                }
                else 
                {
                    rightHandControls.gameObject.SetActive(true);
                }

				leftHandControls.EnableActionButton(false);
				leftHandControls.EnableWeaponSwapButton(false);
                leftHandControls.EnableJoystick(true);

            	rightHandControls.EnableActionButton(false);
				rightHandControls.EnableWeaponSwapButton(false);
                rightHandControls.EnableJoystick(true);
            break;
            // Restores the joystick and action button on both sets; weapon swap returns only if
            // EquipWeapons found a weapon.
            case Controls.OTHER_FORMS_OFF:                
				leftHandControls.EnableJoystick(true);
				leftHandControls.EnableActionButton(true);
				if(hasWeapons)
				{
					leftHandControls.EnableWeaponSwapButton(true);
				}

            	rightHandControls.EnableJoystick(true);
				rightHandControls.EnableActionButton(true);
				if(hasWeapons)
				{
					rightHandControls.EnableWeaponSwapButton(true);
				}

            break;
            // Handled the same way as BEAST_ON.
            case Controls.COCK_ON:
                if(GameDataLoader.GameData.rightHandedControls)
                {
                    leftHandControls.gameObject.SetActive(true);
                }
                else 
                {
                    rightHandControls.gameObject.SetActive(true);
                }

				leftHandControls.EnableActionButton(false);
				leftHandControls.EnableWeaponSwapButton(false);
                leftHandControls.EnableJoystick(true);

            	rightHandControls.EnableActionButton(false);
				rightHandControls.EnableWeaponSwapButton(false);
                rightHandControls.EnableJoystick(true);
            break;
            case Controls.CONTROLS_OFF:
                rightHandControls.gameObject.SetActive(false );
                leftHandControls.gameObject.SetActive(false);
            break;
        }
    }
	
	void EquipWeapons(BaseEvent bEvent)
	{
		E_InitWeapons me = bEvent as E_InitWeapons;
		
		// Enables the button first and returns at the first non-null slot. Only an empty or
		// all-null list reaches the disable call below; for example, {null, "x"} leaves the button
		// enabled.
		ActivateWeaponButton(true);
		
		foreach(string weapon in me.Weapons)
		{
			if(weapon != null)
			{
				return;
			}
		}
		
		ActivateWeaponButton(false);
	}
}
