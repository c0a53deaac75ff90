/*
 * Mega-deal card that opens a social profile and pays a configured currency reward on the next
 * focus-resume. Action records the follow, logs analytics and arms giveReward. OnApplicationFocus
 * pays once, animates and subscribes to the animation's completion. The completion handler removes
 * the deal, unsubscribes and saves data online when the player is logged in.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NormenoFacebook;

public class UITwitterDeal : UIDeal
{
    public Text reward;

    int _reward;
    bool giveReward;

    AwardAnimation awardAnimation;

    void Awake()
    {
        awardAnimation = GetComponent<AwardAnimation>();
        _reward = ConfigurationLoader.Configuration.mega_deal_twitter_reward;

    }

    void OnApplicationFocus(bool isResumed)
    {
        // Leaving for the browser and coming back triggers this. Only a resume with the flag armed
        // pays, and the flag is cleared in the same step.
        if (isResumed == true)
        {
            if (giveReward == true)
            {
                var illumi = ConfigurationLoader.Configuration.mega_deal_twitter_reward;
                GameDataLoader.IllumiTopUp(illumi);
                Eve.TriggerEvent(new E_PlayerCollectedIllumi(illumi));
                awardAnimation.AnimateCredit(10, transform.position);
                // The event is static, so this subscription outlives the call and is dropped by
                // the handler after one run.
                AwardAnimation.Event_Animation_Completed += AwardAnimation_Event_Animation_Completed;
                giveReward = false;
            }
        }
    }


    public override void Init(UIMegaDealsManager.MegaDealsID id)
    {
        dealID = id;
        reward.text = _reward.ToString();
    }

    public override void Action()
    {
        Application.OpenURL("https://twitter.com/examplegamepage");
        GameDataLoader.GameData.twitterFollowed = true;
        LogAnalytics();
        // Set last, after the follow is recorded and logged. The payout waits for focus to return.
        giveReward = true;
    }

    void LogAnalytics()
    {
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.TWITTER_FOLLOW);
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.TWITTER_FOLLOW_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", ConfigurationLoader.Configuration.mega_deal_twitter_reward.ToString() } });
    }

    void AwardAnimation_Event_Animation_Completed()
    {
        MonoSingleton<UIMegaDealsManager>.Instance.RemoveDeal(dealID);
        AwardAnimation.Event_Animation_Completed -= AwardAnimation_Event_Animation_Completed;
        if (FacebookManager.IsLoggedIn)
        {
            GameDataLoader.SaveUserDataOnline();
        }
    }
}
