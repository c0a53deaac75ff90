/*
 * Names the wizard's animation clips, which the boss and its states pass to PlayAnimation.
 */
using UnityEngine;

public class WizardAnimator : AnimatorBase
{
    public const string OMG = "OMG";
    public const string Walk = "Walk";
    public const string Fire = "Fire";
    public const string Dead = "Dead";
    public const string Frost = "Frost";
    public const string Defrost = "Defrost";
    public const string FireIdle = "Fire Idle";
}
