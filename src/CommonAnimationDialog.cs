using UnityEngine;

/// <summary>
/// A dialog that opens with the page's scale animation whenever it is enabled and fades out and
/// deactivates when hidden. mOnFinished runs when the open animation ends.
/// </summary>
public class CommonAnimationDialog : ScaleAnimationPage
{
    protected OnFinished mOnFinished;

    public virtual void OnEnable()
    {
        Show(mOnFinished);
    }

    public void OnHideDialog()
    {
        Hide(() => gameObject.SetActive(false));
    }
}
