/*
 * Starting a challenge game only opens the challenge panel; nothing else runs.
 */
using UnityEngine;

public class UIChallengeController : UIController 
{
	public override void StartGame()
	{
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Challenge Panel", string.Empty);
	}
}
