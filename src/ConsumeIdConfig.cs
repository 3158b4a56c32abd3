/// <summary>
/// Static string identifiers for store diamond packs, store gift packs and in-game items, numbered
/// "1" through "14" in declaration order; the fields are neither const nor readonly, so code can
/// reassign them at runtime.
/// </summary>
public class ConsumeIdConfig{

    public static string StoreDiamondOne = "1";

    public static string StoreDiamondTwo = "2";

    public static string StoreDiamondThree = "3";

    public static string StoreDiamondFour = "4";

    public static string StoreGiftOne = "5";

    public static string StoreGiftTwo = "6";

    public static string StoreGiftThree = "7";

    public static string StoreGiftFour = "8";

    public static string StoreGiftFive = "9";

    public static string ItemAdd5Steps = "10";

    public static string ItemDisappear = "11";

    public static string ItemRearrange = "12";

    public static string ItemExchange = "13";

    public static string ItemAddGlasses = "14";

}
