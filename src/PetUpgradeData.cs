/// <summary>
/// A chip chosen to feed the pet on its detail page.
/// </summary>
public class PetUpgradeData
{
    public zoo.PetChip PetChip { get; private set; }

    public PetUpgradeData(zoo.PetChip petChip)
    {
        PetChip = petChip;
    }
}
