/*
 * Moves a target GameObject through a list of waypoints, one segment at a time, and runs an
 * optional callback after the last point is reached. MoveTo records the path, the start position,
 * the start time and the callback. Update then nudges the object toward the current waypoint each
 * frame, snaps it onto the point once the segment is nearly covered, and advances to the next
 * point. Speed rises with the time elapsed since MoveTo was called.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TestTween : MonoBehaviour {
    public GameObject mTargetObject;

    private Vector3 mTargetPos = Vector3.zero;

    private Vector3 mStartPos = Vector3.zero;

    /// <summary>
    /// The speed starts at mStartSpeed units per second and rises by mAccSpeed each second, so
    /// after 1.5 s it is 1 + 2 × 1.5 = 4 units per second.
    /// </summary>
    private const float mStartSpeed = 1f;

    private const float mAccSpeed = 2f;

    /// <summary>
    /// Set only in MoveTo, so the acceleration carries on across waypoints instead of restarting at
    /// each segment.
    /// </summary>
    private float mStartTime;

    private bool mIsRunning = false;

    private int mPathIndex;

    private List<Vector3> mPathList;

    private System.Action mOnComplete;

  // Use this for initialization
  void Start ()
    {
        GameObject targetObj = mTargetObject;

        List<Vector3> paths = new List<Vector3>()
        {
            new Vector3(0,0,0),
            new Vector3(3,3,0),
            new Vector3(10,0,0)
        };

         //将某个对象进行沿path 路线运动， 最后结束运动后 执行回调函数
        MoveTo(targetObj, paths, delegate
        {
            Debug.Log("OnComplete");
        });
    }

    /// <summary>
    ///   移动某个对象，根据path，执行的回调函数
    /// </summary>
    /// <param name="target">进行移动的对象</param>
    /// <param name="paths">路径</param>
    /// <param name="onComplete">执行结束后回调的函数</param>
    public void MoveTo(GameObject target, List<Vector3> paths ,System.Action onComplete = null)
    {
        // With an empty path the method returns before touching any state, so a move already in
        // progress carries on unchanged.
        if( paths.Count < 1)
        {
            Debug.Log("The paths must have more than 1 path point!!");
            return;
        }

        mIsRunning = true;

        mStartPos = target.transform.position;

        mStartTime = Time.time;

        mTargetObject = target;

        mPathList = paths;

        mPathIndex = 0;

         //如果第一个点为 自身位置， 则从下一个点开始
        if( mStartPos == paths[0] && paths.Count > 1)
        {
            mPathIndex = 1;
        }

         //记录对象下一个将要运动到的点
        mTargetPos = paths[mPathIndex];

         //记录回调函数
        mOnComplete = onComplete;
    }

	// Update is called once per frame
	void Update () 
    {
        if( mIsRunning)
        {
            Vector3 currPos = mTargetObject.transform.position;

             // 计算 缓冲系数
            float p = (currPos - mStartPos).magnitude / (mTargetPos - mStartPos).magnitude;

            Debug.Log(p);

             // 如果已经进行的下一个目的地
            if( p >= 0.99f || mTargetPos == currPos )
            {
                mTargetObject.transform.position = mTargetPos;

                // 如果是最后一个点
                if (mPathIndex == mPathList.Count - 1)
                {
                    mIsRunning = false;
                    if (mOnComplete != null)
                    {
                        mOnComplete();
                    }
                    return;
                }
                else
                {
                    mPathIndex++;
                    mTargetPos = mPathList[mPathIndex];
                    // The next segment is measured from the snapped position, so p starts again
                    // near 0.
                    mStartPos = mTargetObject.transform.position;
                }
            }

              float scaleSpeed = mStartSpeed + mAccSpeed * (Time.time - mStartTime);
              // Each step is the direction to the waypoint times the current speed times the
              // smoothed frame time.
              Vector3 offset = (mTargetPos - currPos).normalized * (scaleSpeed * Time.smoothDeltaTime);

              currPos += offset;

              mTargetObject.transform.position = currPos;

        }
	}
}
