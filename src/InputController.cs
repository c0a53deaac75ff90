/*
 * Static input reads that send each axis or button name to Unity's Input when
 * ControllerHandler.gamepadEnabled is set, and to CrossPlatformInputManager otherwise. The flag is
 * set by the gamepad scheme's selection hooks, so every read follows whichever scheme was last
 * chosen.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public abstract class InputController
{
    public static float GetAxis(string axis)
    {
        // An empty name, as left by a scheme that does not use that input, reads as zero without
        // reaching either input manager.
        if (axis == string.Empty)
            return 0;

        if (ControllerHandler.gamepadEnabled)
            return Input.GetAxis(axis);
        else
            return CrossPlatformInputManager.GetAxis(axis);
    }

    public static bool GetButton(string button)
    {
        if (button == string.Empty)
            return false;

        if (ControllerHandler.gamepadEnabled)
            return Input.GetButton(button);
        else
            return CrossPlatformInputManager.GetButton(button);
    }

    public static bool GetButtonUp(string button)
    {
        if (button == string.Empty)
            return false;

        if (ControllerHandler.gamepadEnabled)
            return Input.GetButtonUp(button);
        else
            return CrossPlatformInputManager.GetButtonUp(button);
    }

    public static bool GetButtonDown(string button)
    {
        if (button == string.Empty)
            return false;

        if (ControllerHandler.gamepadEnabled)
            return Input.GetButtonDown(button);
        else
            return CrossPlatformInputManager.GetButtonDown(button);
    }
}
