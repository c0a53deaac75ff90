/*
 * Runs the bonus card that pays hard currency once today's challenges are all done. The claim and
 * poster buttons unlock only when ChallengeDataLoader reports three completions and every one of
 * today's IDs is claimed. This check runs at Start and on each E_PlayerCollectedIllumi event,
 * which ChallengeCard raises when a card's reward is claimed. ClaimGems credits creditHC, records
 * the claim, locks both buttons and raises Event_ChallengeGemsClaimed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeFinalCard : MonoBehaviour, EventListener
{
    #region Delegates

    public delegate void ChallengeFinalCardDelegate();

    #endregion

    #region Events

    /// <summary>
    /// Raised at the end of ClaimGems, after the buttons are locked; it is null with no
    /// subscribers, hence the check there.
    /// </summary>
    public static event ChallengeFinalCardDelegate Event_ChallengeGemsClaimed;

    #endregion

    #region Fields
    public Text counter;
    public Button posterButton;
    public Button claimButton;
    public int creditHC = 50;
    AwardAnimation awardAnimation;
    #endregion

    #region Unity Life Cycle

    void Awake()
    {
        awardAnimation = GetComponent<AwardAnimation>();
        // A card's claim credits its illumi: the buttons are checked again.
        Eve.Listen<E_PlayerCollectedIllumi>(delegate { CheckIfAllChallengesAreCompleted(); }, this);
    }

    /// <summary>
    /// The buttons are checked at Start and on each claim, while the counter refreshes on every enable.
    /// </summary>
    void Start()
    {
        CheckIfAllChallengesAreCompleted();
    }

    void OnEnable()
    {
        int num = ChallengeDataLoader.CompletedChallenges();
        // The total is written as three in the text, the same count the unlock check requires.
        counter.text = num.ToString() + "/3 Completed";
    }

    #endregion

    #region Methods

    public void ClaimGems()
    {
        HCSystem.CreditHC(creditHC);
        ChallengeDataLoader.FinalCardClaimed();
        EventBuilder.Build(AdCategories.IS.DAILY_TAB_MM, AdActions.IS.DAILY4_COMPLETE_EARN, AdLabels.IS.HARD_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object>()
        {
            { "currency", creditHC.ToString() }
        });
        awardAnimation.AnimateCredit(10, this.transform.position);

        // These stay locked until CheckIfAllChallengesAreCompleted runs again, which can set them
        // back to interactable.
        posterButton.interactable = false;
        claimButton.interactable = false;

        if(Event_ChallengeGemsClaimed != null)
        {
            Event_ChallengeGemsClaimed();
        }
    }

    #endregion

    #region Utility

    private void CheckIfAllChallengesAreCompleted()
    {
        int num = ChallengeDataLoader.CompletedChallenges();
        // Exactly three completions, with every card's reward claimed, unlock the claim.
        if (num == 3 && ChallengeDataLoader.TodaysIds.TrueForAll(ChallengeDataLoader.IsChallengeClaimed))
        {
            posterButton.interactable = true;
            claimButton.interactable = true;
        }
        else
        {
            posterButton.interactable = false;
            claimButton.interactable = false;
        }
    }

    #endregion
}
