/*
 * Panel whose Next action hands over to the leaderboard panel through the panel manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsPanel : Panel
{
    public void Next()
    {
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("LeaderBoard Panel");
    }
}
