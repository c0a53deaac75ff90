/*
 * Starts the assigned music each time the object is enabled, logging instead when none is
 * assigned.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayAudioTheme : MonoBehaviour
{
    public AudioPrefab audioPrefab;

	void OnEnable ()
    {
        if (audioPrefab != null)
        {
            MonoSingleton<SoundManager>.Instance.PlayMusic(audioPrefab, false);
        }
        else
        {
            Debug.Log("Prefab from animator is null!");
        }
    }
}
