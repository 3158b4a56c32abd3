/*
 * Hub for the pet screens. It keeps references to each page's GameObject and switches pages by
 * deactivating one and activating another. Pages find it with FindObjectOfType to navigate and to
 * share PetUpgradeDataList, the list of chips selected for feeding. Some transitions also finish a
 * user-guide step when that step is the one in progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetMainController : CommonAnimationDialog
{
    public GameObject PlayPetGameObject;
    public GameObject PetDetailGameObject;
    public GameObject FruitDetailGameObject;
    public GameObject PetPackGameObject;
    public GameObject BuyPetGameObject;
    public GameObject PetChipGameObject;
    public GameObject ExchangeToolGameObject;
    public GameObject CloseButton;

    /// <summary>
    /// Written by the chip chooser and read by PetDetailUIController. It persists across page
    /// switches until a successful level-up or leaving the detail page clears it.
    /// </summary>
    public List<PetUpgradeData> PetUpgradeDataList = new List<PetUpgradeData>();

    /// <summary>
    /// Only re-activates the play page. The caller is responsible for hiding its own page.
    /// </summary>
    public void BackToPlayPet()
    {
        PlayPetGameObject.SetActive(true);
    }

    public void GotoPetDetail()
    {
        PlayPetGameObject.SetActive(false);
        PetDetailGameObject.SetActive(true);
        ZooUtils.PlayOk();
    }

    public void GotoFruitDetail()
    {
        PlayPetGameObject.SetActive(false);
        FruitDetailGameObject.SetActive(true);
    }

    public void GotoPetDetailPage(GameObject fromPage)
    {
        fromPage.SetActive(false);
        PetDetailGameObject.SetActive(true);
    }

    /// <summary>
    /// Completes the ChoosePetButton guide step only when it is the step in progress, so opening
    /// the nest at other times leaves the guide untouched.
    /// </summary>
    public void GotoPetPack()
    {
        PlayPetGameObject.SetActive(false);
        PetPackGameObject.SetActive(true);
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.ChoosePetButton)
        {
            zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.ChoosePetButton);
        }
    }

    public void GotoBuyPet()
    {
        PlayPetGameObject.SetActive(false);
        BuyPetGameObject.SetActive(true);
    }

    /// <summary>
    /// Finishes the ClosePlayerPet guide step first, if it is current, and then hides the dialog.
    /// </summary>
    public void ExitPetPage()
    {
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.ClosePlayerPet)
        {
            zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.ClosePlayerPet);
        }
        OnHideDialog();
    }

    /// <summary>
    /// Hides the calling page, which for the detail page triggers its OnDisable unsubscribe, and
    /// then shows the chip chooser.
    /// </summary>
    public void GotoChooseUpgradPage(GameObject from)
    {
        from.SetActive(false);
        PetChipGameObject.SetActive(true);
    }

    public void GotoTenRandomPetPage(List<int> result, GameObject o)
    {
        o.SetActive(false);
    }

    public void BackToHatchPage(GameObject o)
    {
        o.SetActive(false);
        BuyPetGameObject.SetActive(true);
    }

    public void GotoOneRandomPetPage(List<int> result, GameObject o)
    {
        o.SetActive(false);
    }
}
