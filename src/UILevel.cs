/*
 * Marks a level entry as locked or unlocked from the loaded level list. When pressed, it either
 * opens the round-selection panel with a level-specific transition or shows the unlock popup.
 * Awake looks up the entry whose LevelName equals LevelID and caches it. OpenPoster then reads
 * that cached data, so it depends on Awake having found a match.
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class UILevel : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public string LevelID;

    public GameObject lockedImage;

    public UI.Button selectButton;

    #endregion

    #region PRIVATE_VARIABLES

    private LevelData levelData;

    #endregion

    void Awake()
    {
        // Find returns null when no entry matches LevelID; in that case levelData stays unset and
        // lockedImage keeps whatever state the scene gave it.
        LevelData data = LevelDataLoader.LevelList.Find(item => item.LevelName == LevelID);

        if(data != null)
        {
            levelData = data;
            if (data.unlocked)
            {
                lockedImage.SetActive(false);
            }
            else
            {
                lockedImage.SetActive(true);
            }
        }
    }

    public void OpenPoster()
    {
        if (levelData.unlocked)
        {
            // Only the three listed names open a panel. Any other unlocked name falls through with
            // no navigation, but the analytics event below is still sent.
            switch (levelData.LevelName)
            {
                case "LABS":
                    {
                        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.ROUND_SELECTION, levelData.LevelName, true, MainMenuPanelNavigation.TransitionID.LABS);
                        break;
                    }
                case "SEWERS":
                    {
                        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.ROUND_SELECTION, levelData.LevelName, true, MainMenuPanelNavigation.TransitionID.SEWERS);
                        break;
                    }
                case "GAMES CONVENTION":
                    {
                        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.ROUND_SELECTION, levelData.LevelName, true, MainMenuPanelNavigation.TransitionID.GAME_CONVENTION);
                        break;
                    }
            }
        }
        else
        {
            PopUpManager.Instance.LoadPopUp("Unlock This By Popup", levelData.LevelName, levelData.roundName);
        }

        EventBuilder.Build(AdCategories.IS.FIGHT_TAB_MM, AnalyticsHelper.GetLockedOrUnlockedLevel(!levelData.unlocked, LevelID));
    }
}
