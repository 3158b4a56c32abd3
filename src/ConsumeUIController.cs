using UnityEngine;

/// <summary>
/// The bar of hearts, diamonds and coins: it shows the player's numbers and its pay buttons hand their
/// currency to mConsumePayClick.
/// </summary>
public class ConsumeUIController : MonoBehaviour
{
    public delegate void ConsumePayClick(ConsumeType type);

    public ConsumePayClick mConsumePayClick;

    public UILabel HeartNumber;

    public UILabel DiamondNumber;

    public UILabel CoinNumber;

    void OnEnable()
    {
        zooGame.Instance.EventManager.UserConsumeGoodChanged += OnConsumeGoodChanged;
        OnConsumeGoodChanged(null, null);
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.UserConsumeGoodChanged -= OnConsumeGoodChanged;
    }

    private void OnConsumeGoodChanged(object type, object number)
    {
        zoo.Player player = zooGame.Instance.CurrentPlayer;
        HeartNumber.text = player.HeartNumber.ToString();
        DiamondNumber.text = player.DiamondNumber.ToString();
        CoinNumber.text = player.CoinNumber.ToString();
    }

    public void OnPayClick(ConsumeType type)
    {
        if (mConsumePayClick != null)
        {
            mConsumePayClick(type);
        }
    }
}
