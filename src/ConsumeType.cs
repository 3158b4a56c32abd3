/// <summary>
/// What the player spends or receives; handlers get it boxed and unbox it as an int.
/// </summary>
public enum ConsumeType
{
    DIAMOND,
    HEART,
    COIN,
    GOLDKEY,
    SILVERKEY,
    COPPERKEY
}
