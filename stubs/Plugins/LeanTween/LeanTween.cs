// Stand-in for LeanTween and LTDescr (LeanTween).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A running tween as the callers see it.</summary>
public interface LTDescr
{
    int id { get; }
    LTDescr setOnComplete(Action onComplete);
}

/// <summary>
/// Value tweens stepped by a hidden runner object's Update with the frame's time: from, to, time, delay,
/// ease, loops and the update/complete callbacks. Tweens bound to an object stop when it is destroyed.
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescrImpl> s_tweens = new List<LTDescrImpl>();
    private static LeanTweenRunner s_runner;

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        LTDescrImpl d = Start(gameObject, TweenAction.Value, time);
        d.from = new Vector3(from, 0, 0);
        d.to = new Vector3(to, 0, 0);
        d.onUpdateFloat = callOnUpdate;
        d.hasUpdateCallback = true;
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        LTDescrImpl d = Start(gameObject, TweenAction.ColorValue, time);
        d.setFromColor(from);
        d.SetToColor(to);
        d.onUpdateColor = callOnUpdate;
        d.hasUpdateCallback = true;
        return d;
    }

    /// <summary>Stops the tween with that id without calling its completion.</summary>
    public static void cancel(int uniqueId)
    {
        s_tweens.RemoveAll(t => t.id == uniqueId);
    }

    private static LTDescrImpl Start(GameObject gameObject, TweenAction type, float time)
    {
        if (s_runner == null)
        {
            s_tweens.Clear();
            GameObject host = new GameObject("~LeanTween");
            s_runner = host.AddComponent<LeanTweenRunner>();
        }
        LTDescrImpl d = new LTDescrImpl();
        d.trans = gameObject != null ? gameObject.transform : null;
        d.type = type;
        d.time = time;
        s_tweens.Add(d);
        return d;
    }

    internal static void Update()
    {
        foreach (LTDescrImpl d in s_tweens.ToArray())
            if (s_tweens.Contains(d) && !d.Step()) s_tweens.Remove(d);
    }

    internal static void RunnerGone()
    {
        s_tweens.Clear();
    }
}

/// <summary>The hidden object whose Update advances every tween once per frame.</summary>
internal class LeanTweenRunner : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Update();
    }

    private void OnDestroy()
    {
        LeanTween.RunnerGone();
    }
}
