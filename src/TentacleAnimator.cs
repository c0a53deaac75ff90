/*
 * Plays named states on this object's Animator, hides the player offscreen while damaging the
 * parent CaptainTentacle on grab, and restores the player onscreen on release.
 */
using UnityEngine;

public class TentacleAnimator : MonoBehaviour {

    Animator animator;
    CaptainTentacle tentacle;

    void Awake() {
        animator = GetComponent<Animator>();
        // Searches this object and its ancestors for the tentacle.
        tentacle = GetComponentInParent<CaptainTentacle>();
    }

    public void PlayAnimation(string animation) {
        animator.Play(animation);
    }

    void GrabPlayer() {
        GameSceneManager.Instance.Player.PlaceOffscreen();
        tentacle.Damage();
    }

    void ReleasePlayer() {
        GameSceneManager.Instance.Player.PlaceOnscreen();
    }
}
