/*
 * Switches music on transform events: the beast theme when the state becomes ENABLE_BEAST, and
 * back to the previous music through ResumePreviousMusic when it becomes ENABLE_OBROTRA. The
 * listener is registered once in Awake, and other states are ignored.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayBeastMusic : MonoBehaviour, EventListener
{
	public AudioPrefab beastTheme;

    void Awake ()
    {
		Eve.Listen<E_TransformToBeastMode> (TransformToBeast, this);
	}

	void TransformToBeast (BaseEvent bEvent)
    {
		E_TransformToBeastMode _state = bEvent as E_TransformToBeastMode;
		
		switch (_state.State)
        {
            case OBROTRAState.ENABLE_BEAST:
                if (beastTheme != null)
                {
                    MonoSingleton<SoundManager>.Instance.PlayMusic(beastTheme, false);
                }
                else
                {
                    Debug.Log("Prefab from animator is null!");
                }
                break;
            case OBROTRAState.ENABLE_OBROTRA:
                MonoSingleton<SoundManager>.Instance.ResumePreviousMusic();
                break;
        }
	}
}
