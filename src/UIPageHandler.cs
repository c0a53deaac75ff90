/*
 * Caches this object's transform as a RectTransform in Awake and exposes it; the as-cast yields
 * null if the object has a plain Transform.
 */
using UnityEngine;

public class UIPageHandler : MonoBehaviour
{
    #region PRIVATE_VARIABLES

    private RectTransform rectTransform;

    #endregion

    #region PUBLIC_VARIABLES

    public RectTransform UIRectTransform
    {
        get { return rectTransform; }
    }

    #endregion

    void Awake()
    {
        rectTransform = transform as RectTransform;
    }
}
