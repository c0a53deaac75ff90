/*
 * Guides the player through the buttons named in targetNames, one at a time, by leaving only the
 * current target interactable and pointing a TutorialHole at it. Start collects every Button under
 * mainMenu and remembers each one's interactable state, then aims at the first name. Each click on
 * the target raises Event_ButtonPressed with its name and advances. Deactivate hides the hole and
 * restores the remembered states.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHoleManager : MonoBehaviour
{
    public delegate void HoleButtonDelegate(string buttonName);
    public static event HoleButtonDelegate Event_ButtonPressed;

    /// <summary>
    /// Index of the next name to use; it is read, then incremented.
    /// </summary>
    public int index;
    public string TargetName;
    public string[] targetNames;
    public TutorialHole hole;
    public Transform mainMenu;
    private Button Target;
    private Dictionary<Button, bool> buttonStates;
    public List<Button> buttons = new List<Button>();

    void Awake()
    {
        buttonStates = new Dictionary<Button, bool>();
    }
    void Start()
    {
        CollectButtons();

        // Throws if targetNames has no entry at index.
        TargetName = hole.TargetName = targetNames[index++];
        SetupTarget();

        hole.SetTarget();
    }

    #region - Public Functions
    public void Activate()
    {
        hole.Activate();
    }

    public void Deactivate()
    {
        hole.DeActivate();
        ResetButtons();
    }

    public void NextButton()
    {
        if (Event_ButtonPressed != null)
        {
            Event_ButtonPressed(TargetName);
        }

        // With three names, the click on the last target raises the event, but index 3 is not
        // below 3, so nothing advances.
        if (index < targetNames.Length)
        {
            Target.onClick.RemoveListener(OnTargetClicked);
            TargetName = hole.TargetName = targetNames[index++];
            SetupTarget();
            hole.SetTarget();
        }
    }
    #endregion

    #region - Private Functions
    private void SetupTarget()
    {
        // If no object has this name or it has no Button, the buttons and listeners stay as they
        // were.
        var target = GameObject.Find(TargetName);
        if (target == null)
        {
            return;
        }

        Target = target.GetComponent<Button>();
        if (Target == null)
        {
            return;
        }

        DisableButtons();
        Target.onClick.AddListener(OnTargetClicked);
    }

    private void DisableButtons()
    {
            foreach (var button in buttons)
            {
                if (button != null)
                {
                    if (button.name != TargetName)
                    {
                        button.interactable = false;
                    }
                    else
                    {
                        button.interactable = true;
                    }
                }
            }
    }

    private void CollectButtons()
    {
        // Passing true includes inactive children, so they are tracked and reset too.
        Transform[] children = mainMenu.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children)
        {
            var childButton = child.GetComponent<Button>();
            if (childButton != null)
            {
                buttons.Add(childButton);
                buttonStates[childButton] = childButton.interactable;
            }
        }
    }

    private void ResetButtons()
    {
        foreach (var button in buttons)
        {
            if (button != null)
            {
                button.interactable = buttonStates[button];
            }
        }
    }
    #endregion

    #region - Event Catchers
    void OnTargetClicked()
    {
        NextButton();
    }
    #endregion
}
