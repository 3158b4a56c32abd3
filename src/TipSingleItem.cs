/*
 * Shows one pack item as an icon plus a count, picking the sprite by type and subtype for Item
 * entries and by type alone otherwise.
 */
using UnityEngine;

public class TipSingleItem : MonoBehaviour {

    public UISprite Icon;

    public UILabel Count;

    public void UpdateData(PackItem packItem)
    {
        if (packItem.PackItemType == PackItemType.Item)
        {
            Icon.spriteName = "PackItem" + (int)packItem.PackItemType + "_" + (int)packItem.PackItemSubType;
        }
        else
        {
            Icon.spriteName = "PackItem" + (int)packItem.PackItemType;
        }
   
        Count.text = packItem.PackItemNumber.ToString();
    }

}
