/*
 * Runs the UI side of a story level. It reads the current LevelData to set the round banner and
 * controls, then starts the round or hands the scene to SkipIntroManager. It also reacts to
 * round-state events. A win opens the completed panel, records the score, sends analytics and
 * attribution events, may show the rate-us popup and saves. A loss offers a retry popup once per
 * scene load when a continue ad is available, and otherwise shows game over. Retry reloads the
 * scene and Home goes to the main menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class UILevelController : UIController, EventListener
{
	public UIRoundStart roundStart;
	/// <summary>
	/// Set once the retry popup is offered, so later losses in the same scene load go straight to
	/// the game-over panel. A reload creates a new controller with it false.
	/// </summary>
	bool isRetryShowed = false;
	protected override void Awake()
	{
		base.Awake();
		Eve.Listen<E_RoundState>(RoundCompleted, this);
		Eve.Listen<E_RessurectPlayer>(RessurectPlayer, this);
	}

	protected override void Start()
	{
		base.Start();
		// With no LevelInfo, the control hiding and round banner details are skipped.
		if (GameSceneManager.LevelInfo != null)
		{
			LevelData level = GameSceneManager.LevelInfo;
			if (level.hideControlsAtStart)
			{
				Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
			}
			roundStart.SetLevelDetails(level.LevelName, level.roundName);
		}

        // Static counter reset per level; a win checks mission B41 when it reads exactly 3.
        SewerMutantTentacleGrab.ChargeAttacks = 0;
	}

	/// <summary>
	/// Call from Game Over Screen "Retry" button.
	/// </summary>
	public override void Retry(bool isRestart = false)
	{
		LoadingManager.LoadScene(LoadingManager.ActiveScene);
	}

	/// <summary>
	/// Call from "Home" button.
	/// </summary>
	public override void Home()
	{
		LoadingManager.LoadScene("Main Menu");
	}

	/// <summary>
	/// Call from StartAnimation
	/// </summary>
	public override void StartGame()
	{
		// Levels without an intro start at once. Otherwise the active scene name goes to
		// SkipIntroManager and this method raises no round state itself.
		if (!GameSceneManager.LevelInfo.hasIntro)
		{
			roundStart.PlayRoundStart();
			Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
		}
        else
        {
            SkipIntroManager skipIntro = new SkipIntroManager();
            skipIntro.HandleSkipIntro(LoadingManager.ActiveScene);
        }
		
	}

	void ShowRateUsPopUp()
	{
		// Needs the popup never shown and a nonempty rate_us_round list. Each entry is matched by
		// substring against the scene name, so an entry of 1 also matches any name containing 10.
		if (GameDataLoader.GameData.hasShowRateUs ==false && ConfigurationLoader.Configuration.rate_us_round != null && ConfigurationLoader.Configuration.rate_us_round.Count >0)
		{
			foreach(var roundName in ConfigurationLoader.Configuration.rate_us_round)
			{
				if(GameSceneManager.LevelInfo.sceneName.Contains(roundName.ToString()))
				{
					PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp ("Rate us Popup", string.Empty, string.Empty, null, null);
					GameDataLoader.UpdateGameDataHasShowedRate ();
				}
			}			
		}
	}

    void RoundCompleted(BaseEvent bEvent)
	{
		E_RoundState roundState = bEvent as E_RoundState;
		switch (roundState.State)
		{
            case RoundState.INTRO_STARTED:
                GameplayPanel.HideUI(false);
                break;

			case RoundState.GAME_STARTED:
                // Stores the following build index for later loading, e.g. active index 4 sets 5.
                int sceneIndex = LoadingManager.ActiveSceneIndex + 1;
                LoadingManager.NextSceneToLoadIndex = (sceneIndex); 
				roundStart.PlayRoundStart();
				(GameSceneManager.Instance.Player as Player).PlaceOnscreen();
				UIController.Instance.GameplayPanel.gameObject.SetActive (true);
				Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
				// The equipped weapons are copied into a new list before being sent to
				// E_InitWeapons.
				List <string> equipWeapons = GameDataLoader.GameData.equipedWeapons.ToList();
				Eve.TriggerEvent(new E_InitWeapons (equipWeapons));
				break;

			case RoundState.GAME_LOST:
				AnalyticsHelper.LogGameplayMetrics();
				// The retry popup is offered only if not yet shown here and the continue ad zone
				// exists and is available.
				if(!isRetryShowed && AdsConfig.continueAdzone !=null  && AdsConfig.continueAdzone.IsAvailable)
                {
                    PrefabMonoSingleton<PopUpManager>.Instance.LoadPopUp("Retry Popup", string.Empty, string.Empty, null, null);
					isRetryShowed = true;
                }
                else
                {
                    PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel", string.Empty);
				}
				AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.GAME_OVER_STORY_GP);
				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameDataLoader.SaveUserDataOnline();
				}

			break;

			case RoundState.GAME_COMPLETED:						
                PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Level Completed Panel", string.Empty);
				int score = UIGamePlay.Instance.GetScore ();
				// The round-complete push tag is sent only while the level is not yet marked
				// completed, checked before LevelDataLoader.RoundCompleted receives the score.
				if(!GameSceneManager.LevelInfo.completed){
                    OneSignalHandler.handledTags tag = OneSignalHandler.handledTags.ROUND_COMPLETE;
                    int roundnumber = AnalyticsHelper.GetRoundNumber(GameSceneManager.LevelInfo.sceneName);
                    OneSignalHandler.RegisterTag(tag, roundnumber.ToString());
				}
				LevelDataLoader.RoundCompleted(GameSceneManager.LevelInfo.sceneName, score);
				AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.COMPLETE_STORY_GP);
				EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, 
				                   AdActions.IS.STORY_ROUND_COMPLETE, 
				                   AdLabels.IS.ROUND, 
				                   AdValues.IS.DEFAULT, 
				                   null);
				EventBuilder.Build(AdCategories.IS.COMPLETE_STORY_GP, 
				                   AdActions.IS.STORY_ROUND_COMPLETE_EARN, 
				                   AdLabels.IS.SOFT_SOURCE, 
				                   AdValues.IS.CURRENCY, 
				                   new Dictionary<string, object>{ { "currency", ConfigurationLoader.Configuration.round_complete_illumi_reward.ToString() } }
				                   );
				AnalyticsHelper.LogGameplayMetrics();
				ShowRateUsPopUp();

                if (SewerMutantTentacleGrab.ChargeAttacks == 3)
                {
                    MissionDataLoader.CheckIfMissionIsCompleted("B41");
                }

				// Boss scenes named here send the round 10, 20 or 30 attribution events; other
				// boss scene names send nothing.
				if (GameSceneManager.LevelInfo.isBossRound)
				{
					switch(GameSceneManager.LevelInfo.sceneName)
					{
						case "Lab_Round_10":
							AppsFlyerLayer.CustomEvent("gamecomplete_round10", null);
						break;
						case "Sewers_Round_10":
							AppsFlyerLayer.CustomEvent("gamecomplete_round20", null);
						break;
						case "GamesCon_Round_10":
							AppsFlyerLayer.CustomEvent("gamecomplete_round30", null);
							
						break;
					}									
				}

				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameDataLoader.SaveUserDataOnline();
				}

				// Controls are turned off last, after the completed panel and all reporting.
				Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
			break;
		}

		// Saves after every round state, including INTRO_STARTED and GAME_STARTED.
		GameDataLoader.GameDataSave();
	}

	void RessurectPlayer(BaseEvent bEvent)
	{
		// On revive, the equipped weapons are resent just as on GAME_STARTED.
		List<string> equipWeapons = GameDataLoader.GameData.equipedWeapons.ToList();
		Eve.TriggerEvent(new E_InitWeapons (equipWeapons));
	}
	
}
