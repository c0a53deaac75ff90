/*
 * Shows the three active missions as instantiated rows while the object is enabled, and replaces a
 * row's mission when it is claimed or skipped. OnEnable builds the rows and fills them from
 * MissionDataLoader.ActiveMissions. OnDisable destroys them, so each enabling rebuilds fresh rows.
 * ChangeMission writes the replacement into both the row and the shared list, then shows or hides
 * the watch-video buttons based on the ad counter and ad availability.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIMissions : MonoSingleton<UIMissions>
{
	public UIMission missionPrefab;

	public Transform holder;

	public bool disableButtons;
	
	List<UIMission> uiMissions;

	void OnEnable()
	{
		uiMissions = new List<UIMission>();
		// Rows are placed at y 300, 0 and -300.
		float posY = 300f;

		if (missionPrefab == null)
		{
			Debug.Log("UIMission : OnEnable -> missionPrefab is null.");
			// Leaves uiMissions empty, so no rows are built or filled.
			return;
		}
	
		for (int i = 0; i < 3; i++)
		{
			UIMission mission = UIMission.Instantiate(missionPrefab);
			mission.rectTrans.SetParent(holder);
			mission.rectTrans.anchoredPosition = new Vector3(0f, posY, 0f);
			mission.rectTrans.localScale = Vector3.one;

			if (mission.missionAnimation != null)
			{
				mission.missionAnimation.Init(i);
			}

			uiMissions.Add(mission);

			posY -= 300f;
		}
		SetMissions();
	}

    void Start()
    {
        // Start runs once per object, so this hides the buttons only on rows from the first
        // enabling.
        if (LoadingManager.ActiveScene != "Main Menu" && disableButtons)
        {
            for (int i = 0; i < uiMissions.Count; i++)
            {
                uiMissions[i].watchVideo.SetActive(false);
                uiMissions[i].claimVideo.SetActive(false);
            }
        }
    }

    void OnDisable()
	{
		for (int i = 0; i < 3; i++)
		{
			if (uiMissions[i] != null)
				Destroy(uiMissions[i].gameObject);
		}

		uiMissions.Clear();
	}

	public void SlideOutAnimations()
	{
		for (int i = 0; i < 3; i++)
		{
			if (uiMissions[i] != null)
				uiMissions[i].missionAnimation.AnimationOut();
		}
	}

	public void ChangeMission(int index)
	{
		if (index < 0 || index >= MissionDataLoader.ActiveMissions.Count)
			return;

		Mission oldMission = MissionDataLoader.ActiveMissions[index];
		if (oldMission == null)
			return;

		Mission mission;
		// A completed mission is passed to MissionCompleted; any other is passed to NewMission. A
		// null result leaves both the row and the list untouched.
		if (oldMission.Completed)
		{
			mission = MissionDataLoader.MissionCompleted (oldMission);
		} 
		else 
		{
			mission = MissionDataLoader.NewMission (oldMission);
		}

		if (mission == null)
			return;

		uiMissions[index].SetNewMission (mission);
		MissionDataLoader.ActiveMissions[index] = mission;
		DisableWatchVideoButtons ();
	}

	public void SetMissions()
	{
		if (MissionDataLoader.ActiveMissions == null || uiMissions == null)
			return;

		if (MissionDataLoader.ActiveMissions.Count > 0)
		{
			// Once the list has any entries, this reads indices 0 to 2 and assumes at least three
			// missions.
			for (int i = 0; i < 3; i++)
			{
				uiMissions[i].SetMissionDetails (i, MissionDataLoader.ActiveMissions[i], this);
			}
		}
	}

    public void NextPanel()
    {
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel ("LeaderBoard Panel", string.Empty);
    }

	void DisableWatchVideoButtons()
	{
        // Hides every row's button once the counter reaches the configured cap (e.g. cap 3 and
        // counter 3), or when the skip ad zone is missing or unavailable; otherwise shows them.
        if (GameDataLoader.GameData.missionAdCounter >= ConfigurationLoader.Configuration.skip_mission_rewarded || AdsConfig.skipMissionAdzone == null || !AdsConfig.skipMissionAdzone.IsAvailable)
		{
			for (int i = 0; i < uiMissions.Count; i++)
			{
				uiMissions[i].watchVideo.SetActive(false);
			}
		} 
		else 
		{
			for (int i = 0; i < uiMissions.Count; i++)
			{
				uiMissions[i].watchVideo.SetActive(true);
			}
		}
	}
}
