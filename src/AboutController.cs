/*
 * Dialog whose only action, Close, hides it through the inherited OnHideDialog.
 */
using UnityEngine;

/// <summary>
/// 关于界面
/// </summary>
public class AboutController : CommonAnimationDialog {

    

    public void Close()
    {
        OnHideDialog();
    }

}
