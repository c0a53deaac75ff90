/*
 * Base for pop-ups. Init parents the rect to a canvas as its last sibling and resets its placement
 * and scale. Open stores the title, message and both callbacks, then activates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIPopUpPanelBase : MonoBehaviour
{
    public string title = string.Empty;
    public string message = string.Empty;

    public Action popupCloseAction;
    public Action popupYesAction;

    RectTransform rectTransform;
    /// <summary>
    /// Stays null until Init has run.
    /// </summary>
    public RectTransform UIRectTransform
    {
        get
        {
            return this.rectTransform;
        }
    }

    public void Init(Transform canvas)
    {
        rectTransform = this.transform as RectTransform;
        rectTransform.SetParent (canvas);
        // As the last sibling, the pop-up draws above the canvas's other children.
        rectTransform.SetAsLastSibling ();

        rectTransform.anchoredPosition = Vector3.zero;
        rectTransform.localScale = Vector3.one;
        // A zero sizeDelta makes the rect exactly match its anchors, so with stretch anchors it
        // fills the parent.
        rectTransform.sizeDelta = Vector3.zero;
    }

    public virtual void Open(string Title, string Message = "", Action closeAction = null, Action yesAction = null)
    {
        title = Title;
        message = Message;
        this.popupCloseAction = closeAction;
        this.popupYesAction = yesAction;
        gameObject.SetActive(true);
    }
}
