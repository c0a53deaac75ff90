/*
 * Timed rewarded-video deal card. A stored UTC wait time decides between a countdown state and a
 * claim state, and Update moves to the claim state once that time passes. Action first checks for
 * internet. With internet and no running timer, it shows the rewarded ad with RewardPlayer as the
 * callback, resets the wait time and refreshes the notification. Without internet it opens an
 * error pop-up. RewardPlayer records the view, logs it, pays the configured reward, animates and
 * puts the card back into the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

#region Deal Watch Video
public class UIWatchVideoDeal : UIDeal
{
    public Text reward;
    public Text rewardClaim;
    public Text counterText;

    public DateTime watchVideoWaitTime;

    public GameObject timerOnState;
    public GameObject claimState;

    int _reward;

    TimeSpan remainingTime;
    AwardAnimation awardAnimation;

    /// <summary>
    /// Public and starting true; OnEnable sets the real state from the wait time.
    /// </summary>
    public bool timerIsActive=true;

    #region Base
    void Awake()
    {
        awardAnimation = GetComponent<AwardAnimation>();
        _reward = ConfigurationLoader.Configuration.mega_deal_ad_reward;
        watchVideoWaitTime = GameDataLoader.GameData.watch_video_wait_time;
    }

    void Start()
    {
        reward.text = rewardClaim.text = _reward.ToString();
    }

    void OnEnable()
    {
        // The wait time is compared with UtcNow, so it is held as UTC.
        if (DateTime.UtcNow < watchVideoWaitTime) 
        {
            timerIsActive = true;
            timerOnState.gameObject.SetActive(true);
            claimState.gameObject.SetActive(false);
        }
        else
        {
            timerIsActive = false;
            timerOnState.gameObject.SetActive(false);
            claimState.gameObject.SetActive(true);

        }

    }

    void Update()
    {
        if (timerIsActive)
        {
            remainingTime = DateManager.RemainingTime(watchVideoWaitTime);
            // An empty format string gives the default form, so the parts stay unpadded: 0 hours 3
            // minutes 7 seconds shows as 0:3:7.
            counterText.text = string.Format("{0}:{1}:{2}", remainingTime.Hours,remainingTime.Minutes.ToString(string.Empty) , remainingTime.Seconds);
            if (DateTime.UtcNow >= watchVideoWaitTime)
            {
                timerIsActive=false;
                timerOnState.gameObject.SetActive(false);
                claimState.gameObject.SetActive(true);
            }
        }
    }
    #endregion

    public override void Init(UIMegaDealsManager.MegaDealsID id)
    {
        dealID = id;
    }

    public override void Action()
    {
        // Both outcomes arrive as callbacks, so the claim logic runs only after the check reports
        // back.
        InternetCheck.CheckForInternet("UIWatchVideo : action", HasInternet, NoInternet);
    }

    void HasInternet()
    {
        if (!timerIsActive)
        {
            if (AdsConfig.freeCurrencyAdzone != null)
            {
                EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_REWARDED);
                // The reward is paid only in RewardPlayer, which the ad zone receives as its
                // callback.
                AdsConfig.freeCurrencyAdzone.showAd(RewardPlayer);
            }

            // This runs right after showAd is called, without waiting for the callback, so the new
            // wait time is stored before any reward is paid.
            watchVideoWaitTime = GameDataLoader.ResetWaitTimeOnVideoDeal();

            MonoSingleton<NotificationManager>.Instance.UpdateNotifications(NotificationManager.NotificationsID.WATCH_VIDEO);        }
    }

    void NoInternet()
    {
        PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Internet Error Popup");
    }

    void RewardPlayer()
    {
        GameDataLoader.VideoWatched("megadeal_rewarded"); 
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_REWARDED_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", ConfigurationLoader.Configuration.mega_deal_ad_reward.ToString() } });
        GameDataLoader.IllumiTopUp(ConfigurationLoader.Configuration.mega_deal_ad_reward);
        Eve.TriggerEvent(new E_PlayerCollectedIllumi(ConfigurationLoader.Configuration.mega_deal_ad_reward));
        awardAnimation.AnimateCredit(10, transform.position);


        // Returns the card to the countdown; Update then counts toward the wait time already reset
        // in HasInternet.
        timerIsActive = true;
        timerOnState.gameObject.SetActive(true);
        claimState.gameObject.SetActive(false);
    }
}
#endregion
