/// <summary>
/// Messages of the in-app purchase kit.
/// </summary>
public enum IAPMsgType
{
    kIAPPricingDone
}
