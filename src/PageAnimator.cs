/*
 * Moves a wide strip of content one fixed page width per swipe, using a short tween. The strip is
 * widened to fit the page count, and PagesCounter tracks the current page and sets the bounds for
 * each move. The strip's starting rect is captured on Awake and restored on disable, so each
 * widening starts again from the original size.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PageAnimator : MonoBehaviour, IBeginDragHandler, IDragHandler
{

    /// <summary>
    /// This is the width of one page in the strip's units, and both widening and every page move
    /// use it.
    /// </summary>
    private const int size = 1350;
    public PagesCounter pageCounting;
    public RectTransform pageHandler;

    private bool moving;
    private bool turnedThisDrag;
    private Rect initialRect;

    #region Unity LifeCycle

    void Awake()
    {
        initialRect = new Rect(pageHandler.position.x, pageHandler.position.y, pageHandler.sizeDelta.x, pageHandler.sizeDelta.y);
    }

    void OnDisable()
    {
        ResetRect();
    }

    #endregion
    #region Public API

    public void IncreaseWidth(int numberOfPages)
    {
        // Adds one page width per page to the right edge, e.g. 3 pages add 4050. Because it adds
        // to the current edge, it relies on ResetRect having run since the last call.
        int newSize = size * numberOfPages;
        pageCounting.Init(numberOfPages);

        pageHandler.offsetMax = new Vector2(pageHandler.offsetMax.x + newSize, pageHandler.offsetMax.y);
    }

    /// <summary>
    /// Zeroes both offsets, then restores the position and size captured in Awake.
    /// </summary>
    public void ResetRect()
    {
        pageHandler.offsetMin = Vector3.zero;
        pageHandler.offsetMax = Vector3.zero;
        pageHandler.position = new Vector3(initialRect.x, initialRect.y);
        pageHandler.sizeDelta = new Vector2(initialRect.width, initialRect.height);
    }

    #endregion

    #region PRIVATE API

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Clearing the flag lets each new drag turn one page again.
        turnedThisDrag = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // A drag during a running tween, or after this drag already turned a page, is ignored,
        // so one swipe moves exactly one page.
        if (moving || turnedThisDrag)
            return;

        float pressPosX = eventData.pressPosition.x;

        Vector2 screenPosition = pageHandler.anchoredPosition;

        // If the pointer is now left of where it was pressed, the swipe went left and advances a
        // page; any other drag goes back a page.
        if (pressPosX > eventData.position.x)
        {
            // LastPage is TotalPages - 1, so with 3 pages, pages 1 and 2 can advance and page 3
            // stops.
            if (pageCounting.CurrentPage <= pageCounting.LastPage)
            {
                Animate(new Vector3(screenPosition.x - size, screenPosition.y));
                pageCounting.IncreasePage();
                AnalyticsHelper.WeaponEquip(AdActions.IS.PAGE_TURN, AdLabels.IS.DEFAULT);
                // Blocks further drags until the tween's completion callback clears it.
                moving = true;
                turnedThisDrag = true;
            }
        }
        else
        {
            if (pageCounting.CurrentPage > pageCounting.FirstPage)
            {
                Animate(new Vector3(screenPosition.x + size, screenPosition.y));
                pageCounting.DecreasePage();
                AnalyticsHelper.WeaponEquip(AdActions.IS.PAGE_TURN, AdLabels.IS.DEFAULT);
                moving = true;
                turnedThisDrag = true;
            }
        }
    }

    void Animate(Vector3 position)
    {
        LeanTween.move(pageHandler, position, .2f).setEase(LeanTweenType.linear).setOnComplete(OnAnimationEnd);
    }

    void OnAnimationEnd()
    {
        moving = false;
    }
    #endregion
}
