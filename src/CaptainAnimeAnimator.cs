/*
 * Animation names that the Capt.Anime boss states pass to PlayAnimation, covering walking, idle,
 * both attack speeds, bubble, tentacle, dash and death.
 */
using UnityEngine;

public class CaptainAnimeAnimator : AnimatorBase
{
    public const string Walk = "Walk";
    public const string Idle = "Idle";
    public const string Attack = "Attack";
    public const string FastAttack = "FastAttack";
    public const string Bubble = "Bubble";
    public const string Tentacle = "Tentacle";
    public const string Dead = "Dead";
    public const string Dash = "Dash";
}
