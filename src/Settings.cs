/*
 * Settings screen for sound and controls. On enable it pushes the saved SFX and music volumes into
 * the sound sources and the sliders, and each slider move then applies to its source at once. On
 * close it saves both volumes with the flip-controls side, then closes to the main menu or reopens
 * the pause panel depending on the scene, and turns controls back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Slider musicSlider;
    public Slider sfxSlider;

    public FlipControls flipControls;

    float sfxVolume;
    float musicVolume;

    private void OnEnable()
    {
        MonoSingleton<SoundManager>.Instance.efxSource.volume = sfxVolume = GameDataLoader.GetSFXSourceVolume();
        MonoSingleton<SoundManager>.Instance.musicSource.volume = musicVolume = GameDataLoader.GetMusicSourceVolume();

        // The slider position is the volume times 11, and the handlers map it back by dividing by
        // maxValue. With a maxValue of 11, volume 0.5 shows as 5.5 and returns 5.5 / 11 = 0.5.
        musicSlider.value = musicVolume * 11;
        sfxSlider.value = sfxVolume * 11;
    }

    public void MusicSlider(float value)
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);

        if (value < 0)
        {
            musicSlider.value = 0;
        }

        // Reads the slider rather than value, so a negative value that was clamped to 0 above
        // gives volume 0.
        float sliderValue = musicSlider.value / musicSlider.maxValue;
        MonoSingleton<SoundManager>.Instance.musicSource.volume = musicVolume = sliderValue;
    }

    public void SFXSlider(float value)
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General);

        if (value < 0)
        {
            sfxSlider.value = 0;
        }

        float sliderValue = sfxSlider.value / sfxSlider.maxValue;
        MonoSingleton<SoundManager>.Instance.efxSource.volume = sfxVolume = sliderValue;
    }

    public void CloseSettings()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Negative);

        // The fields hold what the sliders last set, or the values loaded on enable if the sliders
        // were not touched.
        GameDataLoader.SaveSettings(sfxVolume,musicVolume,flipControls.ControlsSide);

        // Returns to the pause panel in a fight, to the menu in the main menu, rather than going
        // back through the trail.
        if (LoadingManager.ActiveScene == "Main Menu")
        {
            PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
        }
        else
        {
            PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Pause Panel");
        }

        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));

    }



}
