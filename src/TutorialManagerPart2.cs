/*
 * Runs the second tutorial part in the menu. Awake shows the chat background over a hidden main
 * menu, and Start opens dialogue 5. Completed dialogs then reveal the menu, move the overlay to
 * its weapons or weapon-shop phase, or finish the part and load part 3. Dialogue 9 starts after
 * the player first closes the weapon box panel.
 */
using UnityEngine;


public class TutorialManagerPart2 : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject chatBackground;
    public TutorialOverlayBehavior overlayBehavior;

	// Use this for initialization
	void Awake () 
    {
        chatBackground.SetActive(true);
        mainMenu.SetActive(false);
	}

    /// <summary>
    /// Static, and true exactly while this component is enabled: set in OnEnable and cleared in
    /// OnDisable.
    /// </summary>
    public static bool IsTutotialOn = false;

	void Start () 
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_5");
        // Only on a pass before part two is completed and with no hard currency is the balance set
        // to the COMMON rarity cost that HCSystem gives.
        if (!TutorialDataLoader.TutorialData.tutorialPartTwoCompleted && GameDataLoader.GameData.currentHardCurrency == 0)
        {
            GameDataLoader.GameData.currentHardCurrency = HCSystem.HCCostFromRarity(Rarety.COMMON);
        }
	}

    void OnEnable()
    {
        IsTutotialOn = true;
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
        WeaponBox.Event_WeaponBoxPanelOpened += WeaponBox_Event_WeaponBoxOpened;
    }

    void OnDisable()
    {
        IsTutotialOn = false;
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
        WeaponBox.Event_WeaponBoxPanelOpened -= WeaponBox_Event_WeaponBoxOpened;
    }

    public void ActivateChatBackground()
    {
        chatBackground.SetActive(true);        
    }

    private void UIDialogs_Event_DialogWithIdCompleted(string dialogId)
    {
        switch (dialogId)
        {
            case "TUTORIAL_DIALOGUE_5":
                EventBuilder.Build(ScreenNames.IS.FIGHT_TAB_TUT_3);
                mainMenu.SetActive(true);
                overlayBehavior.SelectPhase(TutorialOverlayBehavior.OverlayID.WEAPONS);
                chatBackground.SetActive(false);
                break;
            case "TUTORIAL_DIALOGUE_6":
                TutorialDataLoader.TutorialPartTwoCompleted();
                LoadingManager.LoadScene("Tutorial Part 3");
                break;
            case "TUTORIAL_DIALOGUE_9":
                overlayBehavior.SelectPhase(TutorialOverlayBehavior.OverlayID.WEAPON_SHOP);
                break;
        }
    }

    private int boxCounter;

    private void WeaponBox_Event_WeaponBoxOpened(bool opened)
    {
        if (opened)
        {
            boxCounter++;
        }
        else if (boxCounter == 1)
        {
            PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_9");
        }
    }
}
