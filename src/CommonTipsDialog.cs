using UnityEngine;

/// <summary>
/// The shared tips dialog: shows a title and a text until its button closes it.
/// </summary>
public class CommonTipsDialog : CommonAnimationDialog
{
    public UILabel TitleLabel;

    public UILabel ContentLabel;

    public CommonTipsData CommonTipsData
    {
        set
        {
            TitleLabel.text = value.title;
            ContentLabel.text = value.content;
        }
    }

    public void Close()
    {
        OnHideDialog();
    }
}
