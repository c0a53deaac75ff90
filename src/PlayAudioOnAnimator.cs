/*
 * Plays sound effects from a configured list, chosen by name, by index or all at once, and
 * forwards music fade-out and fade-in requests to the SoundManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class PlayAudioOnAnimator : MonoBehaviour
{
    public List<AudioPrefab> audioPrefabs;

    public void PlayAudioFromAnimator(string audioName)
    {
        // Find returns the first entry whose Name matches, or null when none does, which is
        // logged.
        AudioPrefab findAudio = audioPrefabs.Find(item => item.Name == audioName);
        if (findAudio != null)
        {
            MonoSingleton<SoundManager>.Instance.PlayFXSound(findAudio, false);
        }
        else
        {
            Debug.Log("Prefab from animator with name: " + audioName + " is null!");
        }
    }

    public void PlayAudioFromAnimatorByIndex(int index)
    {
        // Logs only when the list is null or empty or the index is past its end; a null entry at a
        // valid index is skipped without a log. This method passes true to PlayFXSound where the
        // others pass false.
        if (audioPrefabs != null && audioPrefabs.Count > 0 && index < audioPrefabs.Count)
        {
            if (audioPrefabs[index] != null)
            {
                MonoSingleton<SoundManager>.Instance.PlayFXSound(audioPrefabs[index], true);
            }
        }
        else
        {
            Debug.Log("Prefab from animator is null!");
        }
    }

    public void PlayAllSameTime()
    {
        // Each non-null entry is started in list order within the same call, so they all play
        // together.
        foreach (AudioPrefab fxAudio in audioPrefabs)
        {
            if (fxAudio != null)
            {
                MonoSingleton<SoundManager>.Instance.PlayFXSound(fxAudio, false);
            }
        }
    }

    public void MusicFadeOutFromAnimator()
    {
        MonoSingleton<SoundManager>.Instance.FadeOutMusic();
    }

    public void MusicFadeInFromAnimator()
    {
        MonoSingleton<SoundManager>.Instance.FadeInMusic();
    }
}
