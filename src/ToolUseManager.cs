/*
 * Runs the in-level tool flow. UseTool is reached directly or through the events hooked up in
 * RegisterEvents. It checks the scene, the game state, per-game limits and stock, and then buys
 * the tool, applies it at once (rearrange, add five steps), or moves the state manager to
 * USINGTOOL and waits for board clicks. Update, called every frame, sends mouse-up clicks to the
 * handler of the active tool. Each path ends in FinishUseTool, which clears masks, selections and
 * the add-glasses helper, consumes the tool on success and returns the state to PLAYING.
 * Consumption draws first from the pre-game tools in mGameOnceTools and then from the player's
 * stock, which also lowers mToolUseTimes.
 */
using System.Collections.Generic;
using UnityEngine;
using zoo;

/// <summary>
/// 道具管理器
/// </summary>
public class ToolUseManager
{
	private readonly GameScene mGameScene;
	private readonly GameLogicManager mGameLogicManager;

	private readonly ZooGameStateManager mGameStateManager;
	private readonly Player mCurrentPlayer;
	private readonly zooEventManager mEventManager;
	private readonly GameObject mAddGlassesPrefab;
	/// <summary>
	/// Pooled helper spawned by PrepareChooseGlass. It is not nulled when recycled, so
	/// IsWaitingChooseGlass relies on its IsWaiting flag rather than on null.
	/// </summary>
	private AddGlassManager mAddGlassManager;
	/// <summary>
	/// First piece picked by the exchange tool. It is null while no first pick is pending.
	/// </summary>
	private GameObject mFirstExchangeChess;
	/// <summary>
	/// Selection effect created at the first exchange pick. It is destroyed when the second pick is
	/// made or the tool is finished.
	/// </summary>
	private GameObject mExchangeSelectedFx;

	//道具类型
	private ChessToolType mCurrentToolType = ChessToolType.NONE;

	//一局游戏能使用的道具
	private readonly Dictionary<ChessToolType, int> mGameOnceTools = new Dictionary<ChessToolType, int>();

	/// <summary>
	/// While false, the disappear and exchange handlers stop receiving clicks after a click has
	/// been acted on. UseTool sets it back to true when one of the three board tools starts. The
	/// add-glasses property ignores it.
	/// </summary>
	private bool handleToolEvent = true;

	//每种道具单局剩余可使用次数
	private readonly Dictionary<ChessToolType, int> mToolUseTimes = new Dictionary<ChessToolType, int>();

	/// <summary>
	/// ToolsConfigData must already hold a config for every type from DISAPPEAR up to, but not
	/// including, COUNT. Otherwise the dictionary indexer it uses throws KeyNotFoundException while
	/// building mToolUseTimes.
	/// </summary>
	public ToolUseManager(GameScene gameScene, ZooGameStateManager zooGameStateManager,
		GameLogicManager gameLogicManager)
	{
		this.mGameScene = gameScene;
		this.mGameStateManager = zooGameStateManager;
		this.mGameLogicManager = gameLogicManager;
		this.mCurrentPlayer = zooGame.Instance.CurrentPlayer;
		this.mEventManager = zooGame.Instance.EventManager;
		this.mAddGlassesPrefab = Resources.Load<GameObject>("Chess/AddGlasses");
		// The pool is created with one add-glasses instance, which GetAddGlassManager later
		// spawns.
		ObjectPool.CreatePool(mAddGlassesPrefab, 1);
		for (int i = (int)ChessToolType.DISAPPEAR; i < (int)ChessToolType.COUNT; i++)
		{
			ChessToolType type = (ChessToolType) i;
			ToolConfig cfg = ToolsConfigData.GetInstance().GetToolConfig(type);
			// Each tool starts the game with its configured per-game maximum. UseToolFinally
			// lowers it only for uses taken from the player's stock.
			this.mToolUseTimes.Add(type, cfg.iOneGameMax);
		}
	}

	public ChessToolType CurrentToolType
	{
		get { return mCurrentToolType; }
	}

	// 锤子使用按钮点击后会延迟50ms才能直接使用
	public bool ReadyToUseTool { get; private set; }

	public bool HandleDisappearMouseEvent
	{
		get { return mCurrentToolType == ChessToolType.DISAPPEAR && handleToolEvent; }
	}

	public bool HandleExchangeMouseEvent
	{
		get { return mCurrentToolType == ChessToolType.EXCHANGE && handleToolEvent; }
	}

	/// <summary>
	/// Unlike the other two properties, this does not check handleToolEvent, so add-glasses clicks
	/// keep being handled until the tool finishes.
	/// </summary>
	public bool HandleAddGlassesMouseEvent
	{
		get { return mCurrentToolType == ChessToolType.ADDGLASSES; }
	}

	/// <summary>
	/// 使用道具
	/// </summary>
	public void UseTool(ChessToolType chessToolType)
	{
		// The checks run in order, and the first one that fails ends the call. A blocked swap
		// stops everything, including purchases.
		if (!mGameScene.CanUserSwap)
		{
			return;
		}

		// Ignores taps during the 0.05 s after a board tool starts. Without this, such a tap would
		// reach the USINGTOOL branch below and cancel the tool.
		if (mGameStateManager.CurrentState == ZooGameState.USINGTOOL && !ReadyToUseTool)
		{
			return;
		}

		// Types with no entry skip this limit check. An allowance of zero or less only shows a
		// dialog.
		if (mToolUseTimes.ContainsKey(chessToolType) && mToolUseTimes[chessToolType] <= 0)
		{
			zooGame.Instance.ShowCommonDialog(new CommonTipsData("提示", "该道具使用超过单局上限"));
			return;
		}

		// Tapping a different tool while one is pending cancels the pending one without consuming
		// it, but does not start the new one. The player must tap again. A purchase is offered
		// when the player's own stock lacks the new tool; pre-game tools are not counted here.
		if (mCurrentToolType != ChessToolType.NONE && mCurrentToolType != chessToolType)
		{
			//使用道具步骤未完成，重置
			EventExtensions.Fire(zooGame.Instance.EventManager.SoundEvents.PlaySound, VoiceType.UI_comfirm);
			//回收之前的工具
			FinishUseTool(false);
			if (!mCurrentPlayer.IsToolEnough(chessToolType, 1))
			{
				BuyTool(chessToolType);
			}

			return;
		}

		// A tool can start only from PLAYING or the user-guide state.
		if (mGameStateManager.CurrentState == ZooGameState.PLAYING ||
		    mGameStateManager.IsUserGuide())
		{
			EventExtensions.Fire(zooGame.Instance.EventManager.SoundEvents.PlaySound, VoiceType.UI_comfirm);

			if (IsToolEnough(chessToolType))
			{
				mGameScene.ClearChoosedChess();
				mCurrentToolType = chessToolType;

				// The state table moves only PLAYING to USINGTOOL. During the user guide this
				// operation has no rule, so the state stays USERGUIDE.
				mGameStateManager.Operate(ZooGameOperation.USE_TOOL);
				if (chessToolType == ChessToolType.DISAPPEAR
				    || chessToolType == ChessToolType.EXCHANGE || chessToolType == ChessToolType.ADDGLASSES)
				{
					Loom.QueueOnMainThread(() => { ReadyToUseTool = true; }, 0.05f);
					this.ShowToolMask(true);
					handleToolEvent = true;
					mGameScene.GameUiController.UsingTool(chessToolType, true); // 播放使用道具开始的特效
					if (mGameStateManager.CurrentState == ZooGameState.USERGUIDE)
					{
						//完成使用道具引导的第一步：播放锤子/交换特效
						EventExtensions.Fire(zooGame.Instance.EventManager.ToolUseStep1Complete, chessToolType);
					}
				}
				else if (chessToolType == ChessToolType.REARRANGE)
				{
					// Rearrange is consumed in the callback after the board has been rearranged.
					// UseToolSuccess is called here because UseToolFinally skips it for REARRANGE.
					mGameLogicManager.RearrangeBoard(() => { FinishUseTool(true); });
					mGameScene.GameUiController.UseToolSuccess(chessToolType); //使用道具成功，更新道具数量显示以及道具产生的分数，步数变化
				}
				else if (chessToolType == ChessToolType.ADD5STEPS)
				{
					// Add five steps takes effect at once and finishes successfully, so the tool
					// is consumed in the same call.
					mGameScene.Computer.ApplyAddStepsProp(5);
					EventExtensions.Fire(mEventManager.StepsUpdated);
					FinishUseTool();
				}
			}
			else //没有道具时，点击执行购买道具
			{
				BuyTool(chessToolType);
			}
		}
		else if (mGameStateManager.CurrentState == ZooGameState.USINGTOOL)
		{
			EventExtensions.Fire(zooGame.Instance.EventManager.SoundEvents.PlaySound, VoiceType.UI_touch);
			// Tapping the active tool again while it is pending cancels it without consuming it.
			FinishUseTool(false);
		}
	}

	// 完成一次碰撞检测，就把事件处理开关缓存到下一个mouse down事件
	private void FinishHandleToolEvent()
	{
		handleToolEvent = false;
	}

	/// <summary>
	/// A positive pre-game count is enough on its own. Otherwise the player must own at least one
	/// of the tool.
	/// </summary>
	private bool IsToolEnough(ChessToolType chessToolType)
	{
		//有单局可使用的道具
		if (mGameOnceTools.ContainsKey(chessToolType))
		{
			int toolCount = mGameOnceTools[chessToolType];
			if (toolCount > 0)
			{
				return true;
			}
		}

		//判断剩余道具
		return mCurrentPlayer.IsToolEnough(chessToolType, 1);
	}

	/// <summary>
	/// Requests the purchase of one unit. Types not listed here fall through and do nothing.
	/// </summary>
	private void BuyTool(ChessToolType chessToolType)
	{
		switch (chessToolType)
		{
			case ChessToolType.DISAPPEAR:
				AndroidInterfaceController.Current.BuyGoods(ConsumeIdConfig.ItemDisappear, 1);
				break;
			case ChessToolType.REARRANGE:
				AndroidInterfaceController.Current.BuyGoods(ConsumeIdConfig.ItemRearrange, 1);
				break;
			case ChessToolType.EXCHANGE:
				AndroidInterfaceController.Current.BuyGoods(ConsumeIdConfig.ItemExchange, 1);
				break;
			case ChessToolType.ADDGLASSES:
				AndroidInterfaceController.Current.BuyGoods(ConsumeIdConfig.ItemAddGlasses, 1);
				break;
			case ChessToolType.ADD5STEPS:
				AndroidInterfaceController.Current.BuyGoods(ConsumeIdConfig.ItemAdd5Steps, 1);
				break;
		}
	}

	/// <summary>
	/// 完成道具使用
	/// </summary>
	/// <param name="success">是否成功执行</param>
	public void FinishUseTool(bool success = true)
	{
		ReadyToUseTool = false;
		// The disappear tool's mask and UI state are cleared after a 0.3 s delay rather than at
		// once.
		if (mCurrentToolType == ChessToolType.DISAPPEAR)
		{
			Loom.QueueOnMainThread(() =>
			{
				ShowToolMask(false);
				mFirstExchangeChess = null;
				mGameScene.GameUiController.UsingTool(CurrentToolType, false);
			}, 0.3f);
		}

		if (CurrentToolType == ChessToolType.EXCHANGE || CurrentToolType == ChessToolType.ADDGLASSES)
		{
			// Deselects a first exchange pick left by a cancel, with its selection effect. The
			// add-glasses tool clears the same field.
			if (mFirstExchangeChess != null)
			{
				mFirstExchangeChess.GetComponentInChildren<Chess>().UnChoose();
				if ((bool) mExchangeSelectedFx)
				{
					GameObject.DestroyImmediate(mExchangeSelectedFx);
				}
			}

			ShowToolMask(false);
			mFirstExchangeChess = null;
			mGameScene.GameUiController.UsingTool(CurrentToolType, false);
		}

		//玻璃
		if (CurrentToolType == ChessToolType.ADDGLASSES && mAddGlassManager != null)
		{
			// In the user guide, the helper is lifted to the effect layer and the guide is
			// finished before the helper is reset and returned to the pool.
			if (mGameStateManager.IsUserGuide())
			{
				ZooUtils.UpToEffectLayer(mAddGlassManager.gameObject);
				FinishToolUseUserGuide();
			}

			mAddGlassManager.Reset();
			Hide(mAddGlassManager.gameObject);
		}

		// A cancel (success false) skips consumption entirely.
		if (success)
		{
			UseToolFinally();
		}

		mCurrentToolType = ChessToolType.NONE;
		// The state table has a USE_TOOL_COMPLETE rule only from USINGTOOL. From any other state
		// this call changes nothing.
		mGameStateManager.Operate(ZooGameOperation.USE_TOOL_COMPLETE);
	}

	/// <summary>
	/// 使用道具操作
	/// </summary>
	private void UseToolFinally()
	{
		//先使用一次性道具
		if (mGameOnceTools.ContainsKey(mCurrentToolType))
		{
			// A pre-game tool is used first, and the method returns without touching mToolUseTimes
			// or the player's stock. For example, with DISAPPEAR at 2, the first two uses lower it
			// to 1 and then 0, and the third use comes from the player's stock.
			int toolCount = mGameOnceTools[mCurrentToolType];
			if (toolCount > 0)
			{
				mGameOnceTools[mCurrentToolType] = toolCount - 1;
				mGameScene.GameUiController.UpdateUseOnceToolCount(mGameOnceTools);
				return;
			}
		}

		//普通道具
		mToolUseTimes[mCurrentToolType]--;
		// A use from stock lowers both the per-game allowance on the previous line and the
		// player's inventory by one.
		mCurrentPlayer.UseTool(mCurrentToolType, 1);
		mGameScene.GameUiController.UpdateToolCount(mCurrentToolType);
		//道具使用成功後，需要額外執行的操作
		if (mCurrentToolType != ChessToolType.REARRANGE)
			mGameScene.GameUiController.UseToolSuccess(mCurrentToolType); //使用道具成功，更新道具数量显示以及道具产生的分数，步数变化
	}

	/// <summary>
	/// These wrappers give UseTool the parameterless signature that the events in RegisterEvents
	/// expect.
	/// </summary>
	private void UseAdd5StepsTool()
	{
		this.UseTool(ChessToolType.ADD5STEPS);
	}

	private void UseAddGlassesTool()
	{
		UseTool(ChessToolType.ADDGLASSES);
	}

	private void UseExchangeTool()
	{
		UseTool(ChessToolType.EXCHANGE);
	}

	private void UseRearrangeTool()
	{
		UseTool(ChessToolType.REARRANGE);
	}

	private void UseDisappearTool()
	{
		UseTool(ChessToolType.DISAPPEAR);
	}

	/// <summary>
	/// 显示或隐藏遮照，使界面其它区域无法点击
	/// </summary>
	/// <param name="show">是否显示遮照</param>
	public void ShowToolMask(bool show)
	{
		// During the user guide, the mask is neither shown nor hidden.
		if (mGameStateManager.CurrentState == ZooGameState.USERGUIDE)
		{
			return;
		}

		// Each call moves the mask back to its normal sorting depth, undoing LayerUpBgMask.
		ZooUtils.MoveZ(mGameScene.BgMask.transform, zooConst.SortingOrders.BgMask);
		mGameScene.BgMask.SetActive(show);
	}

	public AddGlassManager GetAddGlassManager()
	{
		GameObject instance = ObjectPool.Spawn(mAddGlassesPrefab);
		return instance.GetComponent<AddGlassManager>();
	}

	public void Hide(GameObject gameObject)
	{
		ObjectPool.Recycle(gameObject);
	}

	/// <summary>
	/// Registering twice without UnRegisterEvents subscribes each handler twice, and UseTool then
	/// runs twice per event.
	/// </summary>
	public void RegisterEvents()
	{
		mEventManager.UseDisappearTool += UseDisappearTool;
		mEventManager.UseRearrangeTool += UseRearrangeTool;
		mEventManager.UseExchangeTool += UseExchangeTool;
		mEventManager.UseAddGlassesTool += UseAddGlassesTool;
		mEventManager.UseAdd5StepsTool += UseAdd5StepsTool;
	}

	public void UnRegisterEvents()
	{
		mEventManager.UseDisappearTool -= UseDisappearTool;
		mEventManager.UseRearrangeTool -= UseRearrangeTool;
		mEventManager.UseExchangeTool -= UseExchangeTool;
		mEventManager.UseAddGlassesTool -= UseAddGlassesTool;
		mEventManager.UseAdd5StepsTool -= UseAdd5StepsTool;
	}

	//关底卡牌区域上浮了(sortingOrder)
	public void PrepareChooseGlass(MovingChess movingChess)
	{
		// Lifts the chosen piece above all layers and places the helper on that piece's cell. The
		// mask is then raised too, so the piece and helper stay reachable above it.
		BoardPos boardPos = movingChess.GetCurGrid();
		movingChess.ChessComp.AboveAllLayer();
		movingChess.ChessComp.Choose();
		mAddGlassManager = GetAddGlassManager();
		mAddGlassManager.gameObject.transform.localPosition = BoardUtil.GetChessPos(boardPos.m_Row, boardPos.m_Col);
		mAddGlassManager.WaitingForChooseGlasses(movingChess);
		if (mGameStateManager.IsUserGuide())
		{
			ZooUtils.UpToEffectLayer(mAddGlassManager.gameObject);
		}

		LayerUpBgMask();
	}

	//将遮罩也放到最上层
	private void LayerUpBgMask()
	{
		ZooUtils.MoveZ(mGameScene.BgMask.transform, zooConst.SortingOrders.AboveSpecial);
	}

	public bool IsWaitingChooseGlass()
	{
		if (mAddGlassManager == null)
		{
			return false;
		}

		return mAddGlassManager.IsWaiting;
	}

	/// <summary>
	/// CT_None means no glass has been chosen yet. The call then does nothing, and waiting
	/// continues.
	/// </summary>
	public void ChooseGlass(Board board)
	{
		MovingChessAttr movingChessAttr = mAddGlassManager.GetChoosedChessAttr();
		if (movingChessAttr != MovingChessAttr.CT_None)
		{
			BoardPos boardPos = mAddGlassManager.GetBoardPos();
			board.SetMovingChessAttr(boardPos.m_Row, boardPos.m_Col, movingChessAttr);
			// FinishUseTool runs after the attribute is written, so the tool is consumed only once
			// a glass has actually been applied.
			FinishUseTool();
			mAddGlassManager.Reset();
			Hide(mAddGlassManager.gameObject);
		}
	}

	/// <summary>
	/// At most one handler runs per frame, chosen by the active tool.
	/// </summary>
	public void Update()
	{
		if (HandleDisappearMouseEvent)
		{
			HandleDisappearMouseInput();
		}
		else if (HandleExchangeMouseEvent)
		{
			HandleExchangeMouseInput();
		}
		else if (HandleAddGlassesMouseEvent)
		{
			HandleAddGlassesMouseInput();
		}
	}

	private void HandleAddGlassesMouseInput()
	{
		if (Input.GetMouseButtonUp(0))
		{
			// A click on the mask cancels the tool. While a helper is waiting, a click goes to
			// ChooseGlass; otherwise it selects the piece to glaze.
			if (IsTouchBgMask())
			{
				FinishUseTool(false);
				return;
			}

			if (IsWaitingChooseGlass())
			{
				ChooseGlass(mGameLogicManager.Board);
				return;
			}

			if (IsTouchBgMask())
			{
				FinishUseTool(false);
				return;
			}

			GameObject clickedChess = mGameScene.GetTouchedChess();
			if (clickedChess != null)
			{
				BoardPos boardPos = BoardUtil.GetBoardPos(clickedChess);
				MovingChess movingChess = mGameLogicManager.Board.GetMovingChess(boardPos.m_Row, boardPos.m_Col);
				// Picking a piece for which IsGas is true cancels the tool without consuming it.
				if (movingChess.IsGas())
				{
					FinishUseTool(false);
					return;
				}

				PrepareChooseGlass(movingChess);
				EventExtensions.Fire(zooGame.Instance.EventManager.ToolUseStep2Complete, ChessToolType.ADDGLASSES);
			}
		}
	}

	private void HandleExchangeMouseInput()
	{
		if (Input.GetMouseButtonUp(0))
		{
			if (IsTouchBgMask())
			{
				FinishUseTool(false);
				return;
			}

			GameObject clickedChess = mGameScene.GetTouchedChess();
			// Picking a MCT_COLLECT1 piece, at either step, cancels the exchange.
			if (clickedChess != null &&
			    clickedChess.GetComponentInChildren<Chess>().MovingChess.GetMovingChessType() ==
			    MovingChessType.MCT_COLLECT1)
			{
				FinishUseTool(false);
				return;
			}

			//不同棋子交换
			if (clickedChess != null)
			{
				// The first pick marks the piece and shows the selection effect. Tapping the same
				// piece again matches neither branch and is ignored.
				if (mFirstExchangeChess == null) //交换的第1个棋子
				{
					mFirstExchangeChess = clickedChess;
					Chess chess = mFirstExchangeChess.GetComponentInChildren<Chess>();
					chess.Choose();
					mExchangeSelectedFx = ZooUtils.GetInstance("Game/ChessSelected");
					mExchangeSelectedFx.transform.position = chess.transform.position;
					if (mGameStateManager.CurrentState == ZooGameState.USERGUIDE)
					{
						//完成使用道具引导的第二步，选中了第一个交换的棋子
						EventExtensions.Fire(zooGame.Instance.EventManager.ToolUseStep2Complete, ChessToolType.EXCHANGE);
					}
				}
				else if (mFirstExchangeChess != clickedChess)
				{
					if ((bool) mExchangeSelectedFx)
					{
						GameObject.DestroyImmediate(mExchangeSelectedFx);
					}

					FinishToolUseUserGuide();
					// Stops further clicks from being handled during the 0.4 s swap tween.
					handleToolEvent = false;
					clickedChess.GetComponentInChildren<Chess>().Choose();
					ExchangeChess(mFirstExchangeChess, clickedChess);
				}
			}
		}
	}

	private void HandleDisappearMouseInput()
	{
		//先判断是否点到棋子上了
		if (Input.GetMouseButtonUp(0))
		{
			if (IsTouchBgMask())
			{
				FinishUseTool(false);
				return;
			}

			GameObject clickedChess = mGameScene.GetTouchedChess();
			// The piece is removed after a 0.3 s delay. DisappearChess's result decides whether
			// the tool is consumed.
			if (clickedChess != null)
			{
				//特效播放在声音播放之前，因为成功执行道具操作后会刷新道具的数量，进而影响到判断玩家是否重置道具按钮的状态
				mGameScene.GameUiController.PlayDisappearAnim(clickedChess.transform.position);
				// Clearing handleToolEvent here keeps a second tap inside the 0.3 s delay from
				// queuing another removal.
				FinishHandleToolEvent();
				FinishToolUseUserGuide();
				Loom.QueueOnMainThread(() =>
				{
					mGameScene.GameUiController.DisappearToolAnim.SetActive(false);
					BoardPos chessPos = BoardUtil.GetBoardPos(clickedChess);
					bool executeSuccess = mGameLogicManager.DisappearChess(chessPos);
					FinishUseTool(executeSuccess);
				}, 0.3f);
			}
		}
	}

	/// <summary>
	/// 引导中完成对道具的使用，如果当前游戏状态是用户引导，则完成引导，标记任务进度，弹出其它引导
	/// </summary>
	private void FinishToolUseUserGuide()
	{
		// Acts only in the USERGUIDE state, where it finishes the guide and moves the state to
		// PLAYING.
		if (mGameStateManager.IsUserGuide())
		{
			zooGame.Instance.UserGuideController.FinishGuide();
			mGameStateManager.Operate(ZooGameOperation.PLAYING);
		}
	}

	/// <summary>
	/// 交换棋子位置
	/// </summary>
	/// <param name="firstChess"></param>
	/// <param name="secondChess"></param>
	private void ExchangeChess(GameObject firstChess, GameObject secondChess)
	{
		Chess firstChessComp = firstChess.GetComponentInChildren<Chess>();
		Chess secondChessComp = secondChess.GetComponentInChildren<Chess>();

		// Grid positions are read before anything moves, so the logic swap uses the original
		// cells.
		int origRow = firstChessComp.Row;
		int origCol = firstChessComp.Col;
		int destRow = secondChessComp.Row;
		int destCol = secondChessComp.Col;
		// Both pieces are moved 2 units toward negative Z during the 0.4 s tween, and the
		// completion callback moves them back by 2.
		Vector3 firstChessOriginalPos = firstChess.transform.localPosition + new Vector3(0, 0, -2); //交换时Z-2
		Vector3 secondChessOriginalPos = secondChess.transform.localPosition + new Vector3(0, 0, -2);
		LeanTween.moveLocal(firstChess, secondChessOriginalPos, 0.4f);
		// Only the second tween has the completion callback. Both tweens last 0.4 s, so the pieces
		// finish together.
		LeanTween.moveLocal(secondChess, firstChessOriginalPos, 0.4f)
			.setOnComplete(() =>
			{
				firstChess.transform.localPosition = firstChess.transform.localPosition + new Vector3(0, 0, 2);
				secondChess.transform.localPosition = secondChess.transform.localPosition + new Vector3(0, 0, 2);

				firstChessComp.UnChoose();
				secondChessComp.UnChoose();
				// The tool is consumed and the state returned to PLAYING before the board logic
				// swaps the two cells.
				FinishUseTool();
				mFirstExchangeChess = null;
				mGameLogicManager.ExchangeChessPos(origRow, origCol, destRow, destCol);
			});
	}

	public bool IsTouchBgMask()
	{
		// Casts a 3D physics ray from the mouse. It returns true only when the first collider hit
		// within RayDistance is named BgMask.
		Ray ray = zooGame.Instance.MainCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, zooConst.RayDistance))
		{
			if (hit.transform.name == "BgMask")
			{
				//点击了遮罩
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 使用服务器下发的道具道具初始化
	/// </summary>
	public void InitBeforeGameTool()
	{
		List<ToolUseData> beforeGameToolTypeList = zooGame.Instance.BeforeGameToolTypeList;
		// Only DISAPPEAR, EXCHANGE and REARRANGE entries are taken from the list. Dictionary.Add
		// throws ArgumentException if a type repeats or already has an entry, for example after
		// AddBeforeGameTool.
		foreach (ToolUseData toolUseData in beforeGameToolTypeList)
		{
			if (toolUseData.mToolType == ChessToolType.DISAPPEAR)
			{
				this.mGameOnceTools.Add(ChessToolType.DISAPPEAR, toolUseData.mValue);
			}
			else if (toolUseData.mToolType == ChessToolType.EXCHANGE)
			{
				this.mGameOnceTools.Add(ChessToolType.EXCHANGE, toolUseData.mValue);
			}
			else if (toolUseData.mToolType == ChessToolType.REARRANGE)
			{
				this.mGameOnceTools.Add(ChessToolType.REARRANGE, toolUseData.mValue);
			}
		}

		mGameScene.GameUiController.UpdateUseOnceToolCount(mGameOnceTools);
	}

	/// <summary>
	/// 添加游戏前领取的道具
	/// </summary>
	public void AddBeforeGameTool(ChessToolType chessToolType, int count)
	{
		// Adds to an existing count or creates a new entry. For example, with 1 exchange already
		// present, adding 2 gives 3.
		if (mGameOnceTools.ContainsKey(chessToolType))
		{
			mGameOnceTools[chessToolType] += count;
		}
		else
		{
			mGameOnceTools.Add(chessToolType, count);
		}

		mGameScene.GameUiController.UpdateUseOnceToolCount(mGameOnceTools);
	}
}
