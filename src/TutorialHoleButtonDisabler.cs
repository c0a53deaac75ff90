using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Locks the tutorial UI to one button. At Start it finds the named target button, records the
/// interactable state of every other button in the scene, and disables them. Clicking the target
/// closes the parent InfoPopup and restores those states. Buttons are excluded by name, so any
/// other button sharing the target's name stays untouched.
/// </summary>
public class TutorialHoleButtonDisabler : MonoBehaviour
{
    public string TargetName;

    Dictionary<Button, bool> ButtonStates;
    Button Target;
    Button[] buttons;

    void Awake()
    {
        ButtonStates = new Dictionary<Button, bool>();
    }

    void Start()
    {
        SetupTarget();
    }

    void SetupTarget()
    {
        GameObject target = GameObject.Find(TargetName);
        // If the target or its Button is missing, nothing is disabled and no click listener is
        // added.
        if (target == null)
        {
            return;
        }

        Target = target.GetComponent<Button>();
        if (Target == null)
        {
            return;
        }

        CancelInvoke();
        CaptureStateAndDisable();
        Target.onClick.AddListener(()=>OnTargetClicked());
    }

    void CaptureStateAndDisable()
    {
        // This is a snapshot: buttons created after setup are neither disabled nor restored.
        buttons = FindObjectsOfType<Button>();

        foreach(var button in buttons)
        {
            if (button != null && button.name != TargetName)
            {
                ButtonStates[button] = button.interactable;
                button.interactable = false;
            }
        }
    }

    void OnTargetClicked()
    {
        GetComponentInParent<InfoPopup>().Close();
        RestoreState();
    }

    void RestoreState()
    {
        foreach(var button in buttons)
        {
            // The null test skips buttons destroyed since the capture, because destroyed Unity
            // objects compare equal to null.
            if (button != null && button.name != TargetName)
            {
                button.interactable = ButtonStates[button];
            }
        }
    }
}
