// Stand-in for the iTween library (global iTween): MoveBy (local), ScaleTo and ScaleFrom driven by
// iTween's Hash keys (x, y, z, scale, time, delay, looptype, ignoreTimeScale), run by the
// LeanTween stand-in's runner. Eases are drawn as a straight line.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear }
    public enum LoopType { pingPong }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    private static float Float(Hashtable args, string key, float fallback) =>
        args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;

    /// <summary>The x, y and z keys over a base.</summary>
    private static Vector3 Axes(Hashtable args, Vector3 start) =>
        new Vector3(Float(args, "x", start.x), Float(args, "y", start.y), Float(args, "z", start.z));

    /// <summary>The target scale: "scale" whole, or the x, y and z keys over a base.</summary>
    private static Vector3 Scale(Hashtable args, Vector3 start) =>
        args.Contains("scale") ? (Vector3)args["scale"] : Axes(args, start);

    private static LTDescr Configure(LTDescr tween, Hashtable args)
    {
        tween.delay = Float(args, "delay", 0f);
        tween.unscaled = args.Contains("ignoreTimeScale") && (bool)args["ignoreTimeScale"];
        tween.pingPong = args.Contains("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
        return tween;
    }

    /// <summary>Every caller moves in local space ("local", true).</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        LTDescr tween = LeanTween.Add(target, () => t.localPosition, v => t.localPosition = v, Vector3.zero, Float(args, "time", 1f));
        tween.by = Axes(args, Vector3.zero);
        Configure(tween, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Configure(LeanTween.Add(target, () => t.localScale, v => t.localScale = v, Scale(args, t.localScale), Float(args, "time", 1f)), args);
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 end = t.localScale;
        LTDescr tween = Configure(LeanTween.Add(target, () => t.localScale, v => t.localScale = v, end, Float(args, "time", 1f)), args);
        tween.from = Scale(args, end);
        tween.hasFrom = true;
        t.localScale = tween.from;
    }
}
