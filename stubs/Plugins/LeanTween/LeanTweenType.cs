// Stand-in for LeanTweenType, TweenAction and the easing curves (LeanTween).
using System;
using UnityEngine;

/// <summary>Ease curves and loop kinds, the names the Lua wrap publishes.</summary>
public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
    easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
    easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
    easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
    easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic,
    easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

/// <summary>What a tween drives: the two kinds LeanTween.value starts here.</summary>
public enum TweenAction
{
    Value, ColorValue
}

/// <summary>
/// Maps a 0..1 time ratio to a 0..1 progress (Back and Elastic overshoot). Each family is written as its
/// "in" curve; "out" is its mirror and "inOut" joins the two halves. Shake and punch go out and come back.
/// </summary>
internal static class LeanTweenEase
{
    internal static float Evaluate(LeanTweenType type, float t, float overshoot, float period)
    {
        string name = type.ToString();
        if (name.StartsWith("easeInOut")) return t < 0.5f ? In(name.Substring(9), 2 * t, overshoot, period) / 2 : 1 - In(name.Substring(9), 2 - 2 * t, overshoot, period) / 2;
        if (name.StartsWith("easeOut")) return 1 - In(name.Substring(7), 1 - t, overshoot, period);
        if (name.StartsWith("easeIn")) return In(name.Substring(6), t, overshoot, period);
        switch (type)
        {
            case LeanTweenType.easeSpring: return 1 - In("Elastic", 1 - t, overshoot, period);
            case LeanTweenType.easeShake: return Mathf.Sin(t * Mathf.PI * 6) * (1 - t);
            case LeanTweenType.punch: return Mathf.Sin(t * Mathf.PI * 2) * (1 - t);
            default: return t;
        }
    }

    private static float In(string family, float t, float overshoot, float period)
    {
        switch (family)
        {
            case "Quad": return t * t;
            case "Cubic": return t * t * t;
            case "Quart": return t * t * t * t;
            case "Quint": return t * t * t * t * t;
            case "Sine": return 1 - Mathf.Cos(t * Mathf.PI / 2);
            case "Expo": return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
            case "Circ": return 1 - Mathf.Sqrt(Mathf.Max(0, 1 - t * t));
            case "Back": { float s = 1.70158f * overshoot; return t * t * ((s + 1) * t - s); }
            case "Elastic":
                {
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    float p = 0.3f * period;
                    return -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1 - p / 4) * 2 * Mathf.PI / p);
                }
            case "Bounce": return 1 - BounceOut(1 - t);
            default: return t;
        }
    }

    private static float BounceOut(float t)
    {
        // Four falling arcs of a ball, each a parabola 7.5625 * (t - centre)^2 + floor.
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
