/*
 * Popup that plays its in animation on start and, when closed, plays the out animation before
 * asking PopUpManager to close it.
 */
using System;
using UnityEngine;

public class NoInternetPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;
    
    void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void Close()
    {
        popUpAnimation.AnimationOut(new Action(ClosePopUp));
    }

    private void ClosePopUp()
    {
        PopUpManager.Instance.ClosePopUp();
    }

}
