using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Locks the UI to several named target buttons. Start tries setup at once and, if any target is
/// missing, retries every 0.3 s until one pass finds them all. A full pass stops the retries and
/// captures every button's state. When disableButtons is set, it turns them all off and re-enables
/// the targets. Clicking any target closes the parent InfoPopup and restores the captured states.
/// </summary>
public class TutorialHoleButtonManager : MonoBehaviour
{
	public Button Target;
	public string[] TargetsName;
	public bool disableButtons = true;

	Dictionary<Button, bool> ButtonStates;
	Button[] buttons;

	void Start()
	{
		SetupTarget();

		// Only CaptureStateAndDisable assigns buttons, so null here means some target was not
		// found yet.
		if (buttons == null)
		{
			InvokeRepeating("SetupTarget", 0f, 0.3f);
		}
	}

	void SetupTarget()
	{
        foreach (string targetName in TargetsName)
        {
            GameObject target = GameObject.Find(targetName);
            if (target == null)
            {
                // Returning abandons this attempt before CancelInvoke, which keeps the repeating
                // retry alive.
                return;
            }

            Target = target.GetComponent<Button>();
            if (Target == null)
            {
                return;
            }
            Target.onClick.AddListener(() => OnTargetClicked());
        }
        CancelInvoke();
        CaptureStateAndDisable();
	}

	void OnTargetClicked()
	{
		GetComponentInParent<InfoPopup>().Close();
		RestoreState();
	}

	void CaptureStateAndDisable()
	{
		// A fresh dictionary per capture means restoring uses only the latest snapshot.
		ButtonStates = new Dictionary<Button, bool>();
		buttons = FindObjectsOfType<Button>();

		if (disableButtons)
		{
			foreach(var button in buttons)
			{
				// Captures every button, the targets included, and then unlocks every target.
				ButtonStates[button] = button.interactable;
				button.interactable = false;
			}

			foreach (string targetName in TargetsName)
			{
				GameObject.Find(targetName).GetComponent<Button>().interactable = true;
			}
		}
	}

	void RestoreState()
	{
		if (disableButtons)
		{
			foreach(var button in buttons)
			{
				if (button != null)
				{
					// Skips buttons destroyed since the capture.
					button.interactable = ButtonStates[button];
				}
			}
		}
	}
}
