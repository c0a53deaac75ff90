/*
 * Runs the battle lab's UI flow. StartGame sets the lab mode, resets the beast bar, health bar and
 * weapons, and raises GAME_STARTED. Round-state events then show the game-over or lab panel, run
 * mission checks, zero the score and save. Retry keeps the scene loaded: it revives the player,
 * unpauses, clears the swarm and reopens weapon equip after a short delay. Home reloads the whole
 * lab scene, which runs Awake and Start again.
 */
using UnityEngine;
using System.Collections;

public class UIBattleLabController : UIController, EventListener
{
	protected override void Awake()
	{
		base.Awake ();

		// Also receives the GAME_STARTED that StartGame raises. That state matches no case below,
		// but it still reaches the score reset and the save at the end of RoundCompleted.
		Eve.Listen<E_RoundState> (RoundCompleted, this);
	}

	/// <summary>
	/// Call from Game Over Screen "Retry" button.
	/// </summary>
	public override void Retry(bool isRepeat = false)
	{
		DoRetry();
	}

	/// <summary>
	/// Call from "Home" button.
	/// </summary>
	public override void Home()
	{
		DoGiveUp();
	}

	/// <summary>
	/// The scene opens on its pick, also when it reloads itself, so no loadout comes first.
	/// </summary>
	protected override void Start()
	{
		// Replaces base.Start entirely, so UIController's previous-scene check and its
		// weapon-equip branch never run for this scene.
		StartGame();
	}

	public override void StartGame()
	{
		// The cast gives null when the scene manager is another subclass; SetMode is then skipped
		// and the UI resets below still run.
		BattleLabManager battleLab = MonoSingleton<GameSceneManager>.Instance as BattleLabManager;
		if( battleLab )
			battleLab.SetMode();

		// RESET UI
		Eve.TriggerEvent(new E_ResetBeastBar(true));
		Eve.TriggerEvent(new E_ResetHealthBar(true));
		Eve.TriggerEvent(new E_UnEquipWeapons());
		MissionManager.CheckForRareWeaponsInArena ();
		Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
		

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
		LoadingManager.LoadScene ("Battlelab");
	}

	void DoRetry()
	{
		// The player is revived before the pause is lifted and the score and enemies are cleared;
		// the scene itself is not reloaded.
		Eve.TriggerEvent(new E_RessurectPlayer());

		// RESET UI
		Eve.TriggerEvent(new E_GameIsPaused(false, false));
		UIGamePlay.Instance.ResetScore();
		MonoSingleton<GameSceneManager>.Instance.SwarmManager.ClearScene();
		StartCoroutine(WaitforNewGame());
	}

	void RoundCompleted(BaseEvent bEvent)
	{
		// The cast relies on this handler being registered only for E_RoundState in Awake.
		E_RoundState roundState = bEvent as E_RoundState;
		switch (roundState.State)
		{
			case RoundState.GAME_LOST:
            PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel", string.Empty);
				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameDataLoader.SaveUserDataOnline();
				}
				MissionDataLoader.CheckIfMissionIsCompleted("A10");
			break;

			case RoundState.GAME_COMPLETED:							
				// On a win, the player is switched into the beast state before the mission checks
				// and before the lab panel opens.
				Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_OBROTRA));	
				MissionDataLoader.CheckIfMissionIsCompleted("A10");
				MissionManager.MissionEnemyCheck();
				if(Facebook.Unity.FB.IsLoggedIn)
				{
					GameDataLoader.SaveUserDataOnline();
				}
                PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Battle Lab Panel", string.Empty);

            break;

		}

        // Runs for every round state that arrives, after the panels above have been loaded.
        UIGamePlay.Instance.ResetScore();

        GameDataLoader.GameDataSave();
    }

	IEnumerator WaitforNewGame()
	{
		// Defers the panel load by 0.1 seconds of scaled time, so it opens after the reset steps
		// in DoRetry have been issued.
		yield return new WaitForSeconds(0.1f);

        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Weapon equip Panel", string.Empty);
	}

}
