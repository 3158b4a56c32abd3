using System.Collections.Generic;

/// <summary>
/// Gift packs: their names and contents. No gift pack is configured, so every pack is empty.
/// </summary>
public class GiftConfig
{
    public static List<PackItem> GetGiftContent(int giftId)
    {
        return new List<PackItem>();
    }

    public static string GetGiftName(int giftId)
    {
        return "礼包" + giftId;
    }
}
