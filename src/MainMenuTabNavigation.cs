/*
 * Switches between the main menu tabs. It gathers every Tab and TabButton under it, including
 * inactive ones, and opens FIGHT at start. OpenTab opens each tab whose ID matches and closes the
 * rest, then does the same for the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuTabNavigation : MonoSingleton<MainMenuTabNavigation>
{
    public enum TabID
    {
        GEMS,
        WEAPONS,
        FIGHT,
        CHALLENGES,
    }

    private Tab[]     tabs;
    private TabButton[] tabButtons;
    private TabID currentTab;

    void Awake()
    {        
        // Passing true also includes inactive children, so tabs that start closed are still found.
        tabs    = GetComponentsInChildren<Tab>(true);
        tabButtons = GetComponentsInChildren<TabButton>(true);
    }

    void Start()
    {
        OpenTab(TabID.FIGHT);
    }

    public void OpenTab(TabID id)
    {        
        foreach (Tab tab in tabs)
        {
            if (tab.ID == id)
            {
                // currentTab changes only if a tab with that id exists.
                currentTab = id;
                tab.Open();
            }
            else            
                tab.Close();            
        }

        foreach (TabButton button in tabButtons)
        {
            if (button.ID == id)
                button.ActivateTab();
            else            
                button.ResetTab();            
        }
    }    
}
