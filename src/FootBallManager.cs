using UnityEngine;

/// <summary>
/// Forwards round and pause events to every active cannon below it; an inactive one has not woken.
/// </summary>
public class FootBallManager : MonoBehaviour, EventListener {

	private FootBallCannon[] cannons;

	private void Awake() {
		cannons = GetComponentsInChildren<FootBallCannon>();
		Eve.Listen<E_RoundState>(RoundCompleted, this);
		Eve.Listen<E_GameIsPaused>(GameIsPaused, this);
	}
	
	private void GameIsPaused (BaseEvent bEvent)
	{
		var paused = bEvent as E_GameIsPaused;
		
		foreach (FootBallCannon cannon in cannons) {
			cannon.Pause(paused.PauseGame);
		}
	}
	
	private void RoundCompleted(BaseEvent bEvent) {
		var roundState = bEvent as E_RoundState;
		switch (roundState.State) {
		// Cannons only shoot from round start, and stop on either win or loss.
		case RoundState.GAME_STARTED: {
				foreach (FootBallCannon cannon in cannons) {
					cannon.Init();
				}
				break;
			}
		case RoundState.GAME_COMPLETED:
		case RoundState.GAME_LOST: {
				foreach (FootBallCannon cannon in cannons) {
					cannon.Finish();
				}
				break;
			}
		}
	}
}
