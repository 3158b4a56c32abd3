/*
 * Counts an int toward a target over a duration: Tween sets the range and restarts the clock, and
 * each later Update calls back with the current value until one frame reports the target itself.
 */
using System;
using UnityEngine;

/// <summary>
/// Counts a number from one value to another over a time, reporting each frame's value.
/// </summary>
public class NumberTween : MonoBehaviour
{
    private int mFrom;
    private int mTo;
    private float mDuration;
    private float mElapsed;
    private Action<object> mOnUpdate;
    private bool mRunning;

    public void Tween(int from, int to, Action<object> onUpdate, float duration)
    {
        mFrom = from;
        mTo = to;
        mOnUpdate = onUpdate;
        mDuration = duration;
        mElapsed = 0;
        mRunning = true;
    }

    void Update()
    {
        if (!mRunning)
        {
            return;
        }
        mElapsed += Time.deltaTime;
        // A zero or negative duration sets t to 1, so the next frame reports the target at once.
        float t = mDuration <= 0 ? 1 : Mathf.Clamp(mElapsed / mDuration, 0f, 1f);
        mRunning = t < 1;
        if (mOnUpdate != null)
        {
            // Values in between are cut toward zero: 0 to 10 at t = 0.55 gives 5.
            mOnUpdate(mRunning ? mFrom + (int)((mTo - mFrom) * t) : mTo);
        }
    }
}
