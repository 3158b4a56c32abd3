/*
 * One slot of the exchange grid, showing a prefab for a reward id at 0.6 scale and handling its
 * own selection toggle and tooltip. The first id it is given builds the prefab at once. Later ids
 * are stored and play ExchangeToolAnimation.Switch, whose finish callback, set in Awake, rebuilds
 * the prefab from the stored id. Clicking the slot opens a tooltip for the reward's config entry.
 */
using UnityEngine;
using cspb;

public class ExchangeToolItem : MonoBehaviour
{
    /// <summary>
    /// -1 means no id has been set yet; SetToolId uses this to choose between building directly and
    /// an animated switch.
    /// </summary>
    private int mToolId = -1;
    public UIToggle exchangeToolItemToggle;

    public ExchangeToolAnimation ExchangeToolAnimation;

    

    #region 工具item
    public GameObject ToolContainer; 

    /// <summary>
    /// Sizes a BoxCollider to the widget so the slot receives clicks, and wires the animation
    /// callback that replaces the content with the prefab for the latest mToolId.
    /// </summary>
    void Awake()
    {
        BoxCollider boxCollider = NGUITools.AddMissingComponent<BoxCollider>(gameObject);
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        boxCollider.size = new Vector3(widget.width, widget.height);

        ExchangeToolAnimation.onAnimationFinished = delegate
        {
            ClearItemContent();
            mToolGameObject = GetExchangeTooItemById(mToolId);
            if (mToolGameObject != null)
            {
                ZooUtils.AttachParent(mToolGameObject, ToolContainer);
                mToolGameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
        };
    }
    public void SetToolId(int toolId)
    {
        if (mToolId < 0)
        {
            mToolId = toolId;
            ClearItemContent();
            mToolGameObject = GetExchangeTooItemById(toolId);
            if (mToolGameObject != null)
            {
                ZooUtils.AttachParent(mToolGameObject, ToolContainer);
                mToolGameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
        }
        else
        {
            mToolId = toolId;
            ExchangeToolAnimation.Switch();
        }
    }

   /// <summary>
   /// Same lookup as the dialog's GetExchangeItemById; it returns null for element types not
   /// listed, and callers then attach no content.
   /// </summary>
   private GameObject GetExchangeTooItemById(int toolId)
    {
        GameObject exchangeItem = null;
        deploy.RANDOMGOODS  randomGoodConfig = zoo.GameConfig.Instance.RandomGoodsDataConfig.GetRandomGoodsData(toolId);
        switch (randomGoodConfig.ElementType)
        {
            case ElementType.rPet:
                exchangeItem = GetPetItem(randomGoodConfig.SubId);
                break;
            case ElementType.rChip:
                deploy.CHIP chipConfig = zoo.GameConfig.Instance.GetChipConfig.GetChipData(randomGoodConfig.SubId);
                if (chipConfig.ChipType == (int)PetChipType.PET_CHIP_TYPE_EXP_CARD)
                {
                    exchangeItem = GetExpChipItem(randomGoodConfig.SubId);
                }
                else
                {
                    exchangeItem = GetPetChipItem(randomGoodConfig.SubId);
                }
                break;

            case ElementType.rDiamond:
                exchangeItem = GetDiamondItem(randomGoodConfig.Num);
                break;
            case ElementType.rGold:
                exchangeItem = GetGoldItem(randomGoodConfig.Num);
                break;
            case ElementType.rFlower:
                exchangeItem = GetFlowerItem(randomGoodConfig.Num);
                break;
            case ElementType.rItem:
                exchangeItem = GetToolItem(randomGoodConfig.SubId);
                break;
        }
        return exchangeItem;
    }

    #region 获取奖品图片

    private GameObject GetPetItem(int petId)
    {
        GameObject prefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Pet/PetItem")) as GameObject;
        ExchangePetItem petItem = prefab.GetComponent<ExchangePetItem>();
        if (petItem != null)
        {
            petItem.SetPetId(petId);
        }
        return prefab;
    }

    private GameObject GetPetChipItem(int chipId)
    {
        GameObject prefab = Instantiate(Resources.Load("Prefabs/PackItem/PetChip/PetChip")) as GameObject;
        PetChipController chipController = prefab.GetComponent<PetChipController>();
        if (chipController != null)
        {
            chipController.PetChipId = chipId;
        }
        return prefab;
    }

    private GameObject GetExpChipItem(int expId)
    {
        GameObject itemPrefab = Instantiate(Resources.Load("Prefabs/PackItem/ExpChip/ExperenceCard")) as GameObject;
        ExperienceCard experienceCard = itemPrefab.GetComponent<ExperienceCard>();
        if (experienceCard != null)
        {
            experienceCard.ExperienceCardId = expId;
        }
        return itemPrefab;
    }

    private GameObject GetGoldItem(int number)
    {
        GameObject goldPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Gold/Gold")) as GameObject;
        ExchangeConsumeItem consumeItem = goldPrefab.GetComponent<ExchangeConsumeItem>();
        if (consumeItem != null)
        {
            consumeItem.ConsumeNumber = number;
        }
        return goldPrefab;
    }

    private GameObject GetFlowerItem(int number)
    {
        GameObject resultPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Flower/Flower")) as GameObject;
        ExchangeConsumeItem consumeItem = resultPrefab.GetComponent<ExchangeConsumeItem>();
        if (consumeItem != null)
        {
            consumeItem.ConsumeNumber = number;
        }
        return resultPrefab;
    }

    private GameObject GetDiamondItem(int number)
    {
        GameObject diamondPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Diamond/Diamond")) as GameObject;
        ExchangeConsumeItem consumeItem = diamondPrefab.GetComponent<ExchangeConsumeItem>();
        if (consumeItem != null)
        {
            consumeItem.ConsumeNumber = number;
        }
        return diamondPrefab;
    }

    private GameObject GetToolItem(int toolId)
    {
        GameObject resultPrefab = Instantiate(Resources.Load("Prefabs/ExchangedGoods/Item/" + toolId)) as GameObject;
        return resultPrefab;
    }

    #endregion
    GameObject mToolGameObject;


    /// <summary>
    /// Destroys the current content immediately; the field keeps the destroyed reference, which
    /// Unity compares equal to null.
    /// </summary>
    public void ClearItemContent()
    {
        if (mToolGameObject != null)
        {
            GameObject.DestroyImmediate(mToolGameObject);
        }
    }
    #endregion


    public void SetItemToggle(bool toogle)
    {
        if (exchangeToolItemToggle.value == toogle)
        {
            return;
        }
        exchangeToolItemToggle.value = toogle;
    }


    #region 点击显示界面
    /// <summary>
    /// Unchecks the slot's toggle, then opens a tooltip anchored to this slot built from the
    /// reward's pack-item type, SubId and Num.
    /// </summary>
    void OnClick()
    {
        exchangeToolItemToggle.value = false;
        deploy.RANDOMGOODS tempGood = zoo.GameConfig.Instance.RandomGoodsDataConfig.GetRandomGoodsData(mToolId);
        ZToolTip.GetInstance().AddToolTipItem(new PackItem(ZooUtils.GetPackItemType(tempGood), tempGood.SubId, tempGood.Num), base.gameObject);
    }
    #endregion
}
