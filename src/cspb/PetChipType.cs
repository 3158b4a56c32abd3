namespace cspb
{
    /// <summary>
    /// Chip kinds of the chip table's ChipType: 0 is an experience card, the rest are pet chips.
    /// </summary>
    public enum PetChipType
    {
        PET_CHIP_TYPE_EXP_CARD = 0
    }
}
