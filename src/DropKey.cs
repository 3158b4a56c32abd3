using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One slot of the result dialog's drops: an item's sprite and count, or empty.
/// </summary>
public class DropKey : MonoBehaviour
{
    public UISprite Icon;

    public UILabel Count;

    public void UpdateData(KeyValuePair<PackItemType, int> drop)
    {
        Icon.spriteName = "PackItem" + (int)drop.Key;
        Count.text = "x" + drop.Value;
    }

    public void ResetEmpty()
    {
        Icon.spriteName = string.Empty;
        Count.text = string.Empty;
    }
}
