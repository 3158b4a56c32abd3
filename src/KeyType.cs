/// <summary>
/// Key kinds, in the order PurchaseKeyController's sprite list is indexed.
/// </summary>
public enum KeyType
{
    GoldKey,
    SilverKey,
    CopperKey
}
