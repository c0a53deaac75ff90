/*
 * Displays one mission card in a list owned by a UIMissions controller and tells the controller
 * its index so the mission in that slot can be swapped. UpdateUI chooses between a claim button
 * and a skip-by-video button from the mission's completion and from whether the skip ad zone has
 * an ad. Claiming grants the reward, logs analytics, replaces the mission and records the claim. A
 * watched skip video also replaces the mission and refreshes the whole list.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIMission : MonoBehaviour
{
    public TextMeshProUGUI rewardIllumis;
    public TextMeshProUGUI remaining;
    public Text description;

    public GameObject watchVideo;
    public GameObject claimVideo;

    public AdCategories.IS analyticsCategory;

    private int myIndex;

    private UIMissions controller;

    private Mission mission;

    public Mission Mission { get { return mission; } }

    public UIMissionAnimation missionAnimation;

    public RectTransform rectTrans;

    void Awake()
    {
        rectTrans = GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        UpdateUI();
    }

    public void SetMissionDetails(int index, Mission Mission, UIMissions Controller)
    {
        myIndex = index;
        mission = Mission;
        controller = Controller;

        UpdateUI();
    }

    /// <summary>
    /// Only stores the mission; the card's texts and buttons change on the next UpdateUI, for
    /// example on enable.
    /// </summary>
    public void SetNewMission(Mission Mission)
    {
        mission = Mission;
    }

    public void ClaimIllumi()
    {
        if (mission == null)
            return;

        Eve.TriggerEvent(new E_PlayerCollectedIllumi(mission.reward));

        GameDataLoader.IllumiTopUp(mission.reward);

        EventBuilder.Build( AnalyticsHelper.GetMissionType(), AdActions.IS.MISSION_COMPLETE, AdLabels.IS.SOFT_SOURCE, AdValues.IS.CURRENCY, new Dictionary<string, object>() { { "currency", mission.reward.ToString() }, { "mission-ref", mission.reference } });

        ChangeMission();

        MonoSingleton<NotificationManager>.Instance.UpdateNotifications(NotificationManager.NotificationsID.MISSIONS);

        // Reads the mission field after ChangeMission has run, so it receives whatever mission the
        // card holds at this point.
        MissionDataLoader.MissionClaimed(mission);

        if (claimVideo != null)
        {
            claimVideo.SetActive(false);
        }

        if (watchVideo != null)
        {
            watchVideo.SetActive(false);
        }
    }

    public void WatchVideo()
    {
        // Mission "A1" is completed by the video watched from its own card.
        if(mission.reference == "A1" && AdsConfig.skipMissionAdzone != null)
        { 
            AdsConfig.skipMissionAdzone.showAd(() =>
            {
                GameDataLoader.VideoWatched("skip_rewarded");
                MissionDataLoader.CheckIfMissionIsCompleted("A1");
                UpdateUI();
            });
        }
        else if (AdsConfig.skipMissionAdzone != null)
        {
            EventBuilder.Build( AnalyticsHelper.GetMissionType(), AdActions.IS.MISSION_SKIP, new Dictionary<string, object>() { { "mission-ref", mission.reference } });
            AdsConfig.skipMissionAdzone.showAd(RewardPlayer);
        }
    }

    void ChangeMission()
    {
        controller.ChangeMission(myIndex);
        UpdateUI();
    }

    void UpdateUI()
    {
        // Both buttons start hidden, so a null mission leaves the card with neither button and its
        // texts unchanged.
        claimVideo.SetActive(false);
        watchVideo.SetActive(false);


        if (mission != null)
        {
            if (AdsConfig.skipMissionAdzone != null && (AdsConfig.skipMissionAdzone.IsAvailable))
            {
                Debug.Log("AD AVAILABLE");
                // With an ad available, a completed mission shows only claim and an incomplete one
                // only the skip video.
                if (mission.Completed)
                {
                    watchVideo.SetActive(false);
                    claimVideo.SetActive(true);
                }
                else
                {
                    Debug.Log("SKIP BUTTON ON");
                    watchVideo.SetActive(true);
                    claimVideo.SetActive(false);
                }
            }
            else
            {
                // Without an ad the skip button never shows, but claim still appears for a
                // completed mission.
                Debug.Log("AD UNAVAILABLE");
                watchVideo.SetActive(false);
                claimVideo.SetActive(false);

                if (mission.Completed)
                {
                    claimVideo.SetActive(true);
                }
            }

            rewardIllumis.text = mission.reward.ToString();
            // Shows progress over target, for example "3 / 10".
            remaining.text = mission.Progress.ToString() + " / " + mission.target;
            description.text = mission.description;


        }
    }

    void RewardPlayer()
    {
        ChangeMission();

        watchVideo.SetActive(false);

        GameDataLoader.VideoWatched("skip_rewarded");

        // Any skip video also runs the completion check for mission "A1", the same check that
        // mission's own video runs.
        MissionDataLoader.CheckIfMissionIsCompleted("A1");

        controller.SetMissions();
    }
}
