using System;
using UnityEngine;

/// <summary>
/// A pet to choose on the first-pet screen; tapping it hands its pet to itemClick.
/// </summary>
public class HatchPetItem : MonoBehaviour
{
    public UISprite PetSprite;

    public Action<object> itemClick;

    private Pet mPet;

    public Pet Pet
    {
        get { return mPet; }
        set
        {
            mPet = value;
            PetSprite.spriteName = ZooUtils.ToPetSpriteName(value.PetId);
        }
    }

    void OnClick()
    {
        if (itemClick != null)
        {
            itemClick(mPet);
        }
    }
}
