/*
 * Restarts the child Animator's "Play" trigger each time the popup is enabled; Awake caches that
 * Animator before any enable.
 */
using UnityEngine;

public class LotteryReadyPopUp : PopUp 
{
    const string play = "Play";

    Animator animator;

    protected void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        animator.SetTrigger(play);
    }
}
