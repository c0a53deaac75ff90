/*
 * Animation names used by the football boss states, with separate left and right roll clips.
 */
using UnityEngine;

public class CaptainFootballAnimator : AnimatorBase
{
    public const string Bounce = "Bounce";
    public const string Idle = "Idle";
    public const string RollRight = "Roll Right";
    public const string RollLeft = "Roll Left";
    public const string Dead = "Dead";
}
