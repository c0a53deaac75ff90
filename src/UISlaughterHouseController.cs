/*
 * Runs the slaughter house arena UI. StartGame sets the arena mode, resets the beast and health
 * bars and raises GAME_STARTED. On a loss it keeps the higher arena score, runs the arena mission
 * checks and shows game over. Every round state then zeroes the score and saves. Retry revives the
 * player in place and reopens weapon equip after a short delay; Home leaves for the main menu.
 */
using UnityEngine;
using System.Collections;

public class UISlaughterHouseController : UIController, EventListener
{
	protected override void Awake()
	{
		base.Awake ();

		// Also receives its own GAME_STARTED, which matches no case but still reaches the score
		// reset and save.
		Eve.Listen<E_RoundState> (RoundCompleted, this);
	}

	public override void StartGame()
	{
		// A scene manager of another type gives null here, and SetMode is skipped.
		SlaughterHouseManager slaughter = MonoSingleton<GameSceneManager>.Instance as SlaughterHouseManager;
		if( slaughter )
			slaughter.SetMode();

		// RESET UI
		Eve.TriggerEvent(new E_ResetBeastBar(true));
		Eve.TriggerEvent(new E_ResetHealthBar(true));
		MissionManager.CheckForRareWeaponsInArena ();
		Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
	}

	public override void Retry(bool isRepeat = false)
	{
		DoRetry();
	}

	public override void Home()
	{
		LoadingManager.LoadScene("Main Menu");
	}

	public void LoadGameplayPanel()
	{
		PrefabMonoSingleton<PanelManager>.Instance.ClosePanel ();
	}

	public void ClosePopUp()
	{
		PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp ();
	}

	void DoGiveUp()
	{
		Eve.TriggerEvent(new E_RessurectPlayer());
		UIGamePlay.Instance.ResetScore();
		MonoSingleton<GameSceneManager>.Instance.SwarmManager.ClearScene();

		LoadingManager.LoadScene ("SlaughterHouse");
	}
	
	void DoRetry()
	{
		Eve.TriggerEvent(new E_RessurectPlayer());

		// RESET UI
		Eve.TriggerEvent(new E_GameIsPaused(false, false));
		UIGamePlay.Instance.ResetScore();
		MonoSingleton<GameSceneManager>.Instance.SwarmManager.ClearScene();
		// The equip panel opens 0.1 seconds after the revive, unpause, score reset and swarm clear
		// above.
		StartCoroutine(WaitforNewGame());
	}

	IEnumerator WaitforNewGame()
	{
		yield return new WaitForSeconds(0.1f);
		PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Weapon equip Panel", string.Empty);
	}

	void RoundCompleted(BaseEvent bEvent)
	{
		E_RoundState roundState = bEvent as E_RoundState;
		switch (roundState.State)
		{
			case RoundState.GAME_LOST:
                PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel", string.Empty);
				// A run that beats the arena's high score sets it; the arena panel puts it on the
				// boards once the player is back in the menu.
				GameDataLoader.GameData.arenaScore = Mathf.Max(GameDataLoader.GameData.arenaScore, UIGamePlay.Instance.GetScore());
				// On each loss the arena run is finished, mission A5 is checked, and a new arena
				// run is started, in that order.
				MissionManager.ArenaFinished();
			    MissionDataLoader.CheckIfMissionIsCompleted("A5");
				MissionManager.ArenaStarted();
				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameDataLoader.SaveUserDataOnline();
				}
			break;

			case RoundState.GAME_COMPLETED:				
				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameDataLoader.SaveUserDataOnline();
				}
			break;

		}
        
        // Runs after the switch, so the GAME_LOST branch has already taken the run's score into
        // arenaScore before it is zeroed.
        UIGamePlay.Instance.ResetScore();

        GameDataLoader.GameDataSave();
    }
}
