/*
 * Shows a modal message with an optional title and up to two response buttons. Open stores the id,
 * texts and callbacks through PopUp.Open, which also activates the object, then shows each button
 * only when its callback was given and hides the title's parent when the title is empty. Yes and
 * Close each play a sound, run their stored callback and close the current popup through
 * PopUpManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ErrorPopUp : PopUp
{
	public Text textComponent;
    public Text titleComponent;
    public GameObject closeButton;
    public GameObject yesButton;

    public override void Open(string ID, string Title, string Message = "", Action closeAction = null, Action yesAction = null)
    {
        base.Open(ID, Title, Message, closeAction, yesAction);
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Popup, false);
        if (closeAction == null)
        {
            closeButton.SetActive(false);
        }
        else
        {
            closeButton.SetActive(true);
        }

        if (yesAction == null)
        {
            yesButton.SetActive(false);
        }
        else
        {
            yesButton.SetActive(true);
        }

        titleComponent.transform.parent.gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(title))
        {
            titleComponent.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            titleComponent.transform.parent.gameObject.SetActive(false);
        }
        

        textComponent.text = message;

        titleComponent.text = title;
    }

    public void Yes()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Positive, false);
        if (popupYesAction != null)
        {
            popupYesAction();
        }

        CloseError();
    }

    public void Close()
	{
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.Negative, false);
        // With a callback, the popup is closed first and the callback runs after, so the callback
        // sees this popup already closed.
        if(popupCloseAction != null)
        {
            CloseError();
            popupCloseAction();
        }
        else
        {
            CloseError();
        }
	}

    /// <summary>
    /// Static and argument-free: it closes whichever popup PopUpManager.ClosePopUp targets and
    /// holds no reference to this instance.
    /// </summary>
    public static void CloseError()
    {
      
		PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
		
    }
}
