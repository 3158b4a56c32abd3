/*
 * Main pet screen showing the current pet's name and level and the fruit's attack, level and
 * upgrade cost. When the fruit is below its maximum level, the next level's attack, level and cost
 * are shown too. Start caches the player and fills both views. The pet view is refreshed again
 * whenever CurrentPetChanged fires while the screen is enabled. Upgrading the fruit spends coins
 * locally, raises the player's fruit level, redraws and broadcasts the new coin total. Other
 * buttons open the hatch, nest or detail pages, or load the main scene.
 */
using UnityEngine;
using cspb;
using zoo;

public class PetUIController : MonoBehaviour {
	public GameObject HatchPetGameObject;

    public GameObject PetNestGameObject;

    public GameObject PetDetailGameObject;

	public UISprite CurrentPetSprite;

	public UILabel CurrentPetLevel;

	public UILabel CurrentPetHurt;

	public UISprite NextLevelPetSprite;

	public UILabel NextLevelPetLevel;

	public UILabel NextLevelPetHurt;

	public UILabel UpgradNextLevelCoin;

	public UIWidget NextLevelContainer;

	public UISprite UpgradeSprite;

	public UIWidget TopLevelContainer;

    public UILabel PetName;

    public UILabel PetLevel;

	public ConsumeUIController ConsumeUiController;

	private static ConsumeUIController.ConsumePayClick sConsumePayClick = null;

	private Fruit CurrentLevelFruit;

	private Fruit NextLevelFruit;

	private Player CurrentPlayer;
	// Use this for initialization
	void Start () {
		// Any pay click on the consume bar opens the store for that currency type.
		ConsumeUiController.mConsumePayClick = delegate(ConsumeType type) {
			zooGame.Instance.ShowStore(type);
		};
		CurrentPlayer = zooGame.Instance.CurrentPlayer;
		UpdateFruitData();
		UpdatePetData();
	}

    /// <summary>
    /// Subscription follows the enabled state, so the handler is removed whenever the screen is
    /// disabled and is not left attached.
    /// </summary>
    void OnEnable()
    {
        zooGame.Instance.EventManager.CurrentPetChanged += OnCurrentPetChanged;
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.CurrentPetChanged -= OnCurrentPetChanged;
    }

    void OnCurrentPetChanged()
    {
        UpdatePetData();
    }

    private void UpdatePetData()
    {
        var currentPet = Pet.GetCurrentPet();
        if (currentPet == null)
        {
            return;
        }
        PetName.text = currentPet.GetPetName();
        PetLevel.text = "Lv." + currentPet.CurrentLevel;
    }

    /// <summary>
    /// At max level the top-level container replaces the next-level container, and NextLevelFruit
    /// is not reloaded. Otherwise the next level's config is loaded and shown.
    /// </summary>
    private void InitFruit(int currentLevel)
	{
		bool isMaxLevel = FruitConfigDataLoader.GetInstance().IsMaxLevel(currentLevel);
		CurrentLevelFruit = FruitConfigDataLoader.GetInstance().GetFruitConfigByLevel(currentLevel);
		UpdateCurrentFruit(CurrentLevelFruit);
		if(isMaxLevel)
		{
			TopLevelContainer.gameObject.SetActive(true);
            NextLevelContainer.gameObject.SetActive(false);
		}
		else
		{
			TopLevelContainer.gameObject.SetActive(false);
			NextLevelFruit = FruitConfigDataLoader.GetInstance().GetFruitConfigByLevel(currentLevel + 1);
			UpdateNextLevelFruit(NextLevelFruit);
		}
	}

	private void UpdateCurrentFruit(Fruit fruit)
	{
		CurrentPetHurt.text = fruit.dwAttack + string.Empty;
		CurrentPetLevel.text = fruit.dwLevel + string.Empty;
	}

	private void UpdateNextLevelFruit(Fruit fruit)
	{
		NextLevelPetHurt.text = fruit.dwAttack + string.Empty;
		NextLevelPetLevel.text = fruit.dwLevel + string.Empty;
		UpgradNextLevelCoin.text = fruit.dwCost + string.Empty;
	}

    public void OnHatchPetClick()
    {
        HatchPetGameObject.SetActive(true);
    }

    public void OnPetNestClick()
    {
        PetNestGameObject.SetActive(true);
    }

    /// <summary>
    /// The panel is activated before CurrentPet is set. The setter starts a coroutine, which
    /// requires an active GameObject.
    /// </summary>
    public void OnPetDetailClick()
    {
        PetDetailGameObject.SetActive(true);
        PetDetailUIController petDetailUIController = PetDetailGameObject.GetComponent<PetDetailUIController>();
        if (petDetailUIController != null)
        {
            petDetailUIController.CurrentPet = Pet.GetCurrentPet();
        }
    }

	public void OnBackPressed()
	{
		SceneLoader.Instance.LoadMainScene();
	}

	/// <summary>
	/// Coins are only spent when the balance covers the next level's cost, and the result is
	/// clamped at 0. For example, 500 coins and a cost of 300 leave 200 and raise the fruit level
	/// by 1. Too few coins opens the coin store instead.
	/// </summary>
	public void OnUpgradFruit()
	{
		long coinNumber = CurrentPlayer.CoinNumber;
		uint upgradeCoinNumber = NextLevelFruit.dwCost;
		if (coinNumber >= upgradeCoinNumber)
		{
			int currentCoin = ((int) coinNumber - (int)upgradeCoinNumber) >= 0 ? (int) coinNumber - (int)upgradeCoinNumber : 0;
			CurrentPlayer.CoinNumber = currentCoin;
			CurrentPlayer.FruitLevel = (CurrentPlayer.FruitLevel + 1);
			UpdateFruitData();
            // Broadcasts the new coin total so other coin displays can update.
            zooGame.Instance.EventManager.UserConsumeGoodChanged.Fire(ConsumeType.COIN, currentCoin);
		}
		else
		{
			zooGame.Instance.ShowStore(ConsumeType.COIN);
		}
	}

	private void UpdateFruitData()
	{
		int currenLevel = CurrentPlayer.FruitLevel;
		InitFruit(currenLevel);
	}

}
