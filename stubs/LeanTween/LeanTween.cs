// Stand-in for the LeanTween library (global LeanTween, LTDescr, LeanTweenType): tweens that
// really move, rotate, scale and fade values over frames, with delay, setFrom, ping-pong loops,
// unscaled time, update and complete callbacks. Eases are drawn as a straight line, except
// punch, which swings out to the target and back. The runner also serves the iTween stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear, easeInQuad, easeInOutSine, easeOutExpo, easeInOutQuint,
    easeOutElastic, easeInOutElastic, easeInOutBounce, easeOutBack, punch
}

public class LTDescr
{
    internal GameObject target;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal Vector3? by;
    internal bool hasFrom, begun, pingPong, unscaled, back;
    internal float time, delay, elapsed;
    internal LeanTweenType ease = LeanTweenType.linear;
    private Action _onComplete;
    private Action<float> _onUpdate;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setFrom(float from) { this.from = new Vector3(from, 0, 0); hasFrom = true; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { unscaled = useUnScaledTime; return this; }
    public LTDescr setOnComplete(Action onComplete) { _onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { _onUpdate = onUpdate; return this; }

    /// <summary>Advances the tween a frame; false once it has ended.</summary>
    internal bool Tick()
    {
        if (!target) return false;
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return true;
            dt = -delay;
            delay = 0f;
        }
        if (!begun)
        {
            begun = true;
            if (!hasFrom) from = get();
            if (by.HasValue) to = from + by.Value;
        }
        elapsed += dt;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        float p = ease == LeanTweenType.punch ? Mathf.Sin(t * Mathf.PI) : t;
        Vector3 value = Vector3.LerpUnclamped(from, to, back ? 1f - p : p);
        set(value);
        _onUpdate?.Invoke(value.x);
        if (t < 1f) return true;
        if (pingPong)
        {
            elapsed = 0f;
            back = !back;
            return true;
        }
        _onComplete?.Invoke();
        return false;
    }
}

public class LeanTween : MonoBehaviour
{
    private static LeanTween _runner;
    private readonly List<LTDescr> _tweens = new List<LTDescr>();

    internal static LTDescr Add(GameObject target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
    {
        if (!_runner)
        {
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            _runner = go.AddComponent<LeanTween>();
        }
        var tween = new LTDescr { target = target, get = get, set = set, to = to, time = time };
        _runner._tweens.Add(tween);
        return tween;
    }

    private static LTDescr Axis(GameObject target, Func<float> get, Action<float> set, float to, float time) =>
        Add(target, () => new Vector3(get(), 0, 0), v => set(v.x), new Vector3(to, 0, 0), time);

    private static Vector3 With(Vector3 v, int axis, float value) { v[axis] = value; return v; }

    private static LTDescr LocalAxis(GameObject go, int axis, float to, float time) =>
        Axis(go, () => go.transform.localPosition[axis], v => go.transform.localPosition = With(go.transform.localPosition, axis, v), to, time);

    private static LTDescr AngleAxis(GameObject go, int axis, float to, float time) =>
        Axis(go, () => go.transform.localEulerAngles[axis], v => go.transform.localEulerAngles = With(go.transform.localEulerAngles, axis, v), to, time);

    /// <summary>
    /// Tweens the local position's y, while LeanTween's RectTransform overload moves the anchored
    /// position, so the two part ways when anchors put them apart.
    /// </summary>
    public static LTDescr moveY(RectTransform rectTrans, float to, float time) => LocalAxis(rectTrans.gameObject, 1, to, time);
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) => LocalAxis(gameObject, 0, to, time);
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) => LocalAxis(gameObject, 1, to, time);
    public static LTDescr rotateY(GameObject gameObject, float to, float time) => AngleAxis(gameObject, 1, to, time);
    public static LTDescr rotate(RectTransform rectTrans, float to, float time) => AngleAxis(rectTrans.gameObject, 2, to, time);

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v, to, time);
    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) => scale(rectTrans.gameObject, to, time);
    public static LTDescr scaleY(GameObject gameObject, float to, float time) =>
        Axis(gameObject, () => gameObject.transform.localScale.y, v => gameObject.transform.localScale = With(gameObject.transform.localScale, 1, v), to, time);

    public static LTDescr value(GameObject gameObject, float from, float to, float time) =>
        Axis(gameObject, () => from, v => { }, to, time).setFrom(from);

    public static void cancel(GameObject gameObject)
    {
        if (_runner) _runner._tweens.RemoveAll(t => t.target == gameObject);
    }
    public static void cancel(RectTransform rectTrans) => cancel(rectTrans.gameObject);

    private void Update()
    {
        foreach (LTDescr tween in _tweens.ToArray())
        {
            if (_tweens.Contains(tween) && !tween.Tick()) _tweens.Remove(tween);
        }
    }
}
