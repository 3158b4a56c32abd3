/*
 * Plays a shake on the attached Animator when clicked, ignoring clicks while that shake is still
 * the current state on layer 0.
 */
using UnityEngine;

public class Lock : MonoBehaviour
{
    private Animator mAnimator;

    void Start()
    {
        mAnimator = gameObject.GetComponent<Animator>();
    }

    void OnClick()
    {
        if (mAnimator == null)
        {
            return;
        }

        //防止播放过来还没有执行完一次点击
        AnimatorStateInfo animatorStateInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
        if (animatorStateInfo.IsName("ToolLockShake"))
        {
            return;
        }

        // Normalized time 0 restarts the clip from its start.
        mAnimator.Play("ToolLockShake", 0, 0);
    }

}
