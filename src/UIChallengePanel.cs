using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The "Challenge Panel" that the challenge scene's controller opens before the fight: it names the
/// picked challenge and says what it asks, and its start button begins the round with the weapons
/// the player has equipped.
/// </summary>
public class UIChallengePanel : Panel
{
    public Text title;
    public Text description;

    protected override void OnEnable()
    {
        base.OnEnable();
        ChallengeInfo info = ChallengeDataLoader.GetCardChallengeInfo(ChallengeCard.SelectedChalengeID);
        title.text = info.title;
        description.text = info.description;
    }

    public void StartChallenge()
    {
        PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
        Eve.TriggerEvent(new E_InitWeapons(new List<string>(GameDataLoader.EquipedWeapons)));
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }
}
