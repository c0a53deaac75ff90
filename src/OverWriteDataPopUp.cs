/*
 * Popup offering to replace local data: DownloadData asks OverWriteHandler to fetch the save
 * stored under the current Facebook ID, then closes with the out animation.
 */
using LorbeNia;
using System;
using UnityEngine;

public class OverWriteDataPopUp : PopUp
{
    public PopUpAnimation popUpAnimation;
    
    void Start()
    {
        popUpAnimation.AnimationIn();
    }

    public void DownloadData()
    {
        OverWriteHandler.Instance.DownloadData(NormenoFacebook.FacebookManager.FacebookID);
        Close();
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
