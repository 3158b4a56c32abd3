using UnityEngine;

/// <summary>
/// One goal of the stage's condition bar: the count still to reach, or a line of text.
/// </summary>
public class EachChessCondition : MonoBehaviour
{
    public UILabel CountLabel;

    public void Init(int count)
    {
        CountLabel.text = count.ToString();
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
