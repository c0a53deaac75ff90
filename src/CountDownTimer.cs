/*
 * Runs a one-shot delay: Init adds a callback and starts a coroutine that waits the given seconds,
 * invokes the callbacks collected so far, then clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountDownTimer : MonoBehaviour
{

    #region Fields

    private Action OnTimeOver;

    #endregion

    #region Methods

    public void Init(float time, Action onTimeOver)
    {
        // Calling Init again before the first wait ends stacks the callbacks, and the first
        // coroutine to finish fires all of them.
        OnTimeOver += onTimeOver;
        StartCoroutine(Countdown(time));
        Debug.Log("Countdown started");
    }

    #endregion

    #region Utility

    private IEnumerator Countdown(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("Countdown ended");
        // Does nothing if OnTimeOver is null.
        OnTimeOver?.Invoke();
        OnTimeOver = null;
    }

    #endregion
}
