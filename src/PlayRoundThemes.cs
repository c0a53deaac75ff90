/*
 * Plays an initial theme on enable and swaps themes as round events arrive through Eve.
 * GAME_STARTED moves to the secondary theme, and GAME_COMPLETED or GAME_LOST go back to the
 * initial one. Registration happens once in Awake, while the initial theme restarts on every
 * enable; unset themes are logged rather than played.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayRoundThemes : MonoBehaviour, EventListener
{
	public AudioPrefab initialTheme;
	public AudioPrefab secondaryTheme;

    void Awake ()
    {
		Eve.Listen<E_RoundState> (RoundCompleted, this);
	}

    void OnEnable ()
    {
        if (initialTheme != null)
        {
            MonoSingleton<SoundManager>.Instance.PlayMusic(initialTheme, false);
        }
        else
        {
            Debug.Log("Prefab from animator is null!");
        }
    }

	void RoundCompleted (BaseEvent bEvent)
    {
		E_RoundState _state = bEvent as E_RoundState;
		
		switch (_state.State)
        {
            case RoundState.GAME_STARTED:
                if (secondaryTheme != null)
                {
                    MonoSingleton<SoundManager>.Instance.PlayMusic(secondaryTheme, true);
                }
                else
                {
                    Debug.Log("Prefab from animator is null!");
                }
                break;
            // Both end states fall through to the same branch.
            case RoundState.GAME_COMPLETED:
            case RoundState.GAME_LOST:
                if(initialTheme != null)
                {
                    MonoSingleton<SoundManager>.Instance.PlayMusic(initialTheme, true);
                }
                else
                {
                    Debug.Log("Prefab from animator is null!");
                }
                break;
        }
	}
}
