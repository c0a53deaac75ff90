using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music and the effects on two sources that live across scenes, with the volumes of the
/// save and mute toggles.
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    private const float fadeTime = 1f;

    public AudioSource efxSource;
    public AudioSource musicSource;

    /// <summary>
    /// The interface sounds, each named as its UIAudio value.
    /// </summary>
    public List<AudioPrefab> uiAudio;

    private AudioPrefab currentMusic;
    private AudioPrefab previousMusic;
    private float musicVolume;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        efxSource.volume = GameDataLoader.GetSFXSourceVolume();
        musicSource.volume = musicVolume = GameDataLoader.GetMusicSourceVolume();
    }

    public void PlayFXSound(UIAudio sound, bool loop = false)
    {
        AudioPrefab audioPrefab = uiAudio.Find(item => item.Name == sound.ToString());
        if (audioPrefab != null)
        {
            PlayFXSound(audioPrefab, loop);
        }
    }

    public void PlayFXSound(AudioPrefab sound, bool loop = false)
    {
        efxSource.clip = sound.clip;
        efxSource.loop = loop;
        efxSource.Play();
    }

    public void StopFXSound()
    {
        efxSource.Stop();
    }

    /// <summary>
    /// The music it replaces is kept for ResumePreviousMusic.
    /// </summary>
    public void PlayMusic(AudioPrefab music, bool loop)
    {
        if (music != currentMusic)
        {
            previousMusic = currentMusic;
            currentMusic = music;
        }

        musicSource.clip = music.clip;
        musicSource.loop = loop;
        musicSource.Play();
    }

    public void ResumePreviousMusic()
    {
        if (previousMusic != null)
        {
            PlayMusic(previousMusic, true);
        }
    }

    /// <summary>
    /// Returns true when the music is now muted.
    /// </summary>
    public bool ToggleMuteMusic()
    {
        musicSource.mute = !musicSource.mute;
        return musicSource.mute;
    }

    /// <summary>
    /// Returns true when the effects are now muted.
    /// </summary>
    public bool ToggleMuteSFX()
    {
        efxSource.mute = !efxSource.mute;
        return efxSource.mute;
    }

    public void FadeOutMusic()
    {
        musicVolume = musicSource.volume;
        StopAllCoroutines();
        StartCoroutine(FadeMusic(0f));
    }

    public void FadeInMusic()
    {
        StopAllCoroutines();
        StartCoroutine(FadeMusic(musicVolume));
    }

    private IEnumerator FadeMusic(float target)
    {
        float start = musicSource.volume;
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            musicSource.volume = Mathf.Lerp(start, target, t / fadeTime);
            yield return null;
        }

        musicSource.volume = target;
    }
}
