using UnityEngine;

/// <summary>
/// The bar of hearts, diamonds and coins; its pay buttons hand their currency to mConsumePayClick.
/// </summary>
public class ConsumeUIController : MonoBehaviour
{
    public delegate void ConsumePayClick(ConsumeType type);

    public ConsumePayClick mConsumePayClick;

    public void OnPayClick(ConsumeType type)
    {
        if (mConsumePayClick != null)
        {
            mConsumePayClick(type);
        }
    }
}
