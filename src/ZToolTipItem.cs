/*
 * Fills one tooltip body from pack data and records the height that ZToolTip reads through
 * GetHeight to size its panel. A single item gets a title and description chosen by type, from
 * tool, pet or chip config, from gift config, or from fixed text. A gift or a list is expanded
 * into TipSingleItem rows inside ContenTable. In those cases the height is the row count times the
 * row prefab height plus the title height, and it is also applied to the table's parent widget
 * before the table lays out the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using deploy;

public class ZToolTipItem : MonoBehaviour
{
    public enum ZToolTipItemType
    {
        Normal,
        Item,
        Button
    }


    public ZToolTipItemType ToolTipType;

    public UISprite Icon;

    public UILabel CountText;

    public UILabel Title;

    public UILabel Content;

    public UITable ContenTable;

    /// <summary>
    /// Only the gift and list paths overwrite this value, so every other single item reports 100.
    /// ZToolTip adds 50 to get 150, then clamps that up to 250.
    /// </summary>
    private int mHeight = 100;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Changes only the count label; title and content are left untouched.
    /// </summary>
    public void UpdateText(string text)
    {
        CountText.text = text;
    }


    public void UpdateData(PackItem packItem)
    {
        if (packItem.PackItemType == PackItemType.Item)
        {
            // Tool name and description are stored as bytes in the config, keyed by subtype, and
            // are converted to text by ZooUtils.BytesToString.
            var toolConfig = ToolsConfigData.GetInstance().GetToolConfig(packItem.PackItemSubType);
            Title.text = ZooUtils.BytesToString(toolConfig.szName);
            Content.text = ZooUtils.BytesToString(toolConfig.szDescId);
        }
        else if (packItem.PackItemType == PackItemType.BearPaw)
        {
            Title.text = "爪印";
            Content.text = "收集到足够的爪印，可以解锁新的地图哦";
        }
        else if (packItem.PackItemType == PackItemType.Key && packItem.PackItemId == 1)
        {
            Title.text = "金钥匙";
            Content.text = "罕见的金钥匙，可以在道具兑换里兑换珍贵物品";
        }
        else if (packItem.PackItemType == PackItemType.Key && packItem.PackItemId == 2)
        {
            Title.text = "银钥匙";
            Content.text = "神奇的银钥匙，可以在道具兑换里兑换贵重物品";
        }
        else if (packItem.PackItemType == PackItemType.Key && packItem.PackItemId == 3)
        {
            Title.text = "铜钥匙";
            Content.text = "奇妙的铜钥匙，可以在道具兑换里兑换奇妙物品";
        }
        else if (packItem.PackItemType == PackItemType.Gold)
        {
            Title.text = "金币";
            Content.text = "可以用于购买开局前道具，水果子弹升级等";
        }
        else if (packItem.PackItemType == PackItemType.Flower)
        {
            Title.text = "小红花";
            Content.text = "每次闯关会消耗一定数量的小红花";
        }
        else if (packItem.PackItemType == PackItemType.Diamond)
        {
            Title.text = "钻石";
            Content.text = "可以用来购买游戏里的各种道具";

        }
        else if (packItem.PackItemType == PackItemType.Pet)
        {
            // Pet and pet chip entries look up the pet by PackItemId, not by subtype.
            var petConfig = zoo.GameConfig.Instance.GetPetConfig.GetPetData(packItem.PackItemId);
            Title.text = petConfig.Name;
            Content.text = "小伙伴可以帮助你获得更高的分数，更容易拿到三星哦";
        }
        else if (packItem.PackItemType == PackItemType.ExpChip)
        {
            Title.text = "经验碎片";
            var chipConfig = zoo.GameConfig.Instance.GetChipConfig.GetChipData(packItem.PackItemId);
            // The experience value is appended to the text, so a ProvideExp of 50 ends the line
            // with "增加 50 经验".
            Content.text = "小伙伴升级所需的必须物品。" + "增加 " + chipConfig.ProvideExp + " 经验";

        }
        else if (packItem.PackItemType == PackItemType.PetChip)
        {
            var petConfig = zoo.GameConfig.Instance.GetPetConfig.GetPetData(packItem.PackItemId);
            Title.text = petConfig.Name + "碎片";
            Content.text = "可以用来解锁小伙伴或升星";
        }
        else if (packItem.PackItemType == PackItemType.Gift)
        {
           
            // The gift's contents and name both come from GiftConfig by PackItemId.
            var giftContent = GiftConfig.GetGiftContent(packItem.PackItemId);
            Title.text = GiftConfig.GetGiftName(packItem.PackItemId);

            var PackItemToolTip = Resources.Load<GameObject>("TipSingleItem");

            foreach (var packItemData in giftContent)
            {
                // Each gift entry becomes one TipSingleItem row attached under ContenTable.
                var item = Instantiate(PackItemToolTip);
                var toolItem = item.GetComponent<TipSingleItem>();

                toolItem.UpdateData(packItemData);
                ZooUtils.AttachParent(item, ContenTable.gameObject);
                // Scale and position are reset after attaching; the table's Reposition then lays
                // the rows out.
                item.transform.localScale = new Vector3(1, 1, 1);
                item.transform.localPosition = Vector3.zero;
            }

            // For example, 3 entries with a row prefab height of 60 and a title height of 40 give
            // 220, which ZToolTip turns into 270.
            mHeight = giftContent.Count*PackItemToolTip.GetComponent<UIWidget>().height + Title.height;
            ContenTable.transform.parent.GetComponent<UIWidget>().height = mHeight;

            ContenTable.Reposition();
        }
    }

    public int GetHeight()
    {
        return mHeight;
    }

    /// <summary>
    /// The title defaults to empty. An empty list adds no rows, and the height is then just the
    /// title height.
    /// </summary>
    public void UpdateData(List<PackItem> packItems,string title = "")
    {
        Title.text = title;
        var PackItemToolTip = Resources.Load<GameObject>("TipSingleItem");

        foreach (var packItemData in packItems)
        {
            var item = Instantiate(PackItemToolTip);
            var toolItem = item.GetComponent<TipSingleItem>();

            toolItem.UpdateData(packItemData);
            ZooUtils.AttachParent(item, ContenTable.gameObject);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = Vector3.zero;
        }

        // Uses the same formula as the gift path: 4 rows of 60 under a 40-high title give 280.
        mHeight = packItems.Count*PackItemToolTip.GetComponent<UIWidget>().height + Title.height;
        ContenTable.transform.parent.GetComponent<UIWidget>().height = mHeight;
       
        // Called after all rows are attached so that the table arranges every row at once.
        ContenTable.Reposition();
    }
}
