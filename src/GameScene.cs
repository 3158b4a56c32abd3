/*
 * Each frame the tool manager is pumped, running swap tweens are moved, and touches are read only
 * while no tool is active. A touch chooses a piece, and a second touch on a neighbour or a drag
 * past half a unit passes both pieces to TrySwap. TrySwap asks GameLogicManager for the exchange
 * result and queues two tweens. When the tweens end, the logic manager either resolves the
 * exchange or ends the swap. Start builds the state, logic and tool managers and subscribes to
 * three events, which OnDestroy removes again.
 */
using System.Collections.Generic;
using UnityEngine;
using zoo;

/// <summary>
/// The root of the game scene: builds the stage's managers, pumps the tools, and turns the player's
/// touches into swaps: touch a piece, then touch or drag to a neighbour.
/// </summary>
public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Seconds for one leg of a swap tween; a refused swap runs two legs, 0.4 seconds in all.
    /// </summary>
    private const float SWAP_TIME = 0.2f;

    public GameObject BoardGridPrefab;
    public GameObject CornerPrefab;
    public GameObject Inner1Prefab;
    public GameObject Inner2Prefab;
    public GameObject Inner3Prefab;
    public GameObject SinglePrefab;
    public GameObject BgMask;

    private ZooGameStateManager mGameStateManager;
    private Chess mChoosedChess;
    private bool mDragging;
    /// <summary>
    /// While any tween is listed CanUserSwap is false, so no second swap can start mid-animation.
    /// </summary>
    private readonly List<SwapTweenData> mSwapTweens = new List<SwapTweenData>();

    public GameUIController GameUiController { get; private set; }
    public GameLogicManager GameLogicManager { get; private set; }
    public ToolUseManager ToolUseManager { get; private set; }
    public Compute Computer { get; private set; }

    /// <summary>
    /// The board is still, the stage in play or in its guide, no tool and no dialog is up.
    /// </summary>
    public bool CanUserSwap
    {
        // GameLogicManager is null until Start runs, and the && chain stops there before touching
        // the state manager.
        get
        {
            return GameLogicManager != null && GameLogicManager.IsBalance && mSwapTweens.Count == 0
                && (mGameStateManager.CurrentState == ZooGameState.PLAYING || mGameStateManager.IsUserGuide())
                && !GameUiController.IsShowDialog();
        }
    }

    /// <summary>
    /// Registers the scene and camera with zooGame in Awake, before any Start runs.
    /// </summary>
    void Awake()
    {
        zooGame.Instance.CurrentGameScene = this;
        zooGame.Instance.MainCamera = Camera.main;
        GameUiController = FindObjectOfType<GameUIController>();
    }

    void Start()
    {
        // The managers come after the art and pools; ToolUseManager's constructor takes the state
        // and logic managers, so both are built first.
        PrepareArt();
        zooGame.Instance.InitChessPool();
        MovingChess.InitChessRes();
        StaticChess.InitChessRes();

        mGameStateManager = new ZooGameStateManager();
        mGameStateManager.Operate(ZooGameOperation.GAME_READY);
        GameLogicManager = new GameLogicManager();
        GameLogicManager.Init();
        GameLogicManager.RegisterEvents();
        Computer = GameLogicManager.Computer;
        ToolUseManager = new ToolUseManager(this, mGameStateManager, GameLogicManager);
        ToolUseManager.RegisterEvents();
        GameUiController.GameLogicManager = GameLogicManager;
        ToolUseManager.InitBeforeGameTool();
        GameLogicManager.InitBeforeGameTool();

        zooEventManager events = zooGame.Instance.EventManager;
        events.DoDropComplete += GameLogicManager.DropComplete;
        events.StageFailedWaitAddSteps += GameUiController.ShowBuy5StepWhenFinishedDialog;
        // Until one of the branches below runs, the state is only GAME_READY, so CanUserSwap stays
        // false.
        events.ShowHud += ShowHud;

        if (zooGame.Instance.UserGuideController.NeedShowUserGuideInGame())
        {
            zooGame.Instance.UserGuideController.InitGuide();
            mGameStateManager.Operate(ZooGameOperation.USER_GUIDE);
        }
        else
        {
            mGameStateManager.Operate(ZooGameOperation.PLAYING);
        }
    }

    void OnDestroy()
    {
        // A null GameLogicManager means Start never finished, so none of the handlers below were
        // subscribed.
        if (GameLogicManager == null)
        {
            return;
        }
        zooEventManager events = zooGame.Instance.EventManager;
        events.DoDropComplete -= GameLogicManager.DropComplete;
        events.StageFailedWaitAddSteps -= GameUiController.ShowBuy5StepWhenFinishedDialog;
        events.ShowHud -= ShowHud;
        GameLogicManager.UnRegisterEvents();
        ToolUseManager.UnRegisterEvents();
        zooGame.Instance.CurrentGameScene = null;
    }

    /// <summary>
    /// The art's sizes and depths are not in this build: the mask covers the whole screen, and the
    /// glasses chooser's two choices lie above the mask it raises.
    /// </summary>
    private void PrepareArt()
    {
        // The collider is twice the screen's pixel size in each direction, e.g. 2560 by 1440 for a
        // 1280 by 720 screen.
        BgMask.GetComponent<BoxCollider>().size = new Vector3(Screen.width * 2, Screen.height * 2, 1);
        // Resources.Load returns the prefab asset, so these edits change it in memory and carry
        // over to copies instantiated later.
        Transform glasses = Resources.Load<GameObject>("Chess/AddGlasses").transform;
        glasses.Find("H/HGlasses").localPosition = new Vector3(0, 0, zooConst.SortingOrders.AboveAll);
        glasses.Find("V/VGlasses").localPosition = new Vector3(0, 0, zooConst.SortingOrders.AboveAll);
    }

    void Update()
    {
        if (ToolUseManager == null)
        {
            return;
        }
        // Tools and tweens advance every frame, even while a tool is active.
        ToolUseManager.Update();
        UpdateSwapTweens();
        if (ToolUseManager.CurrentToolType == ChessToolType.NONE)
        {
            HandleTouch();
        }
    }

    private void HandleTouch()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject touched = GetTouchedChess();
            Chess chess = touched == null ? null : touched.GetComponentInChildren<Chess>();
            // A touch off any piece, or while swapping is not allowed, drops the current choice.
            if (chess == null || !CanUserSwap)
            {
                ClearChoosedChess();
            }
            else if (mChoosedChess != null && IsNeighbour(mChoosedChess, chess))
            {
                TrySwap(mChoosedChess, chess);
            }
            else
            {
                // Any other piece, including the chosen one touched again, becomes the new choice
                // and starts a drag.
                ClearChoosedChess();
                mChoosedChess = chess;
                mChoosedChess.Choose();
                mDragging = true;
            }
        }
        else if (Input.GetMouseButton(0) && mDragging && mChoosedChess != null)
        {
            // A drag swaps with the neighbour on the side the touch has left the piece by.
            Vector3 touch = zooGame.Instance.MainCamera.ScreenPointToRay(Input.mousePosition).origin;
            // The piece object is the Chess component's parent, which is also what the swap tween
            // moves; the threshold is half a world unit on either axis.
            Vector3 offset = touch - mChoosedChess.transform.parent.position;
            if (Mathf.Abs(offset.x) > 0.5f || Mathf.Abs(offset.y) > 0.5f)
            {
                int row = mChoosedChess.Row;
                int col = mChoosedChess.Col;
                // The longer axis of the offset decides the direction: an offset of (0.7, -0.3)
                // picks the right-hand column, while (0.2, 0.6) moves up, which is one row less
                // because rows count downward.
                if (Mathf.Abs(offset.x) > Mathf.Abs(offset.y))
                {
                    col += offset.x > 0 ? 1 : -1;
                }
                else
                {
                    row += offset.y > 0 ? -1 : 1;
                }
                MovingChess other = GameLogicManager.GetMovingChess(row, col);
                // No piece there, for example past the board's edge, ends the choice.
                if (other == null)
                {
                    ClearChoosedChess();
                }
                else
                {
                    // TrySwap clears the choice and the drag, so one drag makes at most one swap.
                    TrySwap(mChoosedChess, other.ChessComp);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing ends the drag but keeps the choice, so a later tap on a neighbour still
            // swaps.
            mDragging = false;
        }
    }

    private static bool IsNeighbour(Chess first, Chess second)
    {
        // Only cells sharing a side differ by exactly 1: (3,4) and (3,5) do, while the diagonal
        // (3,4) and (4,5) differ by 2.
        return Mathf.Abs(first.Row - second.Row) + Mathf.Abs(first.Col - second.Col) == 1;
    }

    /// <summary>
    /// A swap that makes a match, or involves a special piece, stays and starts the crush; any other
    /// swap of two movable pieces goes there and back.
    /// </summary>
    private void TrySwap(Chess first, Chess second)
    {
        // The choice is cleared first, so a refused swap also leaves nothing chosen.
        ClearChoosedChess();
        // && binds tighter than ||, so this returns when swapping is not allowed, or during the
        // guide when the pair does not match the guide's swap.
        if (!CanUserSwap || mGameStateManager.IsUserGuide() && !zooGame.Instance.UserGuideController.Match(first, second))
        {
            return;
        }
        GameLogicManager.ClearResolvePacks();
        ExchangeChessResult result = GameLogicManager.GetExchangeResult(first.Row, first.Col, second.Row, second.Col);
        // ECR_None starts no tween and leaves the board state alone.
        if (result == ExchangeChessResult.ECR_None)
        {
            return;
        }
        // Every result other than ECR_ExchangeFailed counts as a swap that stays.
        bool success = result != ExchangeChessResult.ECR_ExchangeFailed;
        // Only a swap that stays ends the guide; a failed swap keeps it running.
        if (success && mGameStateManager.IsUserGuide())
        {
            zooGame.Instance.UserGuideController.FinishGuide();
            mGameStateManager.Operate(ZooGameOperation.PLAYING);
        }
        GameLogicManager.SwapBegin();
        SwapTweenData.SwapTweenCallback onComplete = () =>
        {
            if (success)
            {
                GameLogicManager.DoExchangeChess();
            }
            else
            {
                GameLogicManager.SwapEnd();
            }
        };
        // Both tweens share a start time and end in the same UpdateSwapTweens pass; the logic
        // callback rides on the first, which was added first and so completes first.
        StartSwapTween(first, second, !success, onComplete);
        StartSwapTween(second, first, !success, null);
    }

    private void StartSwapTween(Chess chess, Chess target, bool round, SwapTweenData.SwapTweenCallback onComplete)
    {
        chess.ToSwap();
        chess.ToSwapLayer();
        SwapTweenData data = new SwapTweenData();
        data.SwapTarget = chess.transform.parent.gameObject;
        data.SwapStartPos = data.SwapTarget.transform.localPosition;
        // The delta runs between the two parents' local positions, with z zeroed so the moving
        // piece keeps its own depth.
        data.DeltaPos = target.transform.parent.localPosition - data.SwapStartPos;
        data.DeltaPos.z = 0;
        data.TweenStartTime = Time.time;
        data.SwapForward = true;
        data.SwapRound = round;
        // The piece's normal look and layer come back before the caller's callback runs.
        data.OnComplete = () =>
        {
            chess.ToNormal();
            chess.ToDefaultLayer();
            if (onComplete != null)
            {
                onComplete();
            }
        };
        mSwapTweens.Add(data);
    }

    /// <summary>
    /// Moves each swapping piece towards its target, and back again for a round trip.
    /// </summary>
    private void UpdateSwapTweens()
    {
        // The loop walks a copy because finished tweens are removed from the list inside it.
        foreach (SwapTweenData data in mSwapTweens.ToArray())
        {
            // t runs from 0 to 1 over SWAP_TIME; 0.1 seconds in, t is 0.5 and the piece is
            // halfway.
            float t = Mathf.Clamp((Time.time - data.TweenStartTime) / SWAP_TIME, 0f, 1f);
            // On the way back 1 - t carries the piece from the target to its start.
            data.SwapTarget.transform.localPosition = data.SwapStartPos + data.DeltaPos * (data.SwapBackward ? 1 - t : t);
            if (t < 1)
            {
                continue;
            }
            // At the end of a round trip's first leg the clock restarts for the return; the next
            // time t reaches 1 SwapForward is false, so the tween is removed.
            if (data.SwapForward && data.SwapRound)
            {
                data.SwapForward = false;
                data.SwapBackward = true;
                data.TweenStartTime = Time.time;
                continue;
            }
            // It leaves the list before Complete runs, so it no longer blocks CanUserSwap for code
            // the callback calls.
            mSwapTweens.Remove(data);
            data.Complete();
        }
    }

    /// <summary>
    /// The piece object (a child of the moving pieces' root) under the touch, or null.
    /// </summary>
    public GameObject GetTouchedChess()
    {
        Ray ray = zooGame.Instance.MainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // The hit must carry a Chess; its parent is returned, and HandleTouch looks the Chess up
        // again among that parent's children.
        if (Physics.Raycast(ray, out hit, zooConst.RayDistance) && hit.transform.GetComponent<Chess>() != null)
        {
            return hit.transform.parent.gameObject;
        }
        return null;
    }

    public void ClearChoosedChess()
    {
        if (mChoosedChess != null)
        {
            mChoosedChess.UnChoose();
        }
        mChoosedChess = null;
        mDragging = false;
    }

    /// <summary>
    /// Any choice is dropped, and the rearrange tip is shown and handed to Loom to be hidden again.
    /// </summary>
    public void RearrangeStart()
    {
        ClearChoosedChess();
        GameObject tip = GameUiController.RearrageTipGameObject;
        tip.SetActive(true);
        Loom.QueueOnMainThread(() => tip.SetActive(false), 1f);
    }

    /// <summary>
    /// A pack's score floats up over its cells and the score bar moves on.
    /// </summary>
    private void ShowHud(object score, object row, object col)
    {
        GameObject hud = zooGame.Instance.PoolManager.CreateHud();
        // row and col are unboxed as int, so the event must send boxed ints; the label sits at
        // AboveAll depth so the board does not cover it.
        hud.transform.localPosition = BoardUtil.GetChessPos((int)row, (int)col) + new Vector3(0, 0, zooConst.SortingOrders.AboveAll);
        hud.GetComponentInChildren<UILabel>().text = score.ToString();
        Loom.QueueOnMainThread(() => hud.Recycle(), 1f);
        // The score bar gets the whole current score from Computer, not this pack's points.
        zooGame.Instance.EventManager.ScoreUpdated.Fire((int)Computer.GetScore());
    }
}
