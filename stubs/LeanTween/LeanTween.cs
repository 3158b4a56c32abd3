// Stand-in for LeanTween: tweens of an object's transform that run over frames and call their completion.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInBack, easeInCubic, easeOutBack }

/// <summary>One tween: after its delay it takes its start value, then moves linearly to its end over its time.</summary>
public class LTDescr
{
    internal GameObject mTarget;
    internal Func<Action<float>> mBegin;
    internal Action<float> mApply;
    internal float mDelay, mTime, mElapsed;
    internal Action mOnComplete;

    public LTDescr setDelay(float delay) { mDelay = delay; return this; }

    /// <summary>
    /// The ease argument is ignored, so every tween here moves linearly, unlike LeanTween, whose
    /// setEase shapes the motion with the chosen curve; the enum above likewise offers only three
    /// of LeanTween's many ease types.
    /// </summary>
    public LTDescr setEase(LeanTweenType ease) { return this; }

    public LTDescr setOnComplete(Action onComplete) { mOnComplete = onComplete; return this; }
}

public static class LeanTween
{
    private static readonly List<LTDescr> sTweens = new List<LTDescr>();
    private static GameObject sRunner;

    /// <summary>Runs the tweens each frame from a hidden object kept across scenes.</summary>
    private class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (var d in sTweens.ToArray())
            {
                if (d.mTarget == null) { sTweens.Remove(d); continue; }
                d.mElapsed += Time.deltaTime;
                if (d.mElapsed < d.mDelay) continue;
                if (d.mApply == null) d.mApply = d.mBegin();
                float f = d.mTime > 0 ? Mathf.Clamp((d.mElapsed - d.mDelay) / d.mTime, 0, 1) : 1;
                d.mApply(f);
                if (f < 1) continue;
                sTweens.Remove(d);
                if (d.mOnComplete != null) d.mOnComplete();
            }
        }
    }

    private static LTDescr Add(GameObject go, float time, Func<Action<float>> begin)
    {
        if (sRunner == null)
        {
            sTweens.Clear();
            sRunner = new GameObject("~LeanTween");
            sRunner.AddComponent<Runner>();
            UnityEngine.Object.DontDestroyOnLoad(sRunner);
        }
        var d = new LTDescr { mTarget = go, mTime = time, mBegin = begin };
        sTweens.Add(d);
        return d;
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        var t = go.transform;
        return Add(go, time, () => { var a = t.position; return f => t.position = Lerp(a, to, f); });
    }

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
    {
        var t = go.transform;
        return Add(go, time, () => { var a = t.localPosition; return f => t.localPosition = Lerp(a, to, f); });
    }

    public static LTDescr moveY(GameObject go, float to, float time)
    {
        var t = go.transform;
        return Add(go, time, () => { var a = t.position; return f => t.position = new Vector3(a.x, a.y + (to - a.y) * f, a.z); });
    }

    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        var t = go.transform;
        return Add(go, time, () => { var a = t.localPosition; return f => t.localPosition = new Vector3(a.x, a.y + (to - a.y) * f, a.z); });
    }

    public static LTDescr scaleY(GameObject go, float to, float time)
    {
        var t = go.transform;
        return Add(go, time, () => { var a = t.localScale; return f => t.localScale = new Vector3(a.x, a.y + (to - a.y) * f, a.z); });
    }

    /// <summary>Turns to the Euler angles, normalised linear blend of the rotations on the way.</summary>
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
    {
        var t = go.transform;
        var b = Quaternion.Euler(to.x, to.y, to.z);
        return Add(go, time, () =>
        {
            var a = t.localRotation;
            return f =>
            {
                var q = new Quaternion(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f, a.w + (b.w - a.w) * f);
                float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                t.localRotation = new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
            };
        });
    }
}
