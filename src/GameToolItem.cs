using UnityEngine;
using zoo;

/// <summary>
/// A tool button of the game scene: its count, and whether it can be used. A disabled item stays
/// greyed.
/// </summary>
public class GameToolItem : MonoBehaviour
{
    public UILabel CountLabel;
    public UISprite Icon;

    public bool Disable { get; set; }

    public void UpdateToolInfo(ChessToolType toolType)
    {
        CountLabel.text = zooGame.Instance.CurrentPlayer.GetToolCount(toolType).ToString();
    }

    /// <summary>
    /// The count shown adds the uses given for this stage alone to the player's own.
    /// </summary>
    public void UpdateOnceToolInfo(ChessToolType toolType, int count)
    {
        CountLabel.text = (zooGame.Instance.CurrentPlayer.GetToolCount(toolType) + count).ToString();
    }

    public void MarkDisable()
    {
        ZooUtils.MarkDisable(Icon);
    }

    public void MarkEnable()
    {
        if (!Disable)
        {
            ZooUtils.MarkEnable(Icon);
        }
    }

    /// <summary>
    /// The used tool's effect is art alone, which this build does not have.
    /// </summary>
    public void PlayEffect()
    {
    }
}
