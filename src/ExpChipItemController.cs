/*
 * Displays one pet chip as a selectable list item. Assigning PetChip stores the chip and refreshes
 * its "+N" experience label. A click passes this item, the chip and the toggle's current state to
 * the OnItemClick handler, if one is set.
 */
using UnityEngine;

public class ExpChipItemController : MonoBehaviour
{
    public delegate void OnItemClick(GameObject target, zoo.PetChip petChip, bool isChecked);

    public UILabel ChipExperience;

    public UIToggle ChipToggle;

    private zoo.PetChip mPetChip;

    public zoo.PetChip PetChip
    {
        get { return mPetChip; }
        // Setting the chip refreshes the label straight away, so callers do not need to call
        // UpdateValues themselves.
        set
        {
            mPetChip = value;
            UpdateValues();
        }
    }

    public OnItemClick itemClick;

    public OnItemClick ItemClick
    {
        get { return itemClick; }
        set { itemClick = value; }
    }

    /// <summary>
    /// A null chip, or a chip that is not an experience card, leaves the label unchanged rather
    /// than clearing it.
    /// </summary>
    public void UpdateValues()
    {
        if (mPetChip == null || !mPetChip.IsExperienceCard())
        {
            return;
        }
        var experience = GetExperience();
        ChipExperience.text = "+" + experience;
    }

    /// <summary>
    /// Reads ProvideExp from the chip's config entry. It falls back to 100 when GetChipData finds
    /// no entry.
    /// </summary>
    private int GetExperience()
    {
        var chip = zoo.GameConfig.Instance.GetChipConfig.GetChipData(PetChip.ChipId);
        if (chip != null)
        {
            return chip.ProvideExp;
        }
        return 100;
    }

    void OnClick()
    {
        if (itemClick != null)
        {
            itemClick(gameObject, mPetChip, ChipToggle.value);
        }
    }
}
