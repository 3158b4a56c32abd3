using zoo;

/// <summary>
/// The dialog offered when a stage runs out of steps: buy five more (a purchase of the five-steps
/// tool, used at once) or give up. Either way it tells the game through BuyFiveStepWhenFinish.
/// </summary>
public class BuyFiveStepController : CommonAnimationDialog
{
    public override void OnEnable()
    {
        base.OnEnable();
        zooGame.Instance.EventManager.GameToolCountUpdated += GameToolCountUpdated;
    }

    void OnDisable()
    {
        zooGame.Instance.EventManager.GameToolCountUpdated -= GameToolCountUpdated;
    }

    public void BuyFiveSteps()
    {
        AndroidInterfaceController.Current.BuyGoods(ConsumeIdConfig.ItemAdd5Steps, 1);
    }

    public void GiveUp()
    {
        Close(false);
    }

    /// <summary>
    /// A paid purchase adds the tool to the player; it is spent on this stage straight away.
    /// </summary>
    private void GameToolCountUpdated(object o)
    {
        if ((ChessToolType)(int)o == ChessToolType.ADD5STEPS && zooGame.Instance.CurrentPlayer.UseTool(ChessToolType.ADD5STEPS, 1))
        {
            zooGame.Instance.CurrentGameScene.GameUiController.UpdateToolCount(ChessToolType.ADD5STEPS);
            Close(true);
        }
    }

    private void Close(bool bought)
    {
        OnHideDialog();
        zooGame.Instance.EventManager.BuyFiveStepWhenFinish.Fire(bought);
    }
}
