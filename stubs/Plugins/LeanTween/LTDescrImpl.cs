// Stand-in for LTDescrImpl (LeanTween).
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tween's settings. Every setter stores its value and returns this. Step (by LeanTween's runner) uses
/// delay, time, passed, from/to (x for float tweens, the colours for colour tweens), ease, the loop settings,
/// the time source flags and the callbacks; the rest is held for Lua and used by nothing here.
/// </summary>
public class LTDescrImpl : LTDescr
{
    private static int s_nextId;
    private int m_id;
    private bool m_paused;
    private Color m_fromColor, m_toColor;

    public RectTransform rectTransform;
    public Text uiText;
    public Image uiImage;
    public Sprite[] sprites;
    public bool toggle, useEstimatedTime, useFrames, useManualTime, hasInitiliazed, hasPhysics;
    public bool onCompleteOnRepeat, onCompleteOnStart, destroyOnComplete, hasUpdateCallback;
    public float passed, delay, time, lastVal, direction, directionLast, overshoot, period;
    /// <summary>Passes left including the current one; below 0 loops for ever, 0 or 1 plays once.</summary>
    public int loopCount;
    /// <summary>Passes finished.</summary>
    public uint counter;
    public Transform trans, toTrans;
    public LTRect ltRect;
    public Vector3 from, to, diff, point, axis;
    public Quaternion origRotation;
    public LTBezierPath path;
    public LTSpline spline;
    public TweenAction type;
    public LeanTweenType tweenType, loopType;
    public AnimationCurve animationCurve;
    public Action<float> onUpdateFloat;
    public Action<float, float> onUpdateFloatRatio;
    public Action<float, object> onUpdateFloatObject;
    public Action<Vector2> onUpdateVector2;
    public Action<Vector3> onUpdateVector3;
    public Action<Vector3, object> onUpdateVector3Object;
    public Action<Color> onUpdateColor;
    public Action onComplete;
    public Action<object> onCompleteObject;
    public object onCompleteParam, onUpdateParam;
    public Action onStart;

    public LTDescrImpl()
    {
        reset();
    }

    /// <summary>
    /// Here uniqueId is the same number as id, and both come from a static counter; LeanTween
    /// instead packs the tween's pool slot and a reuse counter into uniqueId.
    /// </summary>
    public int uniqueId { get { return m_id; } }
    public int id { get { return m_id; } }

    public override string ToString()
    {
        return "LTDescr id:" + m_id + " type:" + type + " time:" + time + " passed:" + passed + " delay:" + delay;
    }

    public void reset()
    {
        m_id = ++s_nextId;
        m_paused = toggle = useEstimatedTime = useFrames = useManualTime = hasInitiliazed = hasPhysics = false;
        onCompleteOnRepeat = onCompleteOnStart = destroyOnComplete = hasUpdateCallback = false;
        passed = delay = lastVal = directionLast = 0;
        time = 1;
        direction = 1;
        overshoot = period = 1;
        loopCount = 0;
        counter = 0;
        tweenType = LeanTweenType.linear;
        loopType = LeanTweenType.once;
        animationCurve = null;
        cleanup();
    }

    public void cleanup()
    {
        onUpdateFloat = null; onUpdateFloatRatio = null; onUpdateFloatObject = null;
        onUpdateVector2 = null; onUpdateVector3 = null; onUpdateVector3Object = null; onUpdateColor = null;
        onComplete = null; onCompleteObject = null; onStart = null;
        onCompleteParam = onUpdateParam = null;
    }

    /// <summary>Start of the first pass: the difference is taken from from and to.</summary>
    public void init()
    {
        hasInitiliazed = true;
        diff = to - from;
        if (onStart != null) onStart();
        if (onCompleteOnStart) Complete();
    }

    public LTDescr setFromColor(Color col) { m_fromColor = col; from = new Vector3(col.r, col.g, col.b); return this; }
    internal void SetToColor(Color col) { m_toColor = col; to = new Vector3(col.r, col.g, col.b); }
    public LTDescr pause() { m_paused = true; return this; }
    public LTDescr resume() { m_paused = false; return this; }
    public LTDescr setAxis(Vector3 axis) { this.axis = axis; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(AnimationCurve easeCurve) { animationCurve = easeCurve; tweenType = LeanTweenType.animationCurve; return this; }
    public LTDescr setEase(LeanTweenType easeType) { tweenType = easeType; return this; }
    public LTDescr setOvershoot(float overshoot) { this.overshoot = overshoot; return this; }
    public LTDescr setPeriod(float period) { this.period = period; return this; }
    public LTDescr setTo(Transform to) { toTrans = to; return this; }
    public LTDescr setTo(Vector3 to) { this.to = to; return this; }
    public LTDescr setFrom(float from) { this.from = new Vector3(from, 0, 0); return this; }
    public LTDescr setFrom(Vector3 from) { this.from = from; return this; }
    public LTDescr setDiff(Vector3 diff) { this.diff = diff; return this; }
    public LTDescr setHasInitialized(bool has) { hasInitiliazed = has; return this; }
    public LTDescr setId(uint id) { m_id = (int)id; return this; }
    public LTDescr setTime(float time) { this.time = time; return this; }
    public LTDescr setRepeat(int repeat) { loopCount = repeat; return this; }
    public LTDescr setLoopType(LeanTweenType loopType) { this.loopType = loopType; return this; }
    public LTDescr setUseEstimatedTime(bool use) { useEstimatedTime = use; return this; }
    public LTDescr setIgnoreTimeScale(bool use) { useEstimatedTime = use; return this; }
    public LTDescr setUseFrames(bool use) { useFrames = use; return this; }
    /// <summary>
    /// In this stub a manual-time tween never advances, because Step returns before using any time;
    /// LeanTween steps such a tween by its manual time delta.
    /// </summary>
    public LTDescr setUseManualTime(bool use) { useManualTime = use; return this; }
    public LTDescr setLoopCount(int loopCount) { this.loopCount = loopCount; return this; }
    public LTDescr setLoopOnce() { loopType = LeanTweenType.once; loopCount = 0; return this; }
    public LTDescr setLoopClamp() { return setLoopClamp(-1); }
    public LTDescr setLoopClamp(int loops) { loopType = LeanTweenType.clamp; loopCount = loops == 0 ? -1 : loops; return this; }
    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
    public LTDescr setLoopPingPong(int loops) { loopType = LeanTweenType.pingPong; loopCount = loops == 0 ? -1 : loops; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam) { onCompleteObject = onComplete; this.onCompleteParam = onCompleteParam; return this; }
    public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return Updating(); }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return Updating(); }
    public LTDescr setOnUpdate(Action<float, object> onUpdate, object onUpdateParam) { onUpdateFloatObject = onUpdate; return setOnUpdateParam(onUpdateParam); }
    public LTDescr setOnUpdate(Action<Vector3, object> onUpdate, object onUpdateParam) { onUpdateVector3Object = onUpdate; return setOnUpdateParam(onUpdateParam); }
    public LTDescr setOnUpdate(Action<Vector2> onUpdate, object onUpdateParam) { onUpdateVector2 = onUpdate; return setOnUpdateParam(onUpdateParam); }
    public LTDescr setOnUpdate(Action<Vector3> onUpdate, object onUpdateParam) { onUpdateVector3 = onUpdate; return setOnUpdateParam(onUpdateParam); }
    public LTDescr setOnUpdateRatio(Action<float, float> onUpdate) { onUpdateFloatRatio = onUpdate; return Updating(); }
    public LTDescr setOnUpdateObject(Action<float, object> onUpdate) { onUpdateFloatObject = onUpdate; return Updating(); }
    public LTDescr setOnUpdateVector2(Action<Vector2> onUpdate) { onUpdateVector2 = onUpdate; return Updating(); }
    public LTDescr setOnUpdateVector3(Action<Vector3> onUpdate) { onUpdateVector3 = onUpdate; return Updating(); }
    public LTDescr setOnUpdateColor(Action<Color> onUpdate) { onUpdateColor = onUpdate; return Updating(); }
    public LTDescr setOnUpdateParam(object onUpdateParam) { this.onUpdateParam = onUpdateParam; return Updating(); }
    /// <summary>
    /// This stub ignores the flag, unlike LeanTween, which stores it for path tweens to orient
    /// along the path.
    /// </summary>
    public LTDescr setOrientToPath(bool doesOrient) { return this; }
    public LTDescr setOrientToPath2d(bool doesOrient2d) { return this; }
    public LTDescr setRect(RectTransform rect) { rectTransform = rect; return this; }
    /// <summary>
    /// This stub ignores the Rect, unlike LeanTween, which wraps it in an LTRect for the tween.
    /// </summary>
    public LTDescr setRect(Rect rect) { return this; }
    public LTDescr setRect(LTRect rect) { ltRect = rect; return this; }
    public LTDescr setPath(LTBezierPath path) { this.path = path; return this; }
    public LTDescr setPoint(Vector3 point) { this.point = point; return this; }
    public LTDescr setDestroyOnComplete(bool doesDestroy) { destroyOnComplete = doesDestroy; return this; }
    public LTDescr setAudio(object audio) { return this; }
    public LTDescr setOnCompleteOnRepeat(bool isOn) { onCompleteOnRepeat = isOn; return this; }
    public LTDescr setOnCompleteOnStart(bool isOn) { onCompleteOnStart = isOn; return this; }
    public LTDescr setSprites(Sprite[] sprites) { this.sprites = sprites; return this; }
    public LTDescr setFrameRate(float frameRate) { return this; }
    public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }
    public LTDescr setDirection(float direction) { this.direction = direction; return this; }

    private LTDescr Updating()
    {
        hasUpdateCallback = true;
        return this;
    }

    /// <summary>Advances one frame; false once the tween is over (or its object is gone).</summary>
    internal bool Step()
    {
        if (!ReferenceEquals(trans, null) && trans == null) return false;
        if (m_paused || useManualTime) return true;
        float dt = useFrames ? 1 : useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return true;
            dt = -delay;
            delay = 0;
        }
        if (!hasInitiliazed) init();
        passed += dt;
        float ratio = time > 0 ? Mathf.Clamp01(passed / time) : 1;
        Apply(direction < 0 ? 1 - ratio : ratio);
        if (ratio < 1) return true;

        counter++;
        if (loopCount < 0 || loopCount > 1)
        {
            if (loopCount > 1) loopCount--;
            passed = time > 0 ? passed - time : 0;
            if (loopType == LeanTweenType.pingPong) { directionLast = direction; direction = -direction; }
            if (onCompleteOnRepeat) Complete();
            return true;
        }
        Complete();
        if (destroyOnComplete && trans != null) UnityEngine.Object.Destroy(trans.gameObject);
        return false;
    }

    private void Apply(float ratio)
    {
        // This stub treats an animationCurve ease as linear and never evaluates the stored curve,
        // unlike LeanTween, which reads the curve at the ratio.
        float e = tweenType == LeanTweenType.animationCurve ? ratio : LeanTweenEase.Evaluate(tweenType, ratio, overshoot, period);
        Vector3 v = from + (to - from) * e;
        lastVal = v.x;
        if (onUpdateFloat != null) onUpdateFloat(v.x);
        if (onUpdateFloatRatio != null) onUpdateFloatRatio(v.x, ratio);
        if (onUpdateFloatObject != null) onUpdateFloatObject(v.x, onUpdateParam);
        if (onUpdateVector2 != null) onUpdateVector2(new Vector2(v.x, v.y));
        if (onUpdateVector3 != null) onUpdateVector3(v);
        if (onUpdateVector3Object != null) onUpdateVector3Object(v, onUpdateParam);
        if (onUpdateColor != null)
        {
            Color c = m_fromColor;
            c.r += (m_toColor.r - m_fromColor.r) * e; c.g += (m_toColor.g - m_fromColor.g) * e;
            c.b += (m_toColor.b - m_fromColor.b) * e; c.a += (m_toColor.a - m_fromColor.a) * e;
            onUpdateColor(c);
        }
    }

    private void Complete()
    {
        if (onComplete != null) onComplete();
        if (onCompleteObject != null) onCompleteObject(onCompleteParam);
    }
}
