using UnityEngine;

/// <summary>
/// Asmund's animator: its pose by number (0 fighting, 1 leaving) and the glow of its attack.
/// </summary>
public class AsmundAnimator : AnimatorBase
{
    private const string _state = "State";

    public GameObject attackFX;

    public void UpdateAnimator(int state)
    {
        animator.SetInteger(_state, state);
    }
}
