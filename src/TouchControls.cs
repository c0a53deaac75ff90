/*
 * Classifies touches as taps or horizontal swipes and raises an event for each; TouchesUpdate must
 * be called every frame to read Input.touches. A touch that never leaves its start point and ends
 * quickly inside the rect set by SetTapArea is a tap. A touch that drifts less than
 * swipeComfortZone vertically and ends fast and far enough is a swipe. All touches share one set
 * of start fields, so a new finger resets the gesture being tracked.
 */
using UnityEngine;
using System;

public class TouchControls
{
    public delegate void TouchDelegate();

    public event TouchDelegate LeftSwipe;
    public event TouchDelegate RightSwipe;
    public event TouchDelegate SwipeCompleted;
    public event TouchDelegate TapCompleted;

    public float swipeComfortZone = 200;
    public float minSwipeDist = 100;
    public float maxSwipeTime = 0.75f;
    public float maxTapTime = 1.0f;

    float _startTime;
    Vector2 _startPos;
    bool _couldBeSwipe;

    bool _couldBeTap;
    Rect _tapRect;

    public void TouchesUpdate()
    {
        foreach (Touch touch in Input.touches)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    _couldBeSwipe = true;
                    _couldBeTap = true;
                    _startPos = touch.position;
                    _startTime = Time.time;
                    break;

                case TouchPhase.Moved:
                    if (Mathf.Abs(touch.position.y - _startPos.y) > swipeComfortZone)
                    {
                        Debug.Log("Not a swipe. Swipe strayed " + (int)Mathf.Abs(touch.position.y - _startPos.y) + "px which is " + (int)(Mathf.Abs(touch.position.y - _startPos.y) - swipeComfortZone) + "px outside the comfort zone.");
                        _couldBeSwipe = false;
                    }
                    // Any position change rules out a tap, even a one-pixel jitter.
                    if (_startPos != touch.position)
                    {
                        _couldBeTap = false;
                    }
                    break;

                case TouchPhase.Ended:
                    if (_couldBeTap)
                    {
                        float elapsedTime = Time.time - _startTime;
                        if (elapsedTime < maxTapTime && _tapRect.Contains(touch.position))
                        {
                            if (TapCompleted != null)
                                TapCompleted();
                            Debug.Log("Found a Tap!");
                        }
                    }
                    else if (_couldBeSwipe)
                    {
                        float elapsedTime = Time.time - _startTime;
                        float distance = Vector2.Distance(_startPos, touch.position);

                        // Example: a touch from (100, 500) to (300, 550) in 0.4 s drifts 50
                        // vertically, inside the 200 zone, and covers about 206, over 100. It
                        // counts as a swipe, and its larger end x fires LeftSwipe, then
                        // SwipeCompleted.
                        if (elapsedTime < maxSwipeTime && distance > minSwipeDist)
                        {
                            // LeftSwipe fires when the touch ends right of its start and
                            // RightSwipe when it ends left of it. An equal x fires neither, yet
                            // still raises SwipeCompleted.
                            if (_startPos.x < touch.position.x)
                            {
                                if (LeftSwipe != null)
                                    LeftSwipe();
                            }
                            else if (_startPos.x > touch.position.x)
                            {
                                if (RightSwipe != null)
                                    RightSwipe();
                            }

                            if (SwipeCompleted != null)
                                SwipeCompleted();

                            Debug.Log("Found a swipe!");
                        }
                    }
                    break;
            }
        }
    }

    public void SetTapArea(Rect rect)
    {
        _tapRect = rect;
    }
}
