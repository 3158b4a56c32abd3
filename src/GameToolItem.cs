using UnityEngine;
using zoo;

/// <summary>
/// A tool button of the game scene: its count, and whether it can be used.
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
        ZooUtils.MarkEnable(Icon);
    }

    public void PlayEffect()
    {
    }
}
