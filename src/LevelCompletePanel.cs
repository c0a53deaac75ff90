/*
 * Shows the level-complete panel and starts HCSystem when it starts. Its next step goes to the
 * missions panel while any mission waits unclaimed, and to the leaderboard otherwise.
 */
using UnityEngine;

public class LevelCompletePanel : Panel
{
    void Start()
    {
        HCSystem.Init();
        HCSystem.Show();
    }

    public void NextPanel()
    {
        if(MissionDataLoader.HasUnclaimedMissions)
        {
            PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Missions Panel");
        }
        else
        {
            PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("LeaderBoard Panel");
        }
    }
}
