/*
 * Popup that animates in on start; its update button logs an analytics event and opens the game's
 * store page through a market URL.
 */
using UnityEngine;

public class ForceUpdatePopUp : PopUp
{
    public PopUpAnimation popUpAnimation;

    private void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void UpdateButton()
    {
        EventBuilder.Build(
             AdCategories.IS.FORCE_UPDATE,
             AdActions.IS.DOWNLOAD);
        Application.OpenURL("market://details?id=com.normenouk.ksibeastunleashed");
    }
}
