using UnityEngine;

/// <summary>
/// A stage button on the map: its number, and its stars once passed, open when it is the stage to play,
/// locked otherwise.
/// </summary>
public class StageItem : MonoBehaviour
{
    public UILabel StageLabel;

    public UISprite StarSprite;

    private StageItemData mStageItemData;

    public int StageId { get; set; }

    public StageItemData StageItemData
    {
        get { return mStageItemData; }
        set
        {
            mStageItemData = value;
            StageLabel.text = StageId.ToString();
            StarSprite.spriteName = value.mIsLighted ? "star" + (int)value.mScoreStar : value.mIsEnabled ? "open" : "lock";
        }
    }
}
