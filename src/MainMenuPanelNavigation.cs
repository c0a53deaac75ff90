/*
 * Panels are found once, among this object's children. OpenPanel may push the current panel's id
 * and parameter onto a history stack and shows the back button. It then either shows the new panel
 * at once or stores it as pending until the transition reports the doors closed. Going back pops
 * that stack. ClosePanel empties it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the main menu's panels by id, one at a time, and goes back through the ones opened
/// before. A stage transition closes the doors, swaps the panel and opens them again.
/// </summary>
public class MainMenuPanelNavigation : MonoSingleton<MainMenuPanelNavigation>
{
    public enum PanelID
    {
        LEVEL_SELECTION,
        ROUND_SELECTION,
        WEAPONS_EQUIP,
        WEAPONS_SELECTION,
        WEAPON_SHOP,
        DAILY_DEAL
    }

    public enum TransitionID
    {
        NONE,
        LABS,
        SEWERS,
        GAME_CONVENTION
    }

    private struct PanelEntry
    {
        public PanelID id;
        public string parameter;
    }

    private Panel[] panels;
    private Panel currentPanel;
    /// <summary>
    /// Entries keep the parameter as well as the id, so going back reopens a panel with the content
    /// it had.
    /// </summary>
    private readonly Stack<PanelEntry> previousPanels = new Stack<PanelEntry>();
    /// <summary>
    /// Holds the target between asking the doors to close and the doors-closed callback.
    /// </summary>
    private PanelEntry pendingPanel;

    void Awake()
    {
        // Passing true also collects inactive children, so panels that start closed can be found.
        panels = GetComponentsInChildren<Panel>(true);
    }

    public void OpenPanel(PanelID id, string parameter, bool addToHistory, TransitionID transition)
    {
        if (addToHistory && currentPanel != null)
        {
            previousPanels.Push(new PanelEntry { id = currentPanel.ID, parameter = currentPanel.Parameter });
        }

        // The button is shown even when the history is empty; pressing it then closes the panel
        // through OpenPreviousPanel.
        MonoSingleton<PanelBackButton>.Instance.ActivateButton();

        if (transition == TransitionID.NONE)
        {
            Show(id, parameter);
        }
        else
        {
            pendingPanel = new PanelEntry { id = id, parameter = parameter };
            // The handler removes itself when it runs, so each transition shows one panel.
            TransitionManager.Event_DoorsClosed += TransitionManager_Event_DoorsClosed;
            MonoSingleton<TransitionManager>.Instance.Close();
        }
    }

    /// <summary>
    /// With no panel before the current one, going back closes it and hides the back button.
    /// </summary>
    public void OpenPreviousPanel()
    {
        if (previousPanels.Count > 0)
        {
            PanelEntry previous = previousPanels.Pop();
            Show(previous.id, previous.parameter);
        }
        else
        {
            CloseCurrent();
        }
    }

    public void ClosePanel(PanelID id)
    {
        if (currentPanel != null && currentPanel.ID == id)
        {
            // The history is emptied so that a later back press cannot reopen panels from before
            // this close.
            previousPanels.Clear();
            CloseCurrent();
        }
    }

    private void CloseCurrent()
    {
        if (currentPanel != null)
        {
            currentPanel.Close();
            currentPanel = null;
        }

        MonoSingleton<PanelBackButton>.Instance.DeactivateButton();
    }

    private void Show(PanelID id, string parameter)
    {
        if (currentPanel != null)
        {
            currentPanel.Close();
        }

        // When no panel has this id, currentPanel becomes null, so the old panel is closed and
        // nothing is open.
        currentPanel = System.Array.Find(panels, panel => panel.ID == id);
        if (currentPanel == null)
        {
            Debug.Log("MainMenuPanelNavigation: no panel " + id);
            return;
        }

        currentPanel.Open(parameter);
    }

    private void TransitionManager_Event_DoorsClosed()
    {
        TransitionManager.Event_DoorsClosed -= TransitionManager_Event_DoorsClosed;
        // The panel is swapped while the doors hide it, then the doors reopen on the new one.
        Show(pendingPanel.id, pendingPanel.parameter);
        MonoSingleton<TransitionManager>.Instance.Open();
    }
}
