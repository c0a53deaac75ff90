/*
 * Base for popups. Init parents the popup's RectTransform under a canvas and stretches it over the
 * canvas. Open stores the id, texts and callbacks, then activates the object. Disabling raises
 * Event_PopUpClosedWithId with the stored id. Subclasses read title, message and the two callbacks
 * that Open stored.
 */
using System;
using UnityEngine;

public class PopUp : MonoBehaviour
{
    public delegate void PopUpDelegate(string id);
    public static event PopUpDelegate Event_PopUpClosedWithId;

    public string popup;
    public string title = string.Empty;
    public string message = string.Empty;
    public Action popupCloseAction;
    public Action popupYesAction;

    /// <summary>
    /// Null until Init has run, because the field is assigned only there.
    /// </summary>
    public RectTransform UIRectTransform { get { return rectTransform; } }

    private RectTransform rectTransform;

    private void OnDisable()
    {
        if (Event_PopUpClosedWithId != null)
            Event_PopUpClosedWithId(popup);

    }

    public void Init(Transform canvas)
    {
        rectTransform = transform as RectTransform;
        rectTransform.SetParent(canvas);
        // As last sibling it renders over the canvas's earlier children; the anchor and offset
        // lines below make it fill the whole canvas.
        rectTransform.SetAsLastSibling();
        rectTransform.anchoredPosition = Vector3.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
    }

    public virtual void Open(string id, string Title, string Message = "", Action closeAction = null, Action yesAction = null)
    {
        popup = id;
        title = Title;
        message = Message;
        popupCloseAction = closeAction;
        popupYesAction = yesAction;
        gameObject.SetActive(true);
    }
}
