using UnityEngine;

/// <summary>
/// These strings must match the animator's state and parameter names exactly.
/// </summary>
public class ProbeAnimator : AnimatorBase
{
    private const string walk = "Walk";

    public void Walk(bool walking)
    {
        SetBool(walk, walking);
    }
}
