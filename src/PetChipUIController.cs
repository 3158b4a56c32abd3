using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chip picker of the pet screens: one item per experience card the player holds. Checked cards go into
/// PetMainController.PetUpgradeDataList, which the detail page's level-up sends.
/// </summary>
public class PetChipUIController : MonoBehaviour
{
    public List<ExpChipItemController> ChipItemList = new List<ExpChipItemController>();

    /// <summary>
    /// The choice starts empty each time; items past the cards held are hidden.
    /// </summary>
    void OnEnable()
    {
        FindObjectOfType<PetMainController>().PetUpgradeDataList.Clear();
        var cards = new List<zoo.PetChip>();
        foreach (var chip in zooGame.Instance.CurrentPlayer.PetChipList)
        {
            for (int i = 0; chip.IsExperienceCard() && i < chip.ChipNum; i++)
            {
                cards.Add(chip);
            }
        }
        for (int index = 0; index < ChipItemList.Count; index++)
        {
            var item = ChipItemList[index];
            item.gameObject.SetActive(index < cards.Count);
            if (index < cards.Count)
            {
                item.ChipToggle.value = false;
                item.PetChip = cards[index];
                item.ItemClick = OnChipClick;
            }
        }
    }

    private void OnChipClick(GameObject target, zoo.PetChip petChip, bool isChecked)
    {
        var list = FindObjectOfType<PetMainController>().PetUpgradeDataList;
        if (isChecked)
        {
            list.Add(new PetUpgradeData(petChip));
        }
        else
        {
            list.Remove(list.Find(data => data.PetChip == petChip));
        }
    }

    public void OnSureClick()
    {
        FindObjectOfType<PetMainController>().GotoPetDetailPage(gameObject);
    }
}
