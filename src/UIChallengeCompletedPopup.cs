/*
 * Logs an analytics event each time it is enabled and animates in on Start. Close animates it out,
 * then plays a sound, runs the stored yes callback and loads the main menu scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIChallengeCompletedPopup : PopUp
{
    public PopUpAnimation popUpAnimation;

    void Start()
    {
        popUpAnimation.AnimationIn();
    }

    void OnEnable()
    {
        AnalyticsHelper.LogIllumiesCollected(AdCategories.IS.DAILY_COMPLETE_GP);
    }

    public void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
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
}
