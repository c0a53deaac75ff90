/*
 * Scales a popup evenly by coroutine; closing ends at scale 0 and then runs the caller's callback.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Scales the popup in when it opens and out before it closes.
/// </summary>
public class PopUpAnimation : MonoBehaviour
{
    public float time = 0.25f;

    public void AnimationIn()
    {
        StartCoroutine(Scale(0f, 1f, null));
    }

    public void AnimationOut(Action onDone)
    {
        StartCoroutine(Scale(1f, 0f, onDone));
    }

    private IEnumerator Scale(float from, float to, Action onDone)
    {
        // Unscaled time keeps this running while the game is paused. With time 0.25 and 0.1 s
        // frames, the scale goes 0, 0.4, 0.8, then exactly 1.
        for (float t = 0; t < time; t += Time.unscaledDeltaTime)
        {
            transform.localScale = Vector3.one * Mathf.Lerp(from, to, t / time);
            yield return null;
        }

        transform.localScale = Vector3.one * to;

        if (onDone != null)
        {
            onDone();
        }
    }
}
