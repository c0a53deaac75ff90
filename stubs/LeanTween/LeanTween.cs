// Stand-in for the LeanTween tweening library (LeanTween, LTDescr, LeanTweenType, LTBezierPath):
// not its code. Tweens really run: each frame of the engine loop (EngineLoop.FrameUpdate) moves
// each value from where it was when the tween began toward its target over the tween's time, with
// its ease, and at the end calls its completion.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeOutElastic
}

/// <summary>A cubic Bézier path: each run of four points is start, two control points and end.</summary>
public class LTBezierPath
{
    public Vector3[] pts;

    public LTBezierPath(Vector3[] pts) { this.pts = pts; }

    internal Vector3 Point(float ratio)
    {
        int curves = Math.Max(1, pts.Length / 4);
        float at = Mathf.Clamp01(ratio) * curves;
        int i = Math.Min((int)at, curves - 1);
        float t = at - i, u = 1f - t;
        return pts[i * 4] * (u * u * u) + pts[i * 4 + 1] * (3f * u * u * t) + pts[i * 4 + 2] * (3f * u * t * t) + pts[i * 4 + 3] * (t * t * t);
    }
}

/// <summary>One tween; its setters return it, so calls chain.</summary>
public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float delay;
    internal float elapsed;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Func<Action<float>> begin;
    private Action<float> apply;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal Action<object> onCompleteObject;
    internal object onCompleteParam;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setOnComplete(Action<object> action) { onCompleteObject = action; return this; }
    public LTDescr setOnCompleteParam(object param) { onCompleteParam = param; return this; }
    public LTDescr setOnUpdate(Action<float> action) { onUpdate = action; return this; }

    /// <summary>Advances the tween by dt; true when it has ended.</summary>
    internal bool Step(float dt)
    {
        if (target == null) return true;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
        }
        if (apply == null) apply = begin();
        elapsed += dt;
        float ratio = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        float eased = Ease(ease, ratio);
        apply(eased);
        if (ratio < 1f) return false;
        onComplete?.Invoke();
        onCompleteObject?.Invoke(onCompleteParam);
        return true;
    }

    private static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeOutElastic: return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
            default: return t;
        }
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineLoop.FrameUpdate += dt =>
        {
            foreach (LTDescr tween in tweens.ToArray())
            {
                // A tween whose callback throws ends there; the others go on.
                bool ended = true;
                EngineLoop.Guard(() => ended = tween.Step(dt));
                if (ended) tweens.Remove(tween);
            }
        };
    }

    /// <summary>Starts a tween; begin runs when its delay is over and gives what sets the value at each eased ratio.</summary>
    private static LTDescr Add(GameObject target, float time, Func<Action<float>> begin)
    {
        var tween = new LTDescr { target = target, time = time, begin = begin };
        tweens.Add(tween);
        return tween;
    }

    /// <summary>Moves the object's position to the point.</summary>
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = t.position;
            return r => t.position = Vector3.LerpUnclamped(from, to, r);
        });
    }

    /// <summary>Moves the UI element's anchored position to the point.</summary>
    public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
    {
        return Add(rectTransform.gameObject, time, () =>
        {
            Vector3 from = rectTransform.anchoredPosition3D;
            return r => rectTransform.anchoredPosition3D = Vector3.LerpUnclamped(from, to, r);
        });
    }

    /// <summary>Moves the object's position along the Bézier path's points.</summary>
    public static LTDescr move(GameObject gameObject, Vector3[] path, float time)
    {
        var bezier = new LTBezierPath(path);
        return Add(gameObject, time, () => r => gameObject.transform.position = bezier.Point(r));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = t.localPosition;
            return r => t.localPosition = Vector3.LerpUnclamped(from, to, r);
        });
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            float from = t.localPosition.y;
            return r => t.localPosition = new Vector3(t.localPosition.x, from + (to - from) * r, t.localPosition.z);
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = t.localScale;
            return r => t.localScale = Vector3.LerpUnclamped(from, to, r);
        });
    }

    /// <summary>Tweens a number from one value to another; setOnUpdate receives it each frame.</summary>
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = null;
        tween = Add(gameObject, time, () => r => tween.onUpdate?.Invoke(from + (to - from) * r));
        return tween;
    }
}
