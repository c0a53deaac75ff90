/*
 * Timed free-currency deal card that switches between a countdown state and a claim state based on
 * a stored UTC unlock time. OnEnable picks the state, and Update ticks the countdown until the
 * time passes, then shows the claim state. Action works only in the claim state. It pays the
 * reward, takes a new unlock time from the saved data, refreshes the notification and returns the
 * card to the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIFreeIllumiDeal : UIDeal
{
    /// <summary>
    /// UTC time when the reward can next be claimed. It is copied from saved data in Awake and
    /// replaced on each claim.
    /// </summary>
    public DateTime illumiFreetime;

    public Image counterImage;
    public Text counterText;
    public Text illumiReward;
    public Text illumiRewardClaim;
    public GameObject timerOnState;
    public GameObject claimState;

    TimeSpan remainingTime;
    AwardAnimation awardAnimation;

    /// <summary>
    /// Mirrors which of timerOnState and claimState is shown. Action does nothing while it is true.
    /// </summary>
    bool timerIsActive=true;

    void Awake()
    {
        awardAnimation = GetComponent<AwardAnimation>();
        illumiFreetime = GameDataLoader.GameData.freeIllumiDateTime;
        
    }

    void Start()
    {
        illumiRewardClaim.text = illumiReward.text = ConfigurationLoader.Configuration.mega_deal_free_currency_reward.ToString();
        
    }

    void OnEnable()
    {
        // The unlock time is compared with UtcNow, so it is held as UTC.
        if (DateTime.UtcNow < illumiFreetime)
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
            remainingTime = DateManager.RemainingTime(illumiFreetime);
            // Parts are unpadded and Hours is the 0–23 component, so 1 hour 5 minutes 9 seconds
            // shows as 1:5:9.
            counterText.text = string.Format("{0}:{1}:{2}", remainingTime.Hours, remainingTime.Minutes, remainingTime.Seconds);

            // The check runs after the text is drawn. Once UtcNow reaches the unlock time, the
            // card shows the claim state and the countdown stops updating.
            if (DateTime.UtcNow >= illumiFreetime)
            {
                timerIsActive = false;
                timerOnState.gameObject.SetActive(false);
                claimState.gameObject.SetActive(true);
            }
        }
    }

    public override void Init(UIMegaDealsManager.MegaDealsID id)
    {
        dealID = id;
    }

    public override void Action()
    {
        if (!timerIsActive)
        {
            // The new unlock time comes back from the saved data, so the countdown and the stored
            // value agree.
            illumiFreetime = GameDataLoader.TopUpFreeIllumiDeal();
            GameDataLoader.IllumiTopUp(ConfigurationLoader.Configuration.mega_deal_free_currency_reward);
            Eve.TriggerEvent(new E_PlayerCollectedIllumi(ConfigurationLoader.Configuration.mega_deal_free_currency_reward));
            awardAnimation.AnimateCredit(10, transform.position);

            MonoSingleton<NotificationManager>.Instance.UpdateNotifications(NotificationManager.NotificationsID.FREE_ILLUMI);

            // Back to the countdown at once, so a second tap cannot claim again before the next
            // unlock.
            timerIsActive = true;
            timerOnState.gameObject.SetActive(true);
            claimState.gameObject.SetActive(false);

            LogAnalytics();
        }
    }

    void LogAnalytics()
    {
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_TIMED);
        EventBuilder.Build(AdCategories.IS.OFFERS_MM, AdActions.IS.FREE_CURRENCY_TIMED_EARN, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object> { { "currency", ConfigurationLoader.Configuration.mega_deal_free_currency_reward.ToString() } });
    }
}
