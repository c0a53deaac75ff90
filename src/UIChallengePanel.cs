using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Challenge Panel" that the challenge scene's controller opens before the fight: it names the
/// picked challenge and says what it asks, and its start button begins the round. The weapons are
/// the challenge's own (Weapon Finisher gives the katana): the panel gives none.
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
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }
}
