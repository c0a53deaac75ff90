/*
 * One set of on-screen controls; each part is hidden or shown by enabling its Image component, and
 * the joystick knob and background always change together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMobileControls : MonoBehaviour
{
    public Image joystickBackground;
    public Image joystick;
    public Image attack;
    public Image action;
    public Image weaponSwap;

    public BeastButton BeastButton;

	public void EnableActionButton(bool state)
	{
        action.enabled = state;
	}

	public void EnableAttackButton(bool state)
	{
        attack.enabled = state;
	}

	public void EnableWeaponSwapButton(bool state)
	{
        weaponSwap.enabled = state;
	}

	public void EnableJoystick(bool state)
	{
        joystick.enabled = state;
        joystickBackground.enabled = state;
	}
}
