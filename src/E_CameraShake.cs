/*
 * Event describing a camera shake by duration, decrease factor and magnitude, all read-only after
 * construction; the one-argument form fills in decrease factor 1 and magnitude 0.7.
 */
using UnityEngine;

/// <summary>
/// event that shakes the Camera
/// </summary>
public class E_CameraShake : BaseEvent
{
    public E_CameraShake()
    {
    }
    public E_CameraShake(float duration)
    {
        Duration = duration;
        DecreaseFactor = 1f;
        Magnitude = 0.7f;
        DefaultValues = true;
    }

    public E_CameraShake(float duration, float decreaseFactor, float magnitude)
    {
        Duration = duration;
        DecreaseFactor = decreaseFactor;
        Magnitude = magnitude;
        DefaultValues = true;
    }
    /// <summary>
    /// Set true by both parameterised constructors; the parameterless one leaves it false with
    /// every float at 0.
    /// </summary>
    public bool DefaultValues { get; private set; }
    public float Duration { get; private set; }
    public float DecreaseFactor { get; private set; }
    public float Magnitude { get; private set; }
}
