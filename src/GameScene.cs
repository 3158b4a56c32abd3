using UnityEngine;
using zoo;

/// <summary>
/// The root of the game scene: holds the board's prefabs and the stage's managers.
/// </summary>
public class GameScene : MonoBehaviour
{
    public GameObject BoardGridPrefab;
    public GameObject CornerPrefab;
    public GameObject Inner1Prefab;
    public GameObject Inner2Prefab;
    public GameObject Inner3Prefab;
    public GameObject SinglePrefab;
    public GameObject BgMask;
    public GameUIController GameUiController;

    public GameLogicManager GameLogicManager { get; private set; }
    public ToolUseManager ToolUseManager { get; private set; }
    public Compute Computer { get; private set; }

    public bool CanUserSwap
    {
        get { return GameLogicManager != null && GameLogicManager.IsBalance; }
    }

    public GameObject GetTouchedChess()
    {
        return null;
    }

    public void ClearChoosedChess()
    {
    }

    public void RearrangeStart()
    {
    }
}
