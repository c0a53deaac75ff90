/*
 * Plays an opening music theme each time the object is enabled and switches to a boss theme when
 * the dialog system reports a completed dialog. The handler unsubscribes itself, so only the first
 * completion after each enable changes the music; OnDisable removes it too in case no dialog
 * finished.
 */
using UnityEngine;
using System;

[Serializable]
public class BossPlayAudioThemes : MonoBehaviour
{
    public AudioPrefab initialTheme;
    public AudioPrefab bossTheme;

    void OnEnable ()
    {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogCompleted;

        if(initialTheme != null)
        {
            MonoSingleton<SoundManager>.Instance.PlayMusic(initialTheme, false);
        }
        else
        {
            Debug.Log("Prefab from animator is null!");
        }
    }

    void UIDialogs_Event_DialogCompleted (string id)
    {
        if (bossTheme != null)
        {
            MonoSingleton<SoundManager>.Instance.PlayMusic(bossTheme, true);
        }
        else
        {
            Debug.Log("Prefab from animator is null!");
        }

        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogCompleted;
    }

    void OnDisable ()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogCompleted;
    }
}
