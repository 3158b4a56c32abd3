using UnityEngine;

/// <summary>
/// The store: real-money goods, bought through the device's billing; the goods are credited only when
/// the billing answers paid (AndroidInterfaceController.BuyGoodsCallback).
/// </summary>
public class StoreUIController : CommonAnimationDialog
{
    public delegate void OnStoreClosed();

    public OnStoreClosed StoreClosed;

    /// <summary>
    /// The currency the store was opened for.
    /// </summary>
    public ConsumeType ConsumeType { get; set; }

    /// <summary>
    /// A goods button: its consume id from ConsumeIdConfig.
    /// </summary>
    public void Buy(string consumeId)
    {
        AndroidInterfaceController.Current.BuyGoods(consumeId, 1);
    }

    public void Close()
    {
        OnHideDialog();
        if (StoreClosed != null)
        {
            StoreClosed();
            StoreClosed = null;
        }
    }
}
