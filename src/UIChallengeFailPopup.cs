/*
 * Logs an analytics event each time it is enabled and animates in on Start. Close animates it out,
 * then plays a sound, runs the stored yes callback and loads the main menu. Retry animates out and
 * reloads the active scene instead, without the sound or the callback.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIChallengeFailPopup : PopUp
{
    public PopUpAnimation popUpAnimation;

    void Start()
    {
        popUpAnimation.AnimationIn();
    }

    void OnEnable()
    {
        AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.DAILY_FAILED_GP);
    }

    public void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
    }

    public void Retry()
    {
        popUpAnimation.AnimationOut(RetryClose);
    }

    void ClosePopUp()
    {

        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Positive, false);
        if (popupYesAction != null)
        {
            popupYesAction();
        }

        LoadingManager.LoadScene("Main Menu");
    }

    void RetryClose()
    {
        LoadingManager.LoadScene(LoadingManager.ActiveScene);
    }
}
