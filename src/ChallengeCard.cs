/*
 * Shows one daily challenge in the menu and acts on a tap. InitCard fills the title, image and
 * reward text from a ChallengeInfo, then asks ChallengeDataLoader whether the ID is completed.
 * That answer sets both the claim and trophy visuals and the branch ChooseChallenge takes. For an
 * open challenge the ID goes into a static field that DailyChallenge reads at Start once the
 * Challenges scene loads; for a completed one the reward is credited and the card hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Challenge card.
/// </summary>
public class ChallengeCard : MonoBehaviour {

    #region Fields

    public Image backgroundComponent;
    public Text titleComponent;
    public Text rewardComponent;
    public Image completed;
    public GameObject claim;
    public GameObject trophy;
    string id;
    bool isCompleted;
    /// <summary>
    /// Static, so the selection outlives this card and the scene change; it holds the last chosen
    /// ID until another card is chosen.
    /// </summary>
    private static string selectedChalengeID = string.Empty;
    AwardAnimation awardAnimation;

    /// <summary>
    /// Amount credited and reported on claim; the reward text set in InitCard comes from
    /// info.reward, not from this field.
    /// </summary>
    private int illumiReward = 100;
    #endregion

    #region Properties

    public static string SelectedChalengeID
    {
        get
        {
            return selectedChalengeID;
        }
    }

    #endregion

    #region Unity Life Cycle

    void Awake()
    {
        awardAnimation = GetComponent<AwardAnimation>();
    }

    #endregion

    #region Methods

    public void InitCard(string ID, ChallengeInfo info)
    {
        id = ID;
        titleComponent.text = info.title;
        backgroundComponent.sprite = info.image;
        rewardComponent.text = info.reward.ToString();
        // Read once here; a later change in saved state is seen only when InitCard runs again.
        isCompleted = ChallengeDataLoader.IsChallengeCompleted(ID);
        if (isCompleted)
        {
            claim.SetActive(true);
            completed.enabled = true;
            trophy.SetActive(false);
        }
        else
        {
            claim.SetActive(false);
            trophy.SetActive(true);
            completed.enabled = false;
        }

    }

    /// <summary>
    /// An unfinished card starts its challenge; a completed card claims the reward and leaves the tab.
    /// </summary>
    public void ChooseChallenge()
    {
        if (!isCompleted)
        {
            selectedChalengeID = id;
            LoadingManager.LoadScene("Challenges");
            EventBuilder.Build(AdCategories.IS.DAILY_TAB_MM, AdActions.IS.DAILY_START, new Dictionary<string, object>()
            {
                { "daily-challenge-id", SelectedChalengeID }
            });
        }
        else
        {
            awardAnimation.AnimateCredit(10, this.transform.position);
            ChallengeDataLoader.ChallengeIsClaimed(id);

            EventBuilder.Build(AdCategories.IS.DAILY_TAB_MM, AdActions.IS.DAILY_COMPLETE, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object>()
            {
                { "currency", illumiReward.ToString() },
                { "daily-challenge-id", id }
            });

            GameDataLoader.IllumiTopUp(illumiReward);

            Eve.TriggerEvent(new E_PlayerCollectedIllumi(illumiReward));
            gameObject.SetActive(false);
        }
    }

    #endregion
}
