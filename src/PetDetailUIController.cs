/*
 * Drives the pet detail panel: the current pet's name, level, stars, bonus figures and
 * star-upgrade progress, plus levelling up by feeding experience chips. The chips picked for
 * feeding live in PetMainController.PetUpgradeDataList. This panel reads that list to fill its
 * card slots, to enable the upgrade button and to build the level-up request. Upgrade and
 * star-upgrade results arrive as events, which are subscribed only while the panel is enabled. On
 * success the panel reloads the pet, and after a level-up it also clears the chip selection. View
 * refreshes run in a coroutine that waits for the end of the frame.
 */
using spec;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetDetailUIController : CommonAnimationDialog
{
    public UILabel PetName;
    public UISprite PetSprite;
    public UILabel PetLevel;

    public List<GameObject> PetStarLevelList = new List<GameObject>();
    public UILabel PetScoreLabel;
    public UILabel PetCoinLabel;

    public UILabel PetHurtLabel;

    public UILabel PetHurtAdditionLabel;
    public UISprite PetStarUpgradeButton;
    public UILabel PetStarUpgradeLabel;
    public UISlider PetStarUpgradeSlider;

    public UISprite UpgradeButtonSprite;

    public UITable PetStartTable;

    public List<UpgradeExpCard> ExperienceCardList = new List<UpgradeExpCard>();
    public GameObject PetUpgradeEffectObject;
    /// <summary>
    /// Backing field read by every Update* helper. Several of those helpers dereference it without
    /// a null check, so they must only run after it has been set.
    /// </summary>
    private Pet mCurrentPet;

    public Pet CurrentPet
    {
        // The assigned value is not stored; the setter re-reads the pet from Pet.GetCurrentPet().
        // When that returns null, no refresh is started and the old view stays as it was.
        set
        {
            mCurrentPet = Pet.GetCurrentPet();
            if (mCurrentPet == null)
            {
                return;
            }
            StartCoroutine(UpdatePetDetail());
        }

        get { return mCurrentPet; }
    }

    void Start()
    {
        // Every experience card opens the chip chooser page and hides the upgrade effect, so an
        // effect still showing from the last level-up does not carry over.
        foreach (var upgradeExpCard in ExperienceCardList)
        {
            upgradeExpCard.ItemClick = () =>
            {
                FindObjectOfType<PetMainController>().GotoChooseUpgradPage(this.gameObject);
                PetUpgradeEffectObject.SetActive(false);
            };
        }
    }

    /// <summary>
    /// Refilling the cards on each enable picks up chips chosen on the chooser page, because that
    /// page hides this one and later re-enables it.
    /// </summary>
    public override void OnEnable()
    {
        UpdateUpgradeChipPackList();
        zooGame.Instance.EventManager.PetUpgradeComplete += OnPetUpgradeComplete;
        zooGame.Instance.EventManager.PetUpgradeStarComplete += OnPetUpgradeStarComplete;
    }

    /// <summary>
    /// A failure only shows a tip. On success the pet is reloaded so the stars and slider reflect
    /// the new star level.
    /// </summary>
    private void OnPetUpgradeStarComplete(object arg1)
    {
        if (CurrentPet == null)
        {
            return;
        }
        var success = (bool) arg1;
        if (success)
        {
            zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示", "小伙伴升星成功~"));
            CurrentPet = Pet.GetCurrentPet();
        }
        else
        {
            zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示", "小伙伴升星失败，请重试~"));
        }
    }

    /// <summary>
    /// The first slots take chip ids from the shared selection list in order, and the rest show the
    /// empty view. For example, with 3 cards and 1 selected chip, card 0 gets that chip's id and
    /// cards 1 and 2 are emptied. Selections beyond the card count are not shown.
    /// </summary>
    private void UpdateUpgradeChipPackList()
    {
        var petUpgradeDataList = FindObjectOfType<PetMainController>().PetUpgradeDataList;
        UpdateUpgradeButtonState();
        var max = ExperienceCardList.Count;
        var upgradeDataCount = petUpgradeDataList.Count;
        for (int index = 0; index < max; index++)
        {
            if (index < upgradeDataCount)
            {
                ExperienceCardList[index].ExperienceId = petUpgradeDataList[index].PetChip.ChipId;
            }
            else
            {
                ExperienceCardList[index].SetEmptyView();
            }
        }
    }

    /// <summary>
    /// The upgrade button's collider is enabled only while at least one chip is selected, so an
    /// empty selection cannot be clicked.
    /// </summary>
    private void UpdateUpgradeButtonState()
    {
        var petUpgradeDataList = FindObjectOfType<PetMainController>().PetUpgradeDataList;
        ZooUtils.EnableObjectBoxCollider(UpgradeButtonSprite.gameObject, !ZooUtils.IsListEmpty(petUpgradeDataList));
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.PetUpgradeComplete -= OnPetUpgradeComplete;
        zooGame.Instance.EventManager.PetUpgradeStarComplete -= OnPetUpgradeStarComplete;
    }

    /// <summary>
    /// The payload is cast to bool, so the event must fire with a boolean.
    /// </summary>
    private void OnPetUpgradeComplete(object arg1)
    {
        var success = (bool) arg1;
        if (success)
        {
            // Turning the effect off and then on restarts it even when it was still active from an
            // earlier upgrade.
            PetUpgradeEffectObject.SetActive(false);
            PetUpgradeEffectObject.SetActive(true);
            EventExtensions.Fire(zooGame.Instance.EventManager.SoundEvents.PlaySound, VoiceType.UI_stagewin);
            CurrentPet = Pet.GetCurrentPet();
            // The chips were consumed by the upgrade, so the shared selection is emptied before
            // the cards are redrawn as empty slots.
            FindObjectOfType<PetMainController>().PetUpgradeDataList.Clear();
            UpdateUpgradeChipPackList();
        }
        else
        {
            zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示", "小伙伴升级不小心失败了，请重试~"));
        }
    }

    /// <summary>
    /// Refreshes run one frame late, after the end of the current frame. The button state is
    /// refreshed here as well because the selection list may have changed since the panel was
    /// enabled.
    /// </summary>
    private IEnumerator UpdatePetDetail()
    {
        yield return new WaitForEndOfFrame(); ;
        UpdateLabelData();
        UpdateStarLevelData();
        UpdateSlideData();
        UpdateLogoInfo();
        UpdateStarUpgradeInfo();
        UpdateUpgradeButtonState();
    }

    /// <summary>
    /// Star objects with an index below StarLevel are shown and the rest are hidden. For example,
    /// level 2 with five stars shows stars 0 and 1. The table is then repositioned so the visible
    /// stars lay out without gaps.
    /// </summary>
    private void UpdateStarLevelData()
    {
        var level = mCurrentPet.StarLevel;
        for (int index = 0; index < PetStarLevelList.Count; index++)
        {
            PetStarLevelList[index].SetActive(index < level);
        }
        PetStartTable.Reposition();
    }

    /// <summary>
    /// The slider holds owned chips divided by chips needed. For example, 6 owned of 10 needed
    /// gives 0.6 and a label of "6/10".
    /// </summary>
    private void UpdateStarUpgradeInfo()
    {
        if (mCurrentPet == null)
        {
            return;
        }
        var maxChipNumber = CurrentPet.GetUpgradeStarTotlaChipNumber();
        var chipNumber = CurrentPet.GetPetChipNumber();
        PetStarUpgradeSlider.value = (1.0f * chipNumber) / (1.0f * maxChipNumber);
        PetStarUpgradeLabel.text = chipNumber + "/" + maxChipNumber;
        // The button is highlighted only once enough chips are held (ratio of at least 1) and the
        // pet is below its configured maximum star level; in every other case it is greyed.
        if (PetStarUpgradeSlider.value < 1.0f || IsMaxStarLevel())
        {
            ZooUtils.MarkGrey(PetStarUpgradeButton);
        }
        else
        {
            ZooUtils.MarkHighlight(PetStarUpgradeButton);
        }
    }

    /// <summary>
    /// The comparison uses &gt;= so that a level above the configured maximum also counts as maxed.
    /// </summary>
    private bool IsMaxStarLevel()
    {
        var currentStarLevel = mCurrentPet.StarLevel;
        var maxStarLevel = zoo.GameConfig.Instance.StarConfig.GetMaxStarLevel(mCurrentPet.PetId);
        return currentStarLevel >= maxStarLevel;
    }

    private void UpdateLogoInfo()
    {
        if (mCurrentPet == null)
        {
            PetSprite.spriteName = string.Empty;
            return;
        }
        PetSprite.spriteName = ZooUtils.ToPetSpriteName(mCurrentPet.PetId);
        ZooUtils.FitSpriteHeight(PetSprite);
    }

    private void UpdateSlideData()
    {
        if (mCurrentPet == null)
        {
            return;
        }
        PetScoreLabel.text = "+" + mCurrentPet.GetScoreAdditionPercent() + "%";
        PetCoinLabel.text = "+" + mCurrentPet.GetMoneyAdditionPercent(mCurrentPet.CurrentLevel) + "%";
        PetHurtLabel.text = "+" + mCurrentPet.GetCurrentAttack();
        PetHurtAdditionLabel.text = "+" + mCurrentPet.GetAttackAddition();
    }

    private void UpdateLabelData()
    {
        if (mCurrentPet == null)
        {
            PetName.text = string.Empty;
            PetLevel.text = string.Empty;
            return;
        }
        PetName.text = mCurrentPet.GetPetName();
        PetLevel.text = "LV." + mCurrentPet.CurrentLevel + string.Empty;
    }

    /// <summary>
    /// The request is sent only when there is a current pet and at least one chip is selected. The
    /// selection is left in place here and cleared only by the success handler or by OnBackPressed.
    /// </summary>
    public void OnUpgradePet()
    {
        if (CurrentPet == null)
        {
            return;
        }

        var list = FindObjectOfType<PetMainController>().PetUpgradeDataList;
        if (ZooUtils.IsListEmpty(list))
        {
            return;
        }
        var levelUpList = GetPetLevelUpChipList();
        if (ZooUtils.IsListEmpty(levelUpList))
        {
            return;
        }
        zoo.GameNetHandler.Instance.ReqPetLevelUp(mCurrentPet.PetId, levelUpList);
    }

    /// <summary>
    /// Collapses the selection into one entry per chip id with a count. For example, selected chips
    /// 5, 5, 7 become {chip 5 ×2, chip 7 ×1}. Entries keep the order in which each id first
    /// appears.
    /// </summary>
    private List<cspb.PetLevelUpChipInfo> GetPetLevelUpChipList()
    {
        var list = FindObjectOfType<PetMainController>().PetUpgradeDataList;
        List<cspb.PetLevelUpChipInfo> result = new List<cspb.PetLevelUpChipInfo>();
        var max = list.Count;
        for (var index = 0; index < max; index++)
        {
            var petChip = list[index].PetChip;
            var chipIndex = GetPetIndex(petChip.ChipId, result);
            if (chipIndex < 0)
            {
                var chipInfo = new cspb.PetLevelUpChipInfo();
                chipInfo.chip_id = petChip.ChipId;
                chipInfo.chip_num = 1;
                result.Add(chipInfo);
            }
            else
            {
                result[chipIndex].chip_num++;
            }
        }
        return result;
    }
    
    /// <summary>
    /// Linear search over the entries built so far. Returns -1 when the list is empty or the id is
    /// absent, which tells the caller to add a new entry.
    /// </summary>
    private int GetPetIndex(int chipId, List<cspb.PetLevelUpChipInfo> petLevelUpChipInfos)
    {
        if (ZooUtils.IsListEmpty(petLevelUpChipInfos))
        {
            return -1;
        }
        var result = -1;
        var max = petLevelUpChipInfos.Count;
        for (int index = 0; index < max; index++)
        {
            if (petLevelUpChipInfos[index].chip_id == chipId)
            {
                result = index;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// The selection list is cleared on leaving, so the next visit starts with empty card slots.
    /// </summary>
    public void OnBackPressed()
    {
        PetUpgradeEffectObject.SetActive(false);
        gameObject.SetActive(false);
        FindObjectOfType<PetMainController>().BackToPlayPet();
        FindObjectOfType<PetMainController>().PetUpgradeDataList.Clear();
    }

    /// <summary>
    /// Uses the player's CurrentPetId rather than mCurrentPet, and does not check whether the
    /// button is greyed.
    /// </summary>
    public void OnPetStarUpgradeClick()
    {
        zoo.GameNetHandler.Instance.ReqPetStarUp(zooGame.Instance.CurrentPlayer.CurrentPetId);
    }

    /// <summary>
    /// Hides this panel while the exchange tool is open. The close callback re-shows this panel,
    /// and it replaces any callback set earlier by another opener.
    /// </summary>
    public void OnBuyPetButtonClick()
    {
        gameObject.SetActive(false);
        var exchangeToolGo = FindObjectOfType<PetMainController>().ExchangeToolGameObject;
        exchangeToolGo.SetActive(true);
        var exchangeToolController = exchangeToolGo.GetComponent<ExchangeToolController>();
        if (exchangeToolController != null)
        {
            exchangeToolController.ToolCloseCallback = () =>
            {
                gameObject.SetActive(true);
            };
        }
    }
}
