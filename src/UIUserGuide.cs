/*
 * Overlay for tutorial steps on menu screens. The controller sets CurrentButton and CurrentGuide
 * before ShowGuide runs. ShowGuide fades the overlay in and picks a text and position by
 * CurrentGuide. When a target button is set, it also places a copy of that button on ButtonPanel
 * at the button's world position. Without a target, the tip label is shown and a background click
 * finishes the step. EndUserGuide removes the copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIUserGuide : MonoBehaviour
{
    public TweenAlpha Tween;
    public UISprite PetSprite;
    public UILabel GuideTextLabel;
    public UIWidget GuideContainer;
    public GameObject ButtonPanel;
    public UILabel TipLabel;

    private GameObject mClonedGameObject;

    public GameObject CurrentButton { get; set; }
    public int CurrentGuide { get; set; }

    /// <summary>
    /// The pet sprite and text box stay hidden until ShowGuide, and stay hidden for a CurrentGuide
    /// that has no text.
    /// </summary>
    void Awake()
    {
        PetSprite.gameObject.SetActive(false);
        GuideContainer.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowGuide()
    {
        Tween.PlayForward();

        ZooUtils.InitNpcSprite(PetSprite);
        InitUserGuideText();

        if (CurrentButton == null)
        {
            TipLabel.gameObject.SetActive(true);
        }
    }

    private void InitUserGuideText()
    {
        GuideTextLabel.gameObject.SetActive(true);
        PetSprite.gameObject.SetActive(true);
        GuideContainer.gameObject.SetActive(true);

        if (CurrentGuide == zooConst.UIUserGuide.Stage1ClickBack)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 200);
            GuideTextLabel.text = "点击返回游戏";
        }
        else if (CurrentGuide == zooConst.UIUserGuide.NpcGoAway)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 400);
            GuideTextLabel.text = "片场有事，我先走了！记得来石屋找我哦";
        }
        else if (CurrentGuide == zooConst.UIUserGuide.ExchangeTool)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 400);
            GuideTextLabel.text = "点击兑换金钥匙";
        }

        else if (CurrentGuide == zooConst.UIUserGuide.ExchangeGoldKey)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 150);
            GuideTextLabel.text = "点击兑换一次，这次是免费送的哟";
        }
        else if (CurrentGuide == zooConst.UIUserGuide.CloseExchange)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 400);
            GuideTextLabel.text = "点击关闭钥匙兑换";
        }
        else if (CurrentGuide == zooConst.UIUserGuide.ClickPet)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 150);
            GuideTextLabel.text = "点击进入石屋，寻找我刚获得的小伙伴";
        }

        else if (CurrentGuide == zooConst.UIUserGuide.ChoosePetButton)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 150);
            GuideTextLabel.text = "点击更换伙伴";
        }
        else if (CurrentGuide == zooConst.UIUserGuide.ChooseFirstPet)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 100);
            GuideTextLabel.text = "选择皓皓";
        }
        else if (CurrentGuide == zooConst.UIUserGuide.CloseChoosePet)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 150);
            GuideTextLabel.text = "点击确定选择皓皓";
        }
        else if (CurrentGuide == zooConst.UIUserGuide.ClosePlayerPet)
        {
            GuideContainer.transform.localPosition = new Vector3(0, 400);
            GuideTextLabel.text = "点击关闭石屋";
        }
        else
        {
            // An index matching none of the branches hides the text, pet and box again; UpButton
            // below still copies any target button.
            GuideTextLabel.gameObject.SetActive(false);
            PetSprite.gameObject.SetActive(false);
            GuideContainer.gameObject.SetActive(false);
        }

        UpButton();
    }

    /// <summary>
    /// The copy is deactivated after AttachToButtonPanel zeroes its position. LaterReposition then
    /// moves it to the source's world position at the end of the frame before showing it, so it
    /// never appears at the panel origin.
    /// </summary>
    private void UpButton()
    {
        if (CurrentButton == null)
        {
            return;
        }

        mClonedGameObject = GameObject.Instantiate(CurrentButton);
        HandleSpecial();
        AttachToButtonPanel(mClonedGameObject);
        mClonedGameObject.SetActive(false);

        StartCoroutine(LaterReposition());
    }

    /// <summary>
    /// For ChooseFirstPet, the source's itemClick and Pet are copied onto the clone's HatchPetItem;
    /// if the source has no HatchPetItem, the clone is left as instantiated.
    /// </summary>
    private void HandleSpecial()
    {
        if (CurrentGuide == zooConst.UIUserGuide.ChooseFirstPet)
        {
            HatchPetItem item = CurrentButton.GetComponent<HatchPetItem>();
            if (item)
            {
                HatchPetItem clonedItem = mClonedGameObject.GetComponent<HatchPetItem>();
                clonedItem.itemClick = item.itemClick;
                clonedItem.Pet = item.Pet;
            }
        }
    }

    IEnumerator LaterReposition()
    {
        yield return new WaitForEndOfFrame();
        mClonedGameObject.SetActive(true);
        mClonedGameObject.transform.position = CurrentButton.transform.position;
    }

    private void AttachToButtonPanel(GameObject go)
    {
        go.transform.parent = ButtonPanel.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1, 1, 1);
    }

    public void EndUserGuide()
    {
        if (mClonedGameObject != null)
        {
            GameObject.DestroyImmediate(mClonedGameObject);
        }

        gameObject.SetActive(false);
        CurrentButton = null;
    }

    public void OnBgClick()
    {
        // A background click finishes a step only when the step has no target button.
        // FinishUIGuide closes this overlay before BackToMainMap fires.
        if (CurrentButton != null)
        {
            return;
        }

        zooGame.Instance.UserGuideController.FinishUIGuide(CurrentGuide);
        zooGame.Instance.EventManager.BackToMainMap.Fire();
    }
}
