/*
 * Pet home dialog showing the current pet's sprite, name and level, with one fruit display in each
 * fruit slot. Every time the dialog is enabled it redraws both. After its show animation finishes
 * it may start the ClosePlayerPet or ChoosePetButton guide step. The buttons hide this dialog and
 * open the detail, fruit, pack or exchange-tool pages. The exchange tool is given a callback that
 * brings this dialog back when it closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerPetController : CommonAnimationDialog
{
    public GameObject PetDetailGameObject;
    public GameObject FruitDetailGameObject;
    public GameObject PetPackGameObject;
    public GameObject BuyPetGameObject;

    public GameObject PetContainer;
    public UISprite ChoosePetButtonSprite;
    public UISprite UpgradePetButtonSprite;
    public UISprite PetSprite;
    public UILabel PetName;
    public UILabel PetLeve;
    public GameObject ChoosePetButton;

    public GameObject CloseButton;

    public List<GameObject> FruitContainerList = new List<GameObject>();

    /// <summary>
    /// The base OnEnable runs before the data is redrawn, so the dialog's show handling starts
    /// first.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        InitFruitData();
        InitPetData();
    }

    /// <summary>
    /// Guide steps are attached only after the show animation so the highlight targets buttons
    /// already in their final place. The ClosePlayerPet step is shown only when it is the current
    /// step, while ChoosePetButton is shown whenever the guide reports it as needed.
    /// </summary>
    protected override void OnShowFinished()
    {
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.ClosePlayerPet)
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.ClosePlayerPet, CloseButton);
            zooGame.Instance.UserGuideController.ShowLastUIGuide();
        }
        if (zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.ChoosePetButton))
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.ChoosePetButton, ChoosePetButton);
            zooGame.Instance.UserGuideController.ShowLastUIGuide();
        }
    }

    /// <summary>
    /// With no current pet only the sprite is cleared, so the name and level labels keep their
    /// previous text.
    /// </summary>
    private void InitPetData()
    {
        var pet = Pet.GetCurrentPet();
        if (pet == null)
        {
            PetSprite.spriteName = string.Empty;
            return;
        }
        PetSprite.spriteName = ZooUtils.ToPetSpriteName(pet.PetId);
        ZooUtils.FitSpriteHeight(PetSprite);
        PetName.text = pet.GetPetName();
        PetLeve.text = "LV." + pet.CurrentLevel;
    }

    /// <summary>
    /// Every container shows the same fruit, built from dwLevel2 of the current fruit data. Old
    /// children are removed first so repeated enables do not stack fruits. The sprite depth is set
    /// one above the container so it draws in front of it.
    /// </summary>
    private void InitFruitData()
    {
        var firstLevelFruit = FruitConfigDataLoader.GetInstance().GetCurrentFruitData();
        foreach (var fruitContainer in FruitContainerList)
        {
            var fruit = zooGame.Instance.PoolManager.CreateFruitDisplay(firstLevelFruit.dwLevel2);
            ZooUtils.RemoveChildren(fruitContainer);
            ZooUtils.AttachParent(fruit, fruitContainer);
            fruit.GetComponentInChildren<UISprite>().depth = fruitContainer.GetComponent<UIWidget>().depth + 1;
            fruit.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        }
    }

    /// <summary>
    /// The detail panel is activated before CurrentPet is assigned, because the setter starts a
    /// coroutine on that panel.
    /// </summary>
    public void OnPetDetailClick()
    {
        gameObject.SetActive(false);
        PetDetailGameObject.SetActive(true);
        PetDetailUIController petDetailUIController = PetDetailGameObject.GetComponent<PetDetailUIController>();
        if (petDetailUIController != null)
        {
            petDetailUIController.CurrentPet = Pet.GetCurrentPet();
        }
    }

    public void OnFruitDetailClick()
    {
        gameObject.SetActive(false);
        FruitDetailGameObject.SetActive(true);
    }

    /// <summary>
    /// Hides this dialog while the exchange tool is open. The close callback re-shows it and
    /// replaces any callback set earlier by another opener.
    /// </summary>
    public void OnBuyPetClick()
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

    public void OnPetPackClick()
    {
        gameObject.SetActive(false);
        PetPackGameObject.SetActive(true);
    }
}
