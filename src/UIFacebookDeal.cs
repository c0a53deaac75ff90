/*
 * Mega-deal card that opens a social page and pays a configured currency reward when the app
 * regains focus. Action opens the page, marks it liked, logs analytics and arms giveReward. The
 * next focus-resume pays once, starts the award animation and subscribes to its completion. The
 * completion handler removes the deal, unsubscribes and saves data online when the player is
 * logged in.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NormenoFacebook;

public class UIFacebookDeal : UIDeal
{
    public Text reward;

    int _reward;

    bool giveReward;

    AwardAnimation awardAnimation;

    void Awake()
    {
        awardAnimation = GetComponent<AwardAnimation>();
        _reward = ConfigurationLoader.Configuration.mega_deal_facebook_reward;

    }

    void OnApplicationFocus(bool isResumed)
    {
        // Coming back from the opened page counts as a resume. Only a resume with the flag armed
        // pays, and the flag is cleared in the same step so later focus changes pay nothing.
        if(isResumed == true)
        {
            if(giveReward == true)
            {
                var illumi = ConfigurationLoader.Configuration.mega_deal_facebook_reward;
                GameDataLoader.IllumiTopUp(illumi);
                Eve.TriggerEvent(new E_PlayerCollectedIllumi(illumi));
                awardAnimation.AnimateCredit(10, transform.position);
                // The event is static, so the handler removes its own subscription after a single
                // call.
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
        Application.OpenURL("https://www.facebook.com/ExampleGamePage");
        giveReward = true;
        // The like is recorded when the player taps, before any reward is paid.
        GameDataLoader.GameData.facebookLiked = true;

        LogAnalytics();
        
    }

    void LogAnalytics()
    {
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FACEBOOK_LIKE);
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FACEBOOK_LIKE_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", ConfigurationLoader.Configuration.mega_deal_facebook_reward.ToString() } });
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
