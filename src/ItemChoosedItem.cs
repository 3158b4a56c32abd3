using UnityEngine;
using zoo;

/// <summary>
/// One pre-game tool of the items dialog: its icon, how many the player holds and whether it is chosen.
/// </summary>
public class ItemChoosedItem : MonoBehaviour
{
    public UISprite Icon;

    public UILabel CountLabel;

    public GameObject ChoosedMark;

    public OnItemClickCallback ItemClickCallback;

    public ChessToolType ToolType { get; private set; }

    public bool Choosed
    {
        get { return ChoosedMark.activeSelf; }
        set { ChoosedMark.SetActive(value); }
    }

    public void Init(ChessToolType toolType)
    {
        ToolType = toolType;
        Icon.spriteName = "PackItem" + (int)PackItemType.Item + "_" + (int)toolType;
        CountLabel.text = zooGame.Instance.CurrentPlayer.GetToolCount(toolType).ToString();
        Choosed = false;
    }

    private void OnClick()
    {
        if (ItemClickCallback != null)
        {
            ItemClickCallback(this);
        }
    }

    public delegate void OnItemClickCallback(ItemChoosedItem item);
}
