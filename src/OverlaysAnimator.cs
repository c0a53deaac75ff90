/*
 * Moves an overlay rectangle onto a scene object found by name, after a delay, and plays the
 * animator state that matches the chosen overlay type. PlayAnimation starts a coroutine that
 * waits, enables every overlay image, moves the rectangle, plays the state and stores a callback.
 * DoAction later runs that callback, and Close hides the rectangle, disables the images and drops
 * the callback. Awake hides the rectangle at startup.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class OverlaysAnimator : MonoBehaviour
{
    public enum OverlayType
    {
        CYCLE = 0,
        BIG_POSTER = 1,
        SMALL_POSTER = 2,
        SMALL_BUTTON = 3,
        SMALL_CYCLE = 4
    }

    private const string cycle = "Cycle";
    private const string bigPoster = "Big Poster";
    private const string smallPoster = "Small Poster";
    private const string smallButton = "Small Button";
    private const string smallCycle = "Small Cycle";

    public RectTransform rectTransform = null;
    public Animator animator = null;
    public Image[] overlays = null;

    /// <summary>
    /// Callback for DoAction, replaced at the end of each coroutine run and cleared by Close.
    /// </summary>
    private System.Action animationAction = null;

    void Awake()
    {
        rectTransform.gameObject.SetActive(false);
    }

    public void Close()
    {
        rectTransform.gameObject.SetActive(false);
        animationAction = null;
        foreach (var overlayImage in overlays) overlayImage.enabled = false;
    }

    public void DoAction()
    {
        if (animationAction != null)
            animationAction();
    }

    public void PlayAnimation(OverlayType overlayType, string objectToFind, float delay = 0.0f, System.Action animationAction = null)
    {
        // Only a nonzero delay hides the current overlay first; a zero delay leaves it showing
        // until the coroutine replaces it.
        if (delay != 0.0f) Close();
        StartCoroutine(HasDelay(overlayType, objectToFind, delay, animationAction));
    }

    IEnumerator HasDelay(OverlayType overlayType, string objectToFind, float delay, System.Action animationAction)
    {
        // Zero stands for a default wait, so a request with delay 0 still waits 0.5 seconds.
        if (delay == 0.0f) delay = 0.5f;
        yield return new WaitForSeconds(delay);
        foreach (var overlay in overlays) overlay.enabled = true;

        GameObject newObject = GameObject.Find(objectToFind);

        // When no object is found, the rectangle keeps its previous position and visibility, but
        // the animation still plays below.
        if (newObject != null)
        {
            rectTransform.position = newObject.transform.position;

            if (!rectTransform.gameObject.activeSelf) rectTransform.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("Object wasnt found");
        }
        string animation = string.Empty;
        switch (overlayType)
        {
            case OverlayType.CYCLE:
                animation = cycle;
                break;
            case OverlayType.BIG_POSTER:
                animation = bigPoster;
                break;
            case OverlayType.SMALL_POSTER:
                animation = smallPoster;
                break;
            case OverlayType.SMALL_BUTTON:
                animation = smallButton;
                break;
            case OverlayType.SMALL_CYCLE:
                animation = smallCycle;
                break;
        }

        animator.Play(animation);
        // The callback is stored only after the wait, so a DoAction call during the delay runs the
        // previous callback, or nothing if Close ran.
        this.animationAction = animationAction;
    }
}
