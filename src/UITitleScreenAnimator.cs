/*
 * Starts the title intro with an Animator trigger; IntroAnimationFinished raises a static
 * completion event for subscribers and then shows the title-screen ad zone if one is set.
 */
using UnityEngine;

public class UITitleScreenAnimator : MonoBehaviour
{
    public static event AnimationDelegate Event_AnimationCompleted;

    public delegate void AnimationDelegate();

    const float delay = 1f;

    const string play = "Play";

    private Animator animator;

    private void Awake()
    {
        // Needs an Animator on the same GameObject, and StartAnimation only works after Awake has
        // run.
        animator = GetComponent<Animator>();
    }

    public void StartAnimation()
    {
        animator.SetTrigger(play);
    }

    public void IntroAnimationFinished()
    {
        if (Event_AnimationCompleted != null)
        {
            Event_AnimationCompleted();
        }
        if (AdsConfig.titleScreenAdzone != null)
        {
            AdsConfig.titleScreenAdzone.showAd(null);
        }
    }
}
