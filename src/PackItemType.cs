/// <summary>
/// Kinds of pack items; the number names the item's sprite ("PackItem" + number).
/// </summary>
public enum PackItemType
{
    None,
    Item,
    Flower,
    Gold,
    Diamond,
    CopperKey,
    SilverKey,
    GoldKey,
    BearPaw,
    PetChip,
    ExpChip,
    Gift,
    Key,
    Pet
}
