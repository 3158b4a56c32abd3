/*
 * Moves the object by a fixed offset once per frame for a set number of frames, passing each
 * offset to OnUpdate. The step count is targetFrameRate times the duration, truncated; at 30 fps
 * with the default 0.1 s, the move takes 3 steps of one third of the distance each.
 */
using UnityEngine;

public class zooTween : MonoBehaviour {

    public delegate void OnUpdateCallback(Vector3 delta);

    public OnUpdateCallback OnUpdate;

    private float mTweenStartTime;
    private int mCurrentStep;
    private bool mIsRunning;
    private Vector3 mDeltaPos = Vector3.zero;
    private int mMoveSteps = 5;

    void Start() {
    }

    void Update() {
        if (mIsRunning) {
            // After the last step, one more Update frame passes to reset the state without moving.
            if (mCurrentStep >= mMoveSteps) {
                mCurrentStep = 0;
                mIsRunning = false;
                return;
            }

            var pos = this.transform.position;
            pos += mDeltaPos;
            this.transform.position = pos;
            mCurrentStep++;

            if (OnUpdate != null) OnUpdate(mDeltaPos);
        }
    }

    public void MoveTo(Vector3 targetPos, float time = 0.1f) {
        mMoveSteps = (int)(Application.targetFrameRate * time);
        mDeltaPos = new Vector3((targetPos.x - this.transform.position.x) / mMoveSteps, (targetPos.y - this.transform.position.y) / mMoveSteps, (targetPos.z - this.transform.position.z) / mMoveSteps);
        mIsRunning = true;
        mCurrentStep = 0;
    }

    public void MoveY(float desY, float time = 0.1f) {
        mMoveSteps = (int)(Application.targetFrameRate * time);
        // desY is a relative distance, not a target position.
        mDeltaPos = new Vector3(0, desY / mMoveSteps, 0);
        mIsRunning = true;
        mCurrentStep = 0;
    }
}
