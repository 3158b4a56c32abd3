/*
 * Runs the pet nest carousel, where the player browses every configured pet, unlocks locked ones
 * with diamonds and picks the pet to fight with. On enable it builds mPetList in config order,
 * using the player's own Pet object wherever one is owned. It then fills one container per pet
 * and, a frame later, centres the carousel on the current pet. CenterIndex is the shared position
 * used by Next, Pre, swipe handling, the info panel and the unlock and submit actions. For that
 * reason mPetList, mChildList and PetItemContainerList are indexed in parallel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PetNestUIController : CommonAnimationDialog
{
    public UIGrid UiGrid;

    public List<PetChooseItem> mChildList = new List<PetChooseItem>();

    public UICenterOnChild UiCenterOnChild;

    public UILabel CurrentPetName;

    public List<GameObject> PetItemContainerList = new List<GameObject>();

    /// <summary>
    /// Index into mPetList and mChildList of the pet shown in the centre. Next and Pre keep it
    /// between 0 and mChildCount - 1.
    /// </summary>
    private int CenterIndex = 0;

    private int mChildCount;

    private List<Pet> mPetList = new List<Pet>();

    public GameObject UnLockGameObject;

    public GameObject SureGameObject;

    public GameObject UnLockConditionContainer;

    public UILabel UnLockDiamondNumber;

    public UILabel PetChipNeedCondition;

    public UILabel PetChipNumber;

    public GameObject PetDataContainer;

    public StarLevelController PetStarLevel;

    public UILabel PetLevel;

    public GameObject DiamondUnlockCondition;

    public UITable UnLockConditionTable;

    public GameObject PreButton;

    public GameObject NextButton;

    /// <summary>
    /// The order matters here. mChildCount must be set before Next and Pre use it, and mPetList
    /// must be rebuilt before InitPetItem reads it. Centring is deferred to a coroutine so it runs
    /// after layout.
    /// </summary>
    public override void OnEnable()
    {
        mChildCount = mChildList.Count;
        InitPetList();
        InitPetItem();
        StartCoroutine(InitCenterChild());
    }

    /// <summary>
    /// Walks the config list rather than the player's list, so every configured pet appears in
    /// config order. For example, if the config holds pets 1, 2 and 3 and the player owns 2, the
    /// result is a config-built Pet, the owned Pet for 2, and a config-built Pet.
    /// </summary>
    private void InitPetList()
    {
        var result = new List<Pet>();
        var petList = zooGame.Instance.CurrentPlayer.PetList;
        var configList = zoo.GameConfig.Instance.GetPetConfig.LoadAllPet();
        foreach (var petConfig in configList)
        {
            if (!IsInPetList(petConfig.PetId))
            {
                var pet = Pet.ParseFromDeployPet(petConfig);
                result.Add(pet);
            }
            else
            {
                foreach (var pet in petList)
                {
                    if (pet.PetId == petConfig.PetId)
                    {
                        result.Add(pet);
                        break;
                    }
                }
            }
        }
        mPetList.Clear();
        // The list is replaced with the freshly built one. LaterInit then sets up the close guide
        // a frame later.
        mPetList = result;
        StartCoroutine(LaterInit());
    }

    /// <summary>
    /// Index i of mPetList is placed into PetItemContainerList[i], so there must be at least as
    /// many containers as pets. Each container's old children are removed first, so re-enabling
    /// does not stack duplicates.
    /// </summary>
    private void InitPetItem()
    {
        for (int i = 0; i < mPetList.Count; i++)
        {
            int petId = mPetList[i].PetId;
            var goPetItem = zooGame.Instance.PoolManager.CreateChoosePetItem((uint)petId);
            ZooUtils.RemoveChildren(PetItemContainerList[i].gameObject);
            ZooUtils.AttachParent(goPetItem, PetItemContainerList[i].gameObject);
            goPetItem.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
    }

    private IEnumerator LaterInit()
    {
        yield return new WaitForEndOfFrame();
        if (PetItemContainerList.Count > 0 && zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.CloseChoosePet))
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.CloseChoosePet, SureGameObject);
            // The guide is shown with a 0.2-second delay on the main thread.
            zoo.Loom.QueueOnMainThread(() =>
            {
                zooGame.Instance.UserGuideController.ShowLastUIGuide();
            }, 0.2f);
        }
    }

    private bool IsInPetList(int petId)
    {
        var petList = zooGame.Instance.CurrentPlayer.PetList;
        for (var index = 0; index < petList.Count; index++)
        {
            if (petId == petList[index].PetId)
            {
                return true;
            }
        }
        return false;
    }

    public void OnSureButtoClick()
    {
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.CloseChoosePet)
        {
            zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.CloseChoosePet);
        }
        OnBackPressed();
    }

    public void OnBackPressed()
    {
        gameObject.SetActive(false);
        FindObjectOfType<PetMainController>().BackToPlayPet();
    }

    /// <summary>
    /// Assumes pet ids start at 1 and match carousel positions. Current pet id 3 gives CenterIndex
    /// 2, and an id of 0 or below falls back to index 0. A second end-of-frame wait lets the
    /// centring start before the info panel is filled.
    /// </summary>
    IEnumerator InitCenterChild()
    {
        yield return new WaitForEndOfFrame(); ;
        int currentPetId = zooGame.Instance.CurrentPlayer.CurrentPetId;
        if (currentPetId <= 0)
        {
            CenterIndex = 0;
        }
        else
        {
            CenterIndex = (currentPetId - 1);
        }

        UiCenterOnChild.CenterOn(mChildList[CenterIndex].transform);
        mChildList[CenterIndex].MoveToCenter();
        yield return new WaitForEndOfFrame();
        InitPetData();
    }
    /// <summary>
    /// At the last item the Next button is hidden and nothing moves. One step before the last
    /// (CenterIndex &gt;= mChildCount - 2) the button is hidden pre-emptively because the move
    /// lands on the end. For example, with five items and CenterIndex 3, Next hides itself and
    /// moves to 4.
    /// </summary>
    public void Next()
    {
        Debug.LogWarning("Next");
        if (CenterIndex >= mChildCount - 1)
        {
            Debug.LogWarning("CurrentIndex >= mChildCount-1");
            NextButton.gameObject.SetActive(false);
            return;
        }
        if (CenterIndex >= mChildCount - 2)
        {
            NextButton.SetActive(false);
        }
        else
        {
            NextButton.SetActive(true);
        }
        PreButton.SetActive(true);
        ZooUtils.PlayOk();
        InitState(CenterIndex, CenterIndex + 1);

        CenterIndex++;
        int index = CenterIndex % mChildCount;
        UiCenterOnChild.CenterOn(mChildList[index].transform);
        InitPetData();
    }
    /// <summary>
    /// The current child plays its move-out and the target its move-in before CenterIndex changes.
    /// </summary>
    private void InitState(int current, int next)
    {
        mChildList[current].MoveOutCenter();
        mChildList[next].MoveToCenter();
    }
    /// <summary>
    /// Mirror of Next. At index 0 it only hides Pre. From index 1 it hides Pre before stepping to
    /// 0, and it always re-shows Next because moving back leaves room ahead. Centring here goes
    /// through the UIGrid's child list rather than mChildList.
    /// </summary>
    public void Pre()
    {
        if (CenterIndex <= 0)
        {
            PreButton.SetActive(false);
            return;
        }
        NextButton.SetActive(true);
        if (CenterIndex <= 1)
        {
            PreButton.SetActive(false);
        }
        else
        {
            PreButton.SetActive(true);
        }
        ZooUtils.PlayOk();
        InitState(CenterIndex, CenterIndex - 1);

        CenterIndex--;
        int index = CenterIndex % mChildCount;
        UiCenterOnChild.CenterOn(UiGrid.GetChildList()[index]);
        InitPetData();
    }

    /// <summary>
    /// Owned, activated pets show the star and level data and the Sure button. Locked pets show the
    /// unlock panel instead. The diamond option is enabled only when the unlock price is above 0.
    /// For example, a pet needing 10 chips with 4 owned shows "[4/10]".
    /// </summary>
    private void InitPetData()
    {
        var pet = mPetList[CenterIndex];
        CurrentPetName.text = pet.GetPetName();
        if (pet.IsActived())
        {
            SureGameObject.SetActive(true);
            UnLockGameObject.SetActive(false);
            UnLockConditionContainer.SetActive(false);
            PetDataContainer.gameObject.SetActive(true);
            PetStarLevel.StarLevel = pet.StarLevel;
            PetLevel.text = "LV." + pet.CurrentLevel;
        }
        else
        {
            SureGameObject.SetActive(false);
            UnLockGameObject.SetActive(true);
            UnLockConditionContainer.SetActive(true);
            PetDataContainer.gameObject.SetActive(false);
            if (pet.GetUnlockDiamondNumber() > 0)
            {
                ZooUtils.MarkEnable(UnLockGameObject.GetComponent<UISprite>());
                DiamondUnlockCondition.SetActive(true);
                UnLockDiamondNumber.text = pet.GetUnlockDiamondNumber() + string.Empty;
            }
            else
            {
                ZooUtils.MarkDisable(UnLockGameObject.GetComponent<UISprite>());
                DiamondUnlockCondition.SetActive(false);
            }
            var maxChipNumber = pet.GetUpgradeStarTotlaChipNumber();
            var chipNumber = pet.GetPetChipNumber();
            PetChipNeedCondition.text = "集齐" + maxChipNumber + "个碎片开启";
            PetChipNumber.text = "[" + chipNumber + "/" + maxChipNumber + "]";
        }
    }

    Vector3 startVerVector3;
    private bool IsStart = false;

    /// <summary>
    /// A drag counts as a swipe only when its horizontal distance exceeds its vertical distance and
    /// is more than 50 pixels. Dragging left moves to Next and dragging right to Pre. For example,
    /// a press at x 300 and release at x 200 with a y change of 20 triggers Next.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startVerVector3 = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Vector3 endVector3 = Input.mousePosition;
            if (System.Math.Abs(startVerVector3.x - endVector3.x) < System.Math.Abs(startVerVector3.y - endVector3.y))
            {
                return;
            }
            if (System.Math.Abs(startVerVector3.x - endVector3.x) <= 50)
            {
                return;
            }
            if ((startVerVector3.x - endVector3.x) > 0)
            {
                Next();
            }
            else
            {
                Pre();
            }
        }
    }

    /// <summary>
    /// Does nothing for pets with no diamond price. After a successful purchase, a new Pet with
    /// this id and a second argument of 1 is added to the player's list. The panel is then redrawn
    /// and the unlock is reported with ReqReportPet. A failed purchase changes nothing.
    /// </summary>
    public void UnlockPet()
    {
        Pet mPet = mPetList[CenterIndex];
        if (mPet.GetUnlockDiamondNumber() <= 0)
        {
            return;
        }
        zooGame.Instance.Buy(ConsumeType.DIAMOND, mPet.GetUnlockDiamondNumber(), (result) =>
        {
            if (result)
            {
                var mCurrentPet = new Pet(mPet.PetId, 1);
                zooGame.Instance.CurrentPlayer.AddToPetList(mCurrentPet);
                InitPetData();
                zoo.GameNetHandler.Instance.ReqReportPet(mCurrentPet.PetId);
            }
        });
    }
    /// <summary>
    /// Only pets the player owns can be made current. Firing CurrentPetChanged lets listeners such
    /// as PetUIController refresh the pet name and level. Choosing a locked pet finishes the guide
    /// step but keeps the nest open.
    /// </summary>
    public void SubmitFightPet()
    {
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.CloseChoosePet)
        {
            zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.CloseChoosePet);
        }
        var selectedPet = mPetList[CenterIndex];
        if (IsInPetList(selectedPet.PetId))
        {
            zooGame.Instance.CurrentPlayer.CurrentPetId = selectedPet.PetId;
            EventExtensions.Fire(zooGame.Instance.EventManager.CurrentPetChanged);
            OnBackPressed();
        }
    }
}
