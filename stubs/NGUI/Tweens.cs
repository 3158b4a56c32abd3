// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenRotation, TweenScale): they run over frames.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Waits delay seconds, then moves from its from to its to over duration seconds of game time, then
/// turns itself off and calls its finished callbacks.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1;
    private float mTime;
    private readonly List<EventDelegate.Callback> mOnFinished = new List<EventDelegate.Callback>();

    public void AddOnFinished(EventDelegate.Callback del) { mOnFinished.Add(del); }

    public void SetOnFinished(EventDelegate.Callback del) { mOnFinished.Clear(); mOnFinished.Add(del); }

    public void PlayForward() { mTime = 0; enabled = true; }

    void Update()
    {
        mTime += Time.deltaTime;
        if (mTime < delay) return;
        float f = duration > 0 ? Mathf.Clamp((mTime - delay) / duration, 0, 1) : 1;
        OnUpdate(f);
        if (f < 1) return;
        enabled = false;
        foreach (var del in mOnFinished.ToArray()) del();
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void OnUpdate(float f)
    {
        var rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = from + (to - from) * f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        var e = from + (to - from) * f;
        transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }
}
