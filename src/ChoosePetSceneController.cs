using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first-pet screen of a new player: one item per pet of the pet table. The chosen pet joins the
/// player's pets as the fighting pet, is reported to the server, and the game goes on to the map.
/// </summary>
public class ChoosePetSceneController : MonoBehaviour
{
    public List<HatchPetItem> HatchPetItemList = new List<HatchPetItem>();

    void Start()
    {
        var configList = zoo.GameConfig.Instance.GetPetConfig.LoadAllPet();
        for (int i = 0; i < HatchPetItemList.Count; i++)
        {
            HatchPetItemList[i].Pet = Pet.ParseFromDeployPet(configList[i]);
            HatchPetItemList[i].itemClick = OnPetChoosed;
        }
        // The guide points at the first item, the default free pet.
        if (zooGame.Instance.UserGuideController.NeedShowUIGuide(zooConst.UIUserGuide.ChooseFirstPet))
        {
            zooGame.Instance.UserGuideController.InitUIGuide(zooConst.UIUserGuide.ChooseFirstPet, HatchPetItemList[0].gameObject);
            zooGame.Instance.UserGuideController.ShowLastUIGuide();
        }
    }

    private void OnPetChoosed(object pet)
    {
        if (zooGame.Instance.UserGuideController.CurrentUiGuideIndex == zooConst.UIUserGuide.ChooseFirstPet)
        {
            zooGame.Instance.UserGuideController.FinishUIGuide(zooConst.UIUserGuide.ChooseFirstPet);
        }
        var firstPet = (Pet)pet;
        zooGame.Instance.CurrentPlayer.AddToPetList(firstPet);
        zooGame.Instance.CurrentPlayer.CurrentPetId = firstPet.PetId;
        zoo.GameNetHandler.Instance.ReqReportPet(firstPet.PetId);
        ZooUtils.PlayOk();
        SceneLoader.Instance.LoadMainScene();
    }
}
