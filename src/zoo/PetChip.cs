using System;

namespace zoo
{
    /// <summary>
    /// Chips the player holds of one kind: a pet's chips (the pet's id) or experience cards.
    /// </summary>
    [Serializable]
    public class PetChip
    {
        public int ChipId { get; set; }
        public int ChipNum { get; set; }
        public int ChipType { get; set; }

        public bool IsExperienceCard()
        {
            return ChipType == (int)cspb.PetChipType.PET_CHIP_TYPE_EXP_CARD;
        }
    }
}
