using UnityEngine;

/// <summary>
/// One goal of the stage's condition bar: an animal kind with the count still to collect.
/// </summary>
public class EachChessCondition : MonoBehaviour
{
    public UISprite ChessSprite;

    public UILabel CountLabel;

    public void Init(int chessType)
    {
        ChessSprite.spriteName = "chess" + chessType;
    }

    public void UpdateCount(int count)
    {
        CountLabel.text = count.ToString();
    }

    public void UpdateText(string text)
    {
        CountLabel.text = text;
    }
}
