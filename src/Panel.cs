/*
 * Base class for menu screens that are placed on a canvas, opened with a string parameter and
 * closed by deactivating them. When logScreen is set, it logs a screen event each time the panel
 * is enabled.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
    public MainMenuPanelNavigation.PanelID ID;
    public ScreenNames.IS screen;
    public bool logScreen;

    private string parameter;
    private RectTransform rectTransform;

    #region Properties

    /// <summary>
    /// Holds the value passed to the latest Open call, and is null until the first one.
    /// </summary>
    public string Parameter
    {
        get
        {
            return parameter;
        }
    }

    public RectTransform UIRectTransform
    {
        get
        {
            return rectTransform;
        }
    }

    #endregion

    virtual protected void OnEnable()
    {
        if (logScreen)
        {
            EventBuilder.Build(screen);
        }
    }

    /// <summary>
    /// Reparents the panel under the canvas, makes it the last sibling so it draws on top, and
    /// stretches it to fill the canvas with full anchors and zero offsets. UIRectTransform stays
    /// null until this runs.
    /// </summary>
    public void Init(Transform canvas)
    {
        rectTransform = transform as RectTransform;
        rectTransform.SetParent(canvas);
        rectTransform.SetAsLastSibling();
        rectTransform.anchoredPosition = Vector3.zero;
        rectTransform.localScale = Vector3.one;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
    }

    /// <summary>
    /// The parameter is stored before activation, so OnEnable overrides, which run during
    /// SetActive, can already read it.
    /// </summary>
    public virtual void Open(string param)
    {
        parameter = param;
        
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
