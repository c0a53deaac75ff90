/*
 * Hide tweens the bar's local y down by its own height over speed seconds and Show tweens it back;
 * the hidden flag makes a repeated Hide or Show do nothing.
 */
using UnityEngine;

/// <summary>
/// Slides the tab bar below the screen and back.
/// </summary>
public class TabBarAnimation : MonoSingleton<TabBarAnimation>
{
    public float speed = 0.3f;

    private float shownY;
    private bool hidden;

    public void Hide()
    {
        if (hidden)
        {
            return;
        }

        hidden = true;
        // Show returns the bar to this height, read at the last Hide.
        shownY = transform.localPosition.y;
        LeanTween.moveLocalY(gameObject, shownY - ((RectTransform)transform).sizeDelta.y, speed);
    }

    public void Show()
    {
        if (!hidden)
        {
            return;
        }

        hidden = false;
        LeanTween.moveLocalY(gameObject, shownY, speed);
    }
}
