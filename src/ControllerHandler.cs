/*
 * Picks which input scheme drives the game. The list of gamepad, keyboard and virtual schemes is
 * built on the first read of currentController. Each read scans that list in order and takes the
 * first scheme whose Conditions passes. The chosen scheme's OnSelected runs on every read, while
 * the previous scheme's OnUnselected runs only when the choice changes.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ControllerHandler
{
    static List<ControlBase> mControllers;
    static ControlBase fallbackController;
    static ControlBase lastControl;

    static bool _gamepadEnabled = false;
    public static bool gamepadEnabled{ get{ return _gamepadEnabled;} set{ _gamepadEnabled = value;}}

    private static void MapControllers()
    {
        mControllers = new List<ControlBase>();
        // List order sets priority: the gamepad is tried first, isKeyboard always returns false
        // and isVirtual always returns true.
        mControllers.Add(new GamepadControls(new ControlBase.isController(isPad)));
        mControllers.Add(new KeyboardControls(new ControlBase.isController(isKeyboard)));
        mControllers.Add(new VirtualControls(new ControlBase.isController(isVirtual)));

        fallbackController = mControllers[2];
    }

    public static ControlBase currentController
    {
        get
        {
            if (mControllers == null)
                MapControllers();

            ControlBase newCon = getCurrentController();

            if (lastControl != null && lastControl != newCon)
            {
                lastControl.OnUnselected();
            }

            lastControl = newCon;
            return lastControl;
        }
    }

    static ControlBase getCurrentController()
    {
        foreach (ControlBase control in mControllers)
        {
            if (control.Conditions())
            {
                control.OnSelected();
                return control;
            }
        }
        
        // Reached only when no scheme's Conditions passes; the virtual scheme at index 2 is then
        // used anyway.
        Debug.LogError("Fallback Controller : Virtual");
        fallbackController.OnSelected();
        return fallbackController;
    }

    static private bool isPad()
    {
        return Input.GetJoystickNames().Length > 0;
    }

    static private bool isKeyboard()
    {
        return false;
    }

    static private bool isVirtual()
    {
        return true;
    }

}
