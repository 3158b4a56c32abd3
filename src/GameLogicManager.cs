/*
 * Runs one stage of a grid swap-and-crush game: it builds the board and its helper objects, turns
 * player swaps and tool uses into crush passes, and decides when the stage passes, fails or needs
 * more steps. A pass marks joined chesses as crushing and records their ids per join; as each
 * chess dies, the dead-chess handler removes its id, and once every join sharing the same UI pack
 * is empty it slides and drops the board. Drop animations count down mTotalDropCount, and a new
 * join check runs after the drop until a pass crushes nothing. Then the combo ends, the stage-end
 * check runs, and the board is rearranged if no move remains. Init must run before RegisterEvents,
 * and timed steps run through coroutines on zooGame.Instance or Loom.QueueOnMainThread delays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zoo;

/// <summary>
/// Not a Unity component, so every delay here goes through zooGame.Instance coroutines or Loom
/// main-thread queues.
/// </summary>
public class GameLogicManager
{
	private BoardController m_Controller;

	private ChessGenerator m_Generator;

	private BoardResolver m_Resolver;

	private Board m_Board;

	private Compute m_Computer;

	private GoldComputer m_GoldComputer;

	private zooEventManager mEventManager;

	private GameStateMgr mGameStateManager;

	/// <summary>
	/// Goes up by one for each crush pass that crushes without starting a delay chain, and drops to
	/// 0 when a pass crushes nothing.
	/// </summary>
	private int mCurrentCombo;

	/// <summary>
	/// Count of drop animations still running; DoJoinSlide adds to it and each completion callback
	/// takes one away.
	/// </summary>
	private int mTotalDropCount;

	/// <summary>
	/// Reset to 0 when the last wave of a delay chain starts.
	/// </summary>
	private int mCrushCount;

	private int mDelayCount;

	/// <summary>
	/// Set when a delay wave is scheduled, and cleared when the final delayed pass finds nothing to
	/// crush.
	/// </summary>
	private bool mIsWaitingDelayCrush;

	private int mDisappearOnceCount;

	private GameObject mRayBubblePos;

	private DelayType mLastDelayType;

	/// <summary>
	/// Makes the success tip and the GAMERESULT operation happen once; later stage-end checks on a
	/// passed stage go straight to GameEndContinue.
	/// </summary>
	private bool mHasShowGameTip;

	/// <summary>
	/// Raised at the start of each crush pass and each step-reward phase; AddCrushCount tags every
	/// join with the value current when that join is first seen, so joins crushed in the same pass
	/// share one UI pack.
	/// </summary>
	private int mUIJointPack;

	/// <summary>
	/// Number of times the add-steps prompt may still be offered when steps run out; at 0 the stage
	/// fails instead.
	/// </summary>
	private int mBuy5StepsCount = zooConst.Max5StepsCount;

	/// <summary>
	/// Maps a join index to the generate ids of its chesses that were counted as crushing and have
	/// not yet died; AddCrushCount keeps the ids unique.
	/// </summary>
	private readonly Dictionary<int, List<int>> mJoinPackCrushCount = new Dictionary<int, List<int>>();

	/// <summary>
	/// Maps a join index to its UI pack; only the first value written for a join is kept.
	/// </summary>
	private readonly Dictionary<int, int> mUIJoinPackDic = new Dictionary<int, int>();

	/// <summary>
	/// Attributes of the chesses removed in the latest crush pass; cleared when each pass starts
	/// and read by PlayCrushSound.
	/// </summary>
	private readonly List<MovingChessAttr> mEachCrushAttrs = new List<MovingChessAttr>();

	private readonly GuideSystem m_GuideSystem = new GuideSystem();

	public int CurrentCombo
	{
		get
		{
			return this.mCurrentCombo;
		}
	}

	public Compute Computer
	{
		get
		{
			return this.m_Computer;
		}
	}

	public GoldComputer GoldCompute
	{
		get
		{
			return this.m_GoldComputer;
		}
	}

	public Board Board
	{
		get
		{
			return this.m_Board;
		}
	}

	public bool IsBalance
	{
		get
		{
			return this.mGameStateManager.IsBalance();
		}
	}

	public bool IsStepReward
	{
		get
		{
			return this.mGameStateManager.IsStepReward();
		}
	}

	public bool IsLastPang
	{
		get
		{
			return this.mGameStateManager.IsLastPang();
		}
	}

	public GuideSystem guideSystem
	{
		get
		{
			return this.m_GuideSystem;
		}
	}

	/// <summary>
	/// Order matters: the generator needs the controller, the resolver needs both, and the
	/// controller is initialised last because it needs the resolver.
	/// </summary>
	public void Init()
	{
		this.m_Board = new Board();
		this.m_Board.Init(zooGame.CurrentStage);
		// A drop direction of 1 sets the global reverse flag, and every other value clears it, so
		// a flag left over from an earlier stage is always overwritten.
		if (this.m_Board.GetBoardData().m_DropDirection == 1)
		{
			zooGame.Reverse = true;
		}
		else
		{
			zooGame.Reverse = false;
		}
		this.m_Controller = new BoardController();
		this.m_Generator = new ChessGenerator();
		this.m_Generator.Init(this.m_Controller);
		this.m_Resolver = new BoardResolver();
		this.m_Resolver.Init(this.m_Controller, this.m_Generator);
		this.m_Controller.Init(this.m_Resolver);
		this.m_Computer = new Compute();
		this.m_Computer.Init(this.m_Board);
		this.m_GoldComputer = new GoldComputer();
		this.mEventManager = zooGame.Instance.EventManager;
		this.mGameStateManager = new GameStateMgr();
		this.mGameStateManager.Operate(GameOperation.START);
		this.m_GuideSystem.Init(this.m_Board);
	}

	/// <summary>
	/// UnRegisterEvents removes exactly these handlers; both depend on Init having set
	/// mEventManager and m_Computer.
	/// </summary>
	public void RegisterEvents()
	{
		this.mEventManager.ChessChessmanDead += this.ChessChessmanDead;
		this.mEventManager.ChessmanStateChanged += this.ChessmanStateChanged;
		this.mEventManager.BuyFiveStepWhenFinish += this.BuyFiveStepWhenFinish;
		this.mEventManager.ChessRealCrushing += this.ChessRealCrushing;
		this.mEventManager.GameStateChanged += this.GameStateChanged;
		this.m_Computer.RegisterEvents();
	}

	private void GameStateChanged(object arg)
	{
        // The argument must be a boxed int, which is unboxed and then cast to the enum.
        BoardState boardState = (BoardState)((int)arg);
        if (boardState == BoardState.BS_BALANCE)
        {
        }
	}

	/// <summary>
	/// Fired when a moving chess really crushes, so static pieces tied to that chess are broken at
	/// the same moment.
	/// </summary>
	private void ChessRealCrushing(object o)
	{
		MovingChess chess = (MovingChess)o;
		this.CrushStaticChess(chess);
	}

	public void UnRegisterEvents()
	{
		this.mEventManager.ChessChessmanDead -= this.ChessChessmanDead;
		this.mEventManager.ChessmanStateChanged -= this.ChessmanStateChanged;
		this.mEventManager.BuyFiveStepWhenFinish -= this.BuyFiveStepWhenFinish;
		this.mEventManager.ChessRealCrushing -= this.ChessRealCrushing;
		this.mEventManager.GameStateChanged -= this.GameStateChanged;
		this.m_Computer.UnRegisterEvents();
	}

	/// <summary>
	/// A successful purchase adds 5 steps and rechecks for a possible move, rearranging the board
	/// if none exists. A failed one shows the fail tip and completes the stage as lost after 2
	/// seconds.
	/// </summary>
	private void BuyFiveStepWhenFinish(object o)
	{
        bool success = (bool)o;
        if (success)
        {
            m_Computer.ApplyAddStepsProp(5);
            this.mEventManager.StepsUpdated.Fire();
            this.CheckActiveChessOnBoard();
        }
        else
        {
            this.mEventManager.GameFailTip.Fire();
            this.mGameStateManager.Operate(GameOperation.GAMERESULT);
            Loom.QueueOnMainThread(delegate()
            {
                this.StageComplete(false);
            }, 2f);
        }
    }

	/// <summary>
	/// Candidates are cells holding a chess whose type lies between MCT_0 and MCT_5 by enum order.
	/// Each tool entry is applied mValue times, so an entry of BEFORE_ADD3STEPS with value 2 adds 6
	/// steps.
	/// </summary>
	public void InitBeforeGameTool()
	{
		List<ToolUseData> beforeGameToolTypeList = zooGame.Instance.BeforeGameToolTypeList;
		List<BoardPos> list = new List<BoardPos>();
		for (int i = 0; i < this.m_Board.GetRow(); i++)
		{
			for (int j = 0; j < this.m_Board.GetCol(); j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null)
				{
					if (movingChess.GetMovingChessType() >= MovingChessType.MCT_0 && movingChess.GetMovingChessType() <= MovingChessType.MCT_5)
					{
						list.Add(movingChess.GetCurGrid());
					}
				}
			}
		}
		foreach (ToolUseData toolUseData in beforeGameToolTypeList)
		{
			for (int k = 0; k < toolUseData.mValue; k++)
			{
				if (toolUseData.mToolType == ChessToolType.BEFORE_SPECIALGLASS)
				{
					// An odd random value gives a vertical shock wave and an even one a horizontal
					// shock wave.
					MovingChessAttr attr = ((ZooUtils.Random() % 2 != 0) ? MovingChessAttr.CT_SpecialVerticalShockWave : MovingChessAttr.CT_SpecialHorizontalShockWave);
					int index = ZooUtils.Random() % list.Count;
					BoardPos boardPos = list[index];
					this.m_Board.SetMovingChessAttr(boardPos.m_Row, boardPos.m_Col, attr);
					// The chosen cell is removed from the candidates so two special tools never
					// land on the same chess.
					list.Remove(boardPos);
				}
				else if (toolUseData.mToolType == ChessToolType.BEFORE_ADD3STEPS)
				{
					this.m_Computer.ApplyAddStepsProp(3);
					this.mEventManager.StepsUpdated.Fire();
				}
				else if (toolUseData.mToolType == ChessToolType.BEFORE_ADDSTEPS)
				{
					this.m_Computer.ApplyAddStepsProp(1);
					this.mEventManager.StepsUpdated.Fire();
				}
				else if (toolUseData.mToolType == ChessToolType.BEFORE_SPECIALHURRICAN)
				{
					int index = ZooUtils.Random() % list.Count;
					BoardPos boardPos = list[index];
					this.m_Board.SetMovingChessAttr(boardPos.m_Row, boardPos.m_Col, MovingChessAttr.CT_SpecialHurricane);
					list.Remove(boardPos);
				}
				else if (toolUseData.mToolType == ChessToolType.BEFORE_SPECIALGAS)
				{
					int index = ZooUtils.Random() % list.Count;
					BoardPos boardPos = list[index];
					this.m_Board.SetMovingChessAttr(boardPos.m_Row, boardPos.m_Col, MovingChessAttr.CT_SpecialGas);
					list.Remove(boardPos);
				}
			}
		}
		list.Clear();
		zooGame.Instance.CurrentPlayer.SetRandItem(0);
	}

	/// <summary>
	/// A crushing chess plays its crush with the controller's current delay type; special chesses
	/// also refresh with that delay type when they settle or walk.
	/// </summary>
	private void ChessmanStateChanged(object o)
	{
		MovingChess movingChess = (MovingChess)o;
		ChessState state = movingChess.GetState();
		if (state == ChessState.CS_Crush)
		{
			movingChess.Crush(this.m_Controller.GetDelayType());
		}
		else if (state == ChessState.CS_Stable || state == ChessState.CS_Walk)
		{
			if (movingChess.IsSpecialChess())
			{
				movingChess.Refresh(this.m_Controller.GetDelayType());
			}
		}
	}

	/// <summary>
	/// Each static piece tied to the chess is crushed and plays a sound by its kind; the ice count
	/// is sent once, after all of them, and only if at least one piece was found.
	/// </summary>
	private void CrushStaticChess(MovingChess chess)
	{
		List<StaticChess> staticChessList = this.m_Board.GetStaticLayer().GetStaticChessList(chess);
		if (staticChessList.Count > 0)
		{
			foreach (StaticChess staticChess in staticChessList)
			{
				staticChess.Crush();
				if (staticChess.ChessType == StaticChessType.SCT_ICE)
				{
					this.mEventManager.SoundEvents.PlaySound(VoiceType.G_icebroken);
				}
				else if (staticChess.ChessType == StaticChessType.SCT_BOX)
				{
					this.mEventManager.SoundEvents.PlaySound(VoiceType.G_boxbroken);
				}
				else if (staticChess.ChessType == StaticChessType.SCT_CAGE)
				{
					this.mEventManager.SoundEvents.PlaySound(VoiceType.G_lockbroken);
				}
			}
			this.mEventManager.IceCountChanged.Fire(this.m_Computer.GetCurrentIceCount());
		}
	}

	public void DoExchangeChess()
	{
		// The crushing state is set right away, before the 0.05 second wait, so the state changes
		// as soon as the swap is accepted.
		this.mGameStateManager.Operate(GameOperation.CHESSCRUSHING);
		zooGame.Instance.StartCoroutine(this.LaterExchangeChess());
	}

	/// <summary>
	/// Uses one step (unless moveStep is false), then lets the resolver classify the swap. A plain
	/// swap gets the resolver's join slide before the crush pass, a two-stage special swap goes
	/// through SpecialExTwoStage, and any other special result goes straight to the crush pass.
	/// </summary>
	private IEnumerator LaterExchangeChess(bool moveStep = true)
	{
		yield return new WaitForSeconds(0.05f);
		if (moveStep) {
			this.MoveStep();
		}
		MovingChessType TwoStageType = MovingChessType.MCT_None;
		MovingChessAttr AttrType = MovingChessAttr.CT_None;
		MovingChessAttr OtherAttrType = MovingChessAttr.CT_None;
		SpecialExchangeResult result = this.m_Resolver.preProcessSpecialChessExchange(ref TwoStageType, ref AttrType, ref OtherAttrType);
		if (result == SpecialExchangeResult.SER_None)
		{
			this.m_Resolver.ExchangePosChess();
			this.m_Resolver.DoJoinSlide();
			this.CrushAndDoJoin(false);
		}
		else
		{
			this.m_Resolver.ExchangePosChess();
			if (result == SpecialExchangeResult.SER_TwoStageEx)
			{
				this.SpecialExTwoStage(TwoStageType, AttrType, OtherAttrType);
			}
			else
			{
				this.CrushAndDoJoin(false);
			}
		}
        yield break;
	}

	/// <summary>
	/// AddStep counts one used step; StartStepReward uses the same call to spend the remaining
	/// steps.
	/// </summary>
	private void MoveStep()
	{
		this.m_Computer.AddStep();
		this.m_Generator.ProcessStep();
		this.mEventManager.StepsUpdated.Fire();
	}

	private IEnumerator LaterRearrange()
	{
		yield return new WaitForSeconds(3f);
		this.RearrangeBoard(null);
        yield break;
	}

	/// <summary>
	/// Every piece of controller delay state is reset, so the crush pass that follows a drop starts
	/// with no delay chain.
	/// </summary>
	public void DropComplete()
	{
		this.m_Controller.SetDelayType(DelayType.DELAY_NONE);
		this.m_Controller.CleartDelayList();
		this.m_Controller.ClearDelateCount();
		this.m_Controller.ClearStartDelayCrushMark();
		this.m_Controller.CleartDelayWaveType();
		zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.A_ground);
		zooGame.Instance.StartCoroutine(this.LaterChessJoin());
	}

	public void ChessJoin()
	{
		zooGame.Instance.StartCoroutine(this.LaterChessJoin());
	}

	/// <summary>
	/// Waits for the drop animation time, finds joins formed by the dropped chesses, and runs the
	/// next crush pass.
	/// </summary>
	private IEnumerator LaterChessJoin()
	{
		yield return new WaitForSeconds(zooConst.LaterTimes.DropAnimTime);
		this.m_Resolver.DoDropChessJoin(0);
		this.CrushAndDoJoin(false);
        yield break;
	}

	/// <summary>
	/// The central loop of a turn. A pass that crushes either starts or continues a delay chain, or
	/// plays its sound and raises the combo. A pass that crushes nothing ends the combo, then
	/// checks for stage end and for a possible move. With causeDelayCrush true it is the last wave
	/// of a delay chain, and chesses held back for that chain are crushed too.
	/// </summary>
	private void CrushAndDoJoin(bool causeDelayCrush = false)
	{
		if (causeDelayCrush)
		{
			this.m_Controller.ClearDelateCount();
			this.mCrushCount = 0;
		}
		int crushCount = this.StartChessCrushAction(causeDelayCrush);
		// DROPEND is sent on every pass, and CHESSCRUSHING follows right away when something
		// crushed.
		this.mGameStateManager.Operate(GameOperation.DROPEND);
		if (crushCount > 0)
		{
			this.mGameStateManager.Operate(GameOperation.CHESSCRUSHING);
			// A delay chain only starts when the controller has both a delay type and a positive
			// delay count; otherwise the pass counts toward the combo.
			if (this.m_Controller.GetDelayType() != DelayType.DELAY_NONE && this.m_Controller.GetDelateCount() > 0)
			{
				this.mIsWaitingDelayCrush = true;
				this.LaterDelayCrush();
				this.mEventManager.SoundEvents.DelayCrush.Fire(this.m_Controller.GetDelayType());
			}
			else
			{
				this.PlayCrushSound();
				this.mCurrentCombo++;
			}
		}
		else
		{
			// An empty last delay wave only clears the waiting flag; the combo and stage checks
			// are left to the pass that follows the drop.
			if (causeDelayCrush)
			{
				this.mIsWaitingDelayCrush = false;
				return;
			}
			// Worked example: passes crushing after each drop raise the combo to 1, then 2; the
			// next empty pass fires ComboCrush with 2 and resets it. No combo sound plays during
			// the last pang or the step reward.
			if (this.mCurrentCombo > 1 && !this.mGameStateManager.IsLastPang() && !this.mGameStateManager.IsStepReward())
			{
				zooGame.Instance.EventManager.SoundEvents.ComboCrush.Fire(this.mCurrentCombo);
			}
			this.mCurrentCombo = 0;
			if (this.CheckStageEnd())
			{
				return;
			}
			this.CheckActiveChessOnBoard();
		}
	}

	/// <summary>
	/// If the resolver finds no possible move, the board is rearranged at once.
	/// </summary>
	private void CheckActiveChessOnBoard()
	{
		List<BoardPos> activeItems = new List<BoardPos>();
		List<BoardPos> targetList = new List<BoardPos>();
		if (!this.m_Resolver.FindActiveChess(ref activeItems, ref targetList))
		{
			this.RearrangeBoard(null);
		}
	}

	/// <summary>
	/// Returns true when the normal turn flow must stop, either because the stage passed or because
	/// steps ran out; it returns false only when the stage is not passed and steps remain. Each
	/// crush pass that finds nothing ends here, which drives the last-pang and step-reward chains.
	/// </summary>
	public bool CheckStageEnd()
	{
        if (m_Computer.IsGamePass())
        {
            if (!this.mHasShowGameTip)
            {
                this.mGameStateManager.Operate(GameOperation.GAMERESULT);
                this.mEventManager.GameSuccessTip.Fire();
                Loom.QueueOnMainThread(delegate()
                {
                    this.GameEndContinue();
                }, 2f);
                this.mHasShowGameTip = true;
            }
            else
            {
                this.GameEndContinue();
            }
            return true;
        }
        List<PassInfo> failedPassInfoList = this.m_Computer.FailedPassInfoList;
        // WaitForStepsEnd fires on every check in which the step condition is the only one still
        // failing.
        if (failedPassInfoList.Count == 1 && failedPassInfoList[0].type == StagePassType.SPT_Step)
        {
            zooGame.Instance.EventManager.WaitForStepsEnd.Fire();
        }
        if (this.m_Computer.GetRemainStep() > 0)
        {
            return false;
        }
        // With a budget of 1, the first time steps run out shows the add-steps prompt, and the
        // next time the stage fails.
        if (this.mBuy5StepsCount > 0)
        {
            this.mEventManager.StageFailedWaitAddSteps.Fire();
            this.mBuy5StepsCount--;
        }
        else
        {
            this.mGameStateManager.Operate(GameOperation.GAMERESULT);
            this.mEventManager.GameFailTip.Fire();
            Loom.QueueOnMainThread(delegate()
            {
                this.StageComplete(false);
            }, 2f);
        }
        return true;
	}

	/// <summary>
	/// Decides what to do after a pass. On the first call neither phase is active, so the last pang
	/// begins. During the last pang, remaining specials explode one at a time until none are left,
	/// and then the step reward starts. During the step reward, a second call finds no steps left,
	/// because they were spent, and the stage completes as won.
	/// </summary>
	private void GameEndContinue()
	{
		if (this.mGameStateManager.IsLastPang())
		{
			if (this.GetSpecialChessList().Count > 0)
			{
				this.DoLastPang();
			}
			else
			{
				this.StartStepReward();
			}
		}
		else if (this.mGameStateManager.IsStepReward())
		{
			this.StartStepReward();
		}
		else
		{
			this.LastPang();
		}
	}

	/// <summary>
	/// Only one of the shock-wave, hurricane or normal sounds plays, in that priority order; the
	/// gas and collect sounds are checked on their own and can play alongside it.
	/// </summary>
	private void PlayCrushSound()
	{
		if (this.mEachCrushAttrs.Contains(MovingChessAttr.CT_SpecialHorizontalShockWave) || this.mEachCrushAttrs.Contains(MovingChessAttr.CT_SpecialVerticalShockWave))
		{
			this.mEventManager.SoundEvents.PlaySound(VoiceType.G_shockwave);
		}
		else if (this.mEachCrushAttrs.Contains(MovingChessAttr.CT_SpecialHurricane))
		{
			this.mEventManager.SoundEvents.PlaySound(VoiceType.G_bomb);
		}
		else if (this.mEachCrushAttrs.Contains(MovingChessAttr.CT_NormalUnit))
		{
			this.mEventManager.SoundEvents.ChessCrush.Fire(this.mCurrentCombo);
		}
		if (this.mEachCrushAttrs.Contains(MovingChessAttr.CT_SpecialGas))
		{
			this.mEventManager.SoundEvents.PlaySound(VoiceType.G_ghostsing);
		}
		if (this.mEachCrushAttrs.Contains(MovingChessAttr.CT_COLLECT1))
		{
			this.mEventManager.SoundEvents.PlaySound(VoiceType.G_ballooncreate);
		}
	}

	/// <summary>
	/// Returns the first active chess followed by all targets, or only the targets when there is no
	/// active chess; the result is empty when there is no move.
	/// </summary>
	public List<BoardPos> GetActiveChessList()
	{
		List<BoardPos> activeItems = new List<BoardPos>();
		List<BoardPos> targetList = new List<BoardPos>();
		this.m_Resolver.FindActiveChess(ref activeItems, ref targetList);
		List<BoardPos> result = new List<BoardPos>();
		if (activeItems.Count > 0)
		{
			result.Add(activeItems[0]);
		}
		result.AddRange(targetList);
		return result;
	}

	/// <summary>
	/// The IsComplete guard means the completion event fires once, even when several fail or win
	/// paths reach this method. The state changes right away, and the event fires only after
	/// StageCompleteWaitTime.
	/// </summary>
	private void StageComplete(bool result)
	{
        if (this.mGameStateManager.IsComplete())
        {
            return;
        }
        this.mGameStateManager.Operate(GameOperation.COMPLETE);
        Loom.QueueOnMainThread(delegate()
        {
            this.mEventManager.StageComplete.Fire(result);
        }, zooConst.LaterTimes.StageCompleteWaitTime);
    }

	/// <summary>
	/// Disables the add-steps button, then either announces the last pang and starts the explosions
	/// after LastPangWaitTime, or goes straight to the step reward when there are no special
	/// chesses.
	/// </summary>
	private void LastPang()
	{
		zooGame.Instance.CurrentGameScene.GameUiController.Disable5Steps();
		this.mGameStateManager.Operate(GameOperation.LASTPANG);
		List<MovingChess> specialChessList = this.GetSpecialChessList();
		if (specialChessList.Count > 0)
		{
			this.mEventManager.LastPangStart.Fire(zooConst.LastPangType.LastPang);
			Loom.QueueOnMainThread(new Action(this.DoLastPang), zooConst.LaterTimes.LastPangWaitTime);
		}
		else
		{
			this.StartStepReward();
		}
	}

	/// <summary>
	/// Explodes only the first special chess in the row-major scan. The crush pass that follows
	/// ends in CheckStageEnd and GameEndContinue, which call back here for the next special. The
	/// pass runs only if MarkMovingChessJoin accepts the cell.
	/// </summary>
	private void DoLastPang()
	{
		List<MovingChess> specialChessList = this.GetSpecialChessList();
		if (specialChessList.Count == 0)
		{
			return;
		}
		MovingChess movingChess = specialChessList[0];
		int row = movingChess.GetCurGrid().m_Row;
		int col = movingChess.GetCurGrid().m_Col;
		int movingChessResolverPack = this.m_Board.GetMovingChessResolverPack();
		int movingChessCurJoinIndex = this.m_Board.GetMovingChessCurJoinIndex();
		if (this.m_Board.MarkMovingChessJoin(movingChessResolverPack, movingChessCurJoinIndex, row, col, true))
		{
			this.m_Controller.MarkSpecialChessExplosion(movingChessResolverPack, movingChessCurJoinIndex, row, col, 0, MovingChessType.MCT_None);
			this.CrushAndDoJoin(false);
		}
	}

	/// <summary>
	/// remainStep is captured when this is called, and three independent timers use it. For
	/// example, with 3 steps left and StepToReward of 2, up to 6 distinct random chesses are picked
	/// after WaitStepRewardTotalTime. At 2.5 seconds three AddStep calls bring the remaining steps
	/// to 0, and at 4.5 seconds the end event fires.
	/// </summary>
	private void StartStepReward()
	{
		int remainStep = this.m_Computer.GetRemainStep();
		if (remainStep > 0)
		{
			// A new UI pack keeps the reward crushes apart from the joins of the last normal pass.
			this.mUIJointPack++;
			Debug.Log("Start step reward");
			this.mGameStateManager.Operate(GameOperation.STEPREWARD);
			this.mEventManager.LastPangStart.Fire(zooConst.LastPangType.StepReward);
			Loom.QueueOnMainThread(delegate()
			{
				List<MovingChess> list = new List<MovingChess>();
				List<MovingChess> allMovingChessList = this.GetAllMovingChessList();
				for (int i = 0; i < remainStep * zooConst.StepToReward; i++)
				{
					// Stops early when every chess on the board is already picked, so no chess is
					// chosen twice.
					if (allMovingChessList.Count <= 0)
					{
						break;
					}
					int index = ZooUtils.Random() % allMovingChessList.Count;
					MovingChess movingChess = allMovingChessList[index];
					list.Add(movingChess);
					allMovingChessList.Remove(movingChess);
				}
				this.StepRewardCrush(list);
			}, zooConst.LaterTimes.WaitStepRewardTotalTime);
			Loom.QueueOnMainThread(delegate()
			{
				for (int i = 0; i < remainStep; i++)
				{
					this.m_Computer.AddStep();
					this.m_Generator.ProcessStep();
				}
				this.mEventManager.StepsUpdated.Fire();
			}, 2.5f);
			Loom.QueueOnMainThread(delegate()
			{
				this.mEventManager.LastPangStart.Fire(zooConst.LastPangType.StepRewardPetEnd);
			}, 4.5f);
		}
		else
		{
			this.StageComplete(true);
		}
	}

	/// <summary>
	/// A bubble appears over each chosen chess at once, and 2 seconds later the chesses are crushed
	/// as one new UI pack, each removed from the board, recorded as a last-pang resolve entry and
	/// scored. chessList is a copy because the caller's list is cleared before the delayed code
	/// runs.
	/// </summary>
	private void StepRewardCrush(List<MovingChess> lastChessList)
	{
		this.mRayBubblePos = GameObject.Find(zooConst.RayBubbleRoot);
		int remainStep = this.m_Computer.GetRemainStep();
		List<MovingChess> chessList = new List<MovingChess>();
		List<GameObject> bubbleList = new List<GameObject>();
		foreach (MovingChess movingChess in lastChessList)
		{
			chessList.Add(movingChess);
			this.EachStepRewardCrush(movingChess, bubbleList);
		}
		lastChessList.Clear();
		Loom.QueueOnMainThread(delegate()
		{
			this.mUIJointPack++;
			foreach (MovingChess movingChess in chessList)
			{
				movingChess.SetState(ChessState.CS_Crush);
				// Giving each chess the current join index lets the dead-chess handler collect
				// them into one pack and trigger a single slide once they have all died.
				movingChess.SetJoin(this.m_Board.GetMovingChessCurJoinIndex());
				this.AddCrushCount(movingChess);
				this.m_Board.SetMovingChess(movingChess.GetCurGrid().m_Row, movingChess.GetCurGrid().m_Col, null, true);
				int row = movingChess.GetCurGrid().m_Row;
				int col = movingChess.GetCurGrid().m_Col;
				this.m_Board.MarkMovingChessJoin(-1, -1, row, col, true);
				int movingChessResolverPack = this.m_Board.GetMovingChessResolverPack();
				this.m_Board.GetMovingLayer().AdditionResolveDatasDirect(movingChessResolverPack, row, col, ComputeType.LASTPANG);
				this.m_Computer.AddScore();
			}
			zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.A_combo3);
			foreach (GameObject bubble in bubbleList)
			{
				bubble.Recycle();
			}
			Debug.Log("StepRewardCrush DoJoinSlide");
		}, 2f);
	}

	/// <summary>
	/// The pooled bubble sits at the chess's world position, and StepRewardCrush recycles it once
	/// the crush has run.
	/// </summary>
	private void EachStepRewardCrush(MovingChess movingChess, List<GameObject> bubbleList)
	{
		GameObject gameObject = zooGame.Instance.PoolManager.CreateRayBubble();
		gameObject.transform.position = movingChess.ChessObject.transform.position;
		bubbleList.Add(gameObject);
	}

	/// <summary>
	/// Row-major order, row 0 first, so DoLastPang always picks the lowest-indexed special chess.
	/// </summary>
	private List<MovingChess> GetSpecialChessList()
	{
		List<MovingChess> list = new List<MovingChess>();
		for (int i = 0; i < this.m_Board.GetRow(); i++)
		{
			for (int j = 0; j < this.m_Board.GetCol(); j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null && movingChess.IsSpecialChess())
				{
					list.Add(movingChess);
				}
			}
		}
		return list;
	}

	private List<MovingChess> GetAllMovingChessList()
	{
		List<MovingChess> list = new List<MovingChess>();
		for (int i = 0; i < this.m_Board.GetRow(); i++)
		{
			for (int j = 0; j < this.m_Board.GetCol(); j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null)
				{
					list.Add(movingChess);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// The controller marks the next wave for the current delay type and returns the wave count;
	/// gas-to-gas chains use their own timings. A count of 1 means the final wave, which crushes
	/// the held-back chesses after lateTime. Any other count, including 0 for delay types not
	/// listed, runs a normal pass after delayTime, and that pass may schedule yet another wave.
	/// </summary>
	private void LaterDelayCrush()
	{
		DelayType delayType = this.m_Controller.GetDelayType();
		int waveCount = 0;
		float delayTime = zooConst.LaterTimes.DelayCrushTime;
		float lateTime = zooConst.LaterTimes.LastDelayCrushTime;
		if (delayType == DelayType.DELAY_GAS2SHOCK_WAVE)
		{
			waveCount = this.m_Controller.MarkGas2ShockWaveDelay();
		}
		else if (delayType == DelayType.DELAY_GAS2HURRICANE)
		{
			waveCount = this.m_Controller.MarkGas2HurricaneDelay();
		}
		else if (delayType == DelayType.DELAY_GAS2GAS)
		{
			waveCount = this.m_Controller.MarkGas2GasDelay();
			delayTime = zooConst.LaterTimes.DelayGasCrushTime;
			lateTime = zooConst.LaterTimes.LastDelayGasCrushTime;
		}
		if (waveCount == 1)
		{
			Loom.QueueOnMainThread(delegate()
			{
				this.CrushAndDoJoin(true);
			}, lateTime);
		}
		else
		{
			Loom.QueueOnMainThread(delegate()
			{
				this.CrushAndDoJoin(false);
			}, delayTime);
		}
	}

	/// <summary>
	/// Runs once a whole UI pack of crushed chesses has died: it scores, sends the per-type counts,
	/// drops the board and starts the drop animations.
	/// </summary>
	private void DoJoinSlide()
	{
		this.mGameStateManager.Operate(GameOperation.DROPPING);
		this.m_Computer.AddScore();
		zooGame.Instance.EventManager.AnimalCountChanged.Fire(new object[]
		{
			this.m_Computer.ChessCount0,
			this.m_Computer.ChessCount1,
			this.m_Computer.ChessCount2,
			this.m_Computer.ChessCount3,
			this.m_Computer.ChessCount4,
			this.m_Computer.ChessCount5
		});
		this.m_Resolver.DoChessDrop();
		this.mTotalDropCount += this.DropAnimation();
		// When nothing moved, no drop-complete event will arrive, so DROPEND is sent here, and a
		// passed stage starts its next join check directly.
		if (this.mTotalDropCount <= 0)
		{
			this.mGameStateManager.Operate(GameOperation.DROPEND);
			if (this.Computer.IsGamePass())
			{
				zooGame.Instance.StartCoroutine(this.LaterChessJoin());
			}
		}
	}

	/// <summary>
	/// The chess objects are read before the reshuffle, then split into collect chesses, which are
	/// recycled, and others, which get their rearrange-hide animation. The new layout is hidden
	/// first and shown after RearrangeStep1WaitTime, while onComplete runs after 1 second whether
	/// or not the display is done.
	/// </summary>
	public void RearrangeBoard(Action onComplete = null)
	{
		zooGame.Instance.CurrentGameScene.RearrangeStart();
		List<MovingChess> collectList = new List<MovingChess>();
		List<MovingChess> otherList = new List<MovingChess>();
		for (int i = 0; i < this.m_Board.GetRow(); i++)
		{
			for (int j = 0; j < this.m_Board.GetCol(); j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null)
				{
					if (movingChess.IsCollect1())
					{
						collectList.Add(movingChess);
					}
					else
					{
						otherList.Add(movingChess);
					}
				}
			}
		}
		this.m_Board.ReArrangeMovingLayer();
		this.m_Generator.RearrangeBoard();
		this.HideNewArrangedBoard();
		foreach (MovingChess movingChess in otherList)
		{
			movingChess.ChessComp.RearrangeHide();
		}
		foreach (MovingChess movingChess in collectList)
		{
			movingChess.ChessComp.RecycleThis();
		}
		Loom.QueueOnMainThread(new Action(this.ShowNewArrangedBoard), zooConst.LaterTimes.RearrangeStep1WaitTime);
		Loom.QueueOnMainThread(delegate()
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}, 1f);
	}

	/// <summary>
	/// Only attributes from CT_NormalUnit to CT_SpecialGas by enum order are displayed.
	/// </summary>
	private void ShowNewArrangedBoard()
	{
		for (int i = 0; i < this.m_Board.GetRow(); i++)
		{
			for (int j = 0; j < this.m_Board.GetCol(); j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null && movingChess.GetAttr() >= MovingChessAttr.CT_NormalUnit && movingChess.GetAttr() <= MovingChessAttr.CT_SpecialGas)
				{
					movingChess.ChessComp.Display();
				}
			}
		}
	}

	/// <summary>
	/// Scales distance from the point (3.5, 3.5): a chess at that point gets 0.1, and one as far
	/// away as the point is from the origin (about 4.95) gets 0.
	/// </summary>
	private float GetDelay(MovingChess movingChess)
	{
		Vector3 vec = new Vector3(3.5f, 3.5f);
		Vector3 chessPos = BoardUtil.GetChessPos(movingChess.GetCurGrid().m_Row, movingChess.GetCurGrid().m_Col);
		float magnitude = (chessPos - vec).magnitude;
		return (1f - magnitude / vec.magnitude) * 0.1f;
	}

	/// <summary>
	/// Special chesses show their special display and then hide; collect chesses stay visible and
	/// skip the hide; other chesses in the range are hidden.
	/// </summary>
	private void HideNewArrangedBoard()
	{
		for (int i = 0; i < this.m_Board.GetRow(); i++)
		{
			for (int j = 0; j < this.m_Board.GetCol(); j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null && movingChess.GetAttr() >= MovingChessAttr.CT_NormalUnit && movingChess.GetAttr() <= MovingChessAttr.CT_SpecialGas)
				{
					if (movingChess.IsSpecialChess())
					{
						movingChess.DisplaySpecial();
					}
                    else if (movingChess.IsCollect1())
                    {
	                    movingChess.ChessComp.Display();
	                    continue;
                    }
					movingChess.ChessComp.HideDisplay();
				}
			}
		}
	}

	/// <summary>
	/// Scans the largest possible board, bottom row first and left to right, and returns how many
	/// chesses the pass counted. Each call opens a new UI pack and clears the attributes collected
	/// by the previous pass.
	/// </summary>
	private int StartChessCrushAction(bool bCauseDelayCrush = false)
	{
		this.mEachCrushAttrs.Clear();
		this.mUIJointPack++;
		int crushCount = 0;
		int col = (int)BoardMaxColDef.BoardMaxCol;
		int row = (int)BoardMaxRowDef.BoardMaxRow;
		for (int i = row - 1; i >= 0; i--)
		{
			for (int j = 0; j < col; j++)
			{
				crushCount += this.StartOneChessCrushAction(i, j, bCauseDelayCrush);
			}
		}
		return crushCount;
	}

	/// <summary>
	/// Only active or stable chesses with a join index above 0 take part. A chess held for a delay
	/// chain, outside the final wave, is counted so the chain keeps going, but it stays on the
	/// board. Gas crushes keep their delay flag, and all other crushes clear it.
	/// </summary>
	private int StartOneChessCrushAction(int row, int col, bool bCauseDelayCrush)
	{
		int crushCount = 0;
		MovingChess movingChess = this.m_Board.GetMovingChess(row, col);
		if (movingChess == null)
		{
			return crushCount;
		}
		if (movingChess.WasActive() || movingChess.WasStable())
		{
			if (movingChess.GetJoin() > 0)
			{
				bool delayCrush = movingChess.GetDelayCrush();
				if (delayCrush && !bCauseDelayCrush)
				{
					crushCount++;
					this.AddCrushCount(movingChess);
				}
				else if (movingChess.GetCrushType() == MovingChessType.MCT_SpecialGas)
				{
					this.AddCrushCount(movingChess);
					movingChess.SetState(ChessState.CS_Crush);
					crushCount++;
				}
				else
				{
					this.AddCrushCount(movingChess);
					movingChess.SetDelayCrush(false);
					movingChess.SetState(ChessState.CS_Crush);
					crushCount++;
				}
				// Only chesses really set to crushing are recorded for sound and taken off the
				// board cell; the object itself lives on until its dead event arrives.
				if (movingChess.GetState() == ChessState.CS_Crush)
				{
					this.mEachCrushAttrs.Add(movingChess.GetAttr());
					this.m_Board.SetMovingChess(row, col, null, true);
				}
			}
		}
		return crushCount;
	}

	/// <summary>
	/// Groups generate ids by join index without duplicates, and records the join's UI pack the
	/// first time the join is seen.
	/// </summary>
	private void AddCrushCount(MovingChess movingChess)
	{
		int join = movingChess.GetJoin();
		if (this.mJoinPackCrushCount.ContainsKey(join))
		{
			List<int> list = this.mJoinPackCrushCount[join];
			if (!list.Contains(movingChess.GetGenarateID()))
			{
				list.Add(movingChess.GetGenarateID());
			}
			this.mJoinPackCrushCount[join] = list;
		}
		else
		{
			List<int> value = new List<int>
			{
				movingChess.GetGenarateID()
			};
			this.mJoinPackCrushCount.Add(join, value);
		}
		if (!this.mUIJoinPackDic.ContainsKey(join))
		{
			this.mUIJoinPackDic.Add(join, this.mUIJointPack);
		}
	}

	/// <summary>
	/// Start points are computed first. Then each just-dropped chess gets a path animation whose
	/// callback counts down mTotalDropCount, and its flag is cleared so it is not animated twice.
	/// </summary>
	private int DropAnimation()
	{
		int result = 0;
		int row = this.m_Board.GetRow();
		int col = this.m_Board.GetCol();
		this.CalcDisplayPosForDropChess(row, col);
		for (int i = 0; i < row; i++)
		{
			for (int j = 0; j < col; j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null)
				{
					if (movingChess.GetJustDrop())
					{
						result++;
						movingChess.PathAnimation(new zooEventManager.EventCallback(this.EachMovingChessDropComplete));
						movingChess.SetJustDrop(false);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Groups new chesses (drop index above 0) by the nearest column that has a drop point. Chesses
	/// whose own column has a drop point are moved to the end of their group. The group is then
	/// stacked upward from the row above that column's first drop row.
	/// </summary>
	private void CalcStartPosForDropChess(int Rows, int Cols)
	{
		Dictionary<int, LinkedList<MovingChess>> dictionary = new Dictionary<int, LinkedList<MovingChess>>();
		for (int i = 0; i < Cols; i++)
		{
			dictionary.Add(i, new LinkedList<MovingChess>());
		}
		for (int j = 0; j < Cols; j++)
		{
			int closedColHasDropPoint = this.m_Board.GetStaticLayer().GetClosedColHasDropPoint(j);
			for (int k = Rows - 1; k >= 0; k--)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(k, j);
				if (movingChess != null)
				{
					if (movingChess.GetJustDrop() && movingChess.GetDropIndex() > 0)
					{
						LinkedList<MovingChess> linkedList = dictionary[closedColHasDropPoint];
						linkedList.AddLast(movingChess);
					}
				}
			}
		}
		LinkedList<MovingChess> dropPointChess = new LinkedList<MovingChess>();
		foreach (KeyValuePair<int, LinkedList<MovingChess>> pair in dictionary)
		{
			int key = pair.Key;
			LinkedList<MovingChess> value = pair.Value;
			if (value.Count != 0)
			{
				dropPointChess.Clear();
				foreach (MovingChess movingChess in value)
				{
					int col = movingChess.GetCurGrid().m_Col;
					if (this.m_Board.GetStaticLayer().HasColDropPoint(col))
					{
						dropPointChess.AddLast(movingChess);
					}
				}
				foreach (MovingChess movingChess in dropPointChess)
				{
					value.Remove(movingChess);
				}
				foreach (MovingChess movingChess in dropPointChess)
				{
					value.AddLast(movingChess);
				}
				dropPointChess.Clear();
				int nextRowIndex = this.m_Board.GetStaticLayer().GetFirstRowHasDropPoint(key) - 1;
				foreach (MovingChess movingChess in value)
				{
					movingChess.ChangeStartPoint(nextRowIndex, key);
					movingChess.DropRowIndex = nextRowIndex;
					movingChess.DropColIndex = key;
					nextRowIndex--;
					Debug.Log(movingChess.GetGenarateID() + " " + movingChess.GetDropPath()[1].m_Row + "," + movingChess.GetDropPath()[1].m_Col);
					Debug.Log(movingChess.GetGenarateID() + " " + movingChess.DropRowIndex + "," + movingChess.DropColIndex);
				}
			}
		}
	}

	/// <summary>
	/// Two passes over new chesses. The first gives each one a start point and a source column,
	/// taken from the first cell of its drop path and moved to the nearest drop-point column when
	/// that cell is not a drop point. The second orders each source column's chesses by landing
	/// cell and restacks them above the board.
	/// </summary>
	private void CalcDisplayPosForDropChess(int Rows, int Cols)
	{
		Dictionary<int, List<MovingChess>> dictionary = new Dictionary<int, List<MovingChess>>();
		for (int i = 0; i < Cols; i++)
		{
			dictionary.Add(i, new List<MovingChess>(Rows));
		}
		int firstStartRow = this.m_Board.GetStaticLayer().GetFirstRowHasDropPoint() - 1;
		int startRow = firstStartRow;
		for (int j = 0; j < Cols; j++)
		{
			// startRow keeps counting down across columns and goes back to the first start row
			// only when this column and the one to its left both have drop points.
			if (j > 0 && this.m_Board.GetStaticLayer().HasColDropPoint(j) && this.m_Board.GetStaticLayer().HasColDropPoint(j - 1))
			{
				startRow = firstStartRow;
			}
			for (int k = Rows - 1; k >= 0; k--)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(k, j);
				if (movingChess != null)
				{
					if (movingChess.GetJustDrop() && movingChess.GetDropIndex() > 0)
					{
						int col = j;
						List<BoardPos> dropPath = movingChess.GetDropPath();
						if (dropPath != null && dropPath.Count > 0)
						{
							col = dropPath[0].m_Col;
						}
						if (!this.m_Board.GetStaticLayer().IsChessDropPoint(k, col))
						{
							col = this.m_Board.GetStaticLayer().GetClosedColHasDropPoint(col);
						}
						movingChess.ChangeStartPoint(startRow, col);
						movingChess.DropRowIndex = startRow;
						movingChess.DropColIndex = col;
						startRow--;
						List<MovingChess> list = dictionary[col];
						list.Add(movingChess);
					}
				}
			}
		}
		foreach (KeyValuePair<int, List<MovingChess>> pair in dictionary)
		{
			int dropCol = pair.Key;
			List<MovingChess> value = pair.Value;
			if (value.Count != 0)
			{
				// Sorts by row plus 8 times the column offset from the source column, largest
				// first. For example, in source column 2, a chess landing at (3,3) has key 11 and
				// one landing at (5,2) has key 5, so the first gets DropRowIndex -1 and the second
				// -2.
				value.Sort((MovingChess left, MovingChess right) => {
	                BoardPos leftLanding = left.GetDropPath()[left.GetDropPath().Count - 1];
	                BoardPos rightLanding = right.GetDropPath()[right.GetDropPath().Count - 1];
	                int leftKey = leftLanding.m_Row + Mathf.Abs(leftLanding.m_Col - dropCol) * 8;
	                return (rightLanding.m_Row + Mathf.Abs(rightLanding.m_Col - dropCol) * 8).CompareTo(leftKey);
	            });
				for (int i = 0; i < value.Count; i++)
				{
					MovingChess movingChess = value[i];
					movingChess.DropRowIndex = -1 - i;
					movingChess.ChangeStartPoint();
				}
			}
		}
	}

	/// <summary>
	/// The drop-complete event fires once, when the last running drop animation finishes.
	/// </summary>
	private void EachMovingChessDropComplete()
	{
		this.mTotalDropCount--;
		if (this.mTotalDropCount == 0)
		{
			Debug.Log("Chess Drop Complete");
			this.mEventManager.DoDropComplete.Fire();
		}
	}

	/// <summary>
	/// When the first attribute is not gas, it decides the board-wide effect; for example, gas
	/// swapped with a hurricane keeps the other attribute and gives AllHurricane. Every chess of
	/// TippingType is then joined and exploded, and in delay mode the explosion starts the delay
	/// chain from mark 0.
	/// </summary>
	private void SpecialExTwoStage(MovingChessType TippingType, MovingChessAttr AttrType, MovingChessAttr OtherAttrType)
	{
		int movingChessResolverPack = this.m_Board.GetMovingChessResolverPack();
		int movingChessCurJoinIndex = this.m_Board.GetMovingChessCurJoinIndex();
		if (AttrType != MovingChessAttr.CT_SpecialGas)
		{
			OtherAttrType = AttrType;
		}
		ComputeType computeType;
		switch (OtherAttrType)
		{
		case MovingChessAttr.CT_SpecialVerticalShockWave:
			computeType = ComputeType.AllShockWave;
			break;
		case MovingChessAttr.CT_SpecialHorizontalShockWave:
			computeType = ComputeType.AllShockWave;
			break;
		case MovingChessAttr.CT_SpecialHurricane:
			computeType = ComputeType.AllHurricane;
			break;
		case MovingChessAttr.CT_SpecialGas:
			computeType = ComputeType.AllGos;
			break;
		default:
			computeType = ComputeType.None;
			break;
		}
		if (computeType != ComputeType.None)
		{
			// Row and column -1 record the effect for the whole board rather than for one cell.
			this.m_Board.GetMovingLayer().AdditionResolveDatasDirect(movingChessResolverPack, -1, -1, computeType);
		}
		for (int i = 0; i < this.m_Board.GetMovingLayer().GetRow(); i++)
		{
			for (int j = 0; j < this.m_Board.GetMovingLayer().GetCol(); j++)
			{
				MovingChess movingChess = this.m_Board.GetMovingChess(i, j);
				if (movingChess != null && movingChess.GetMovingChessType() == TippingType)
				{
					if (this.m_Board.MarkMovingChessJoin(movingChessResolverPack, movingChessCurJoinIndex, i, j, true))
					{
						if (this.m_Controller.GetDelayType() != DelayType.DELAY_NONE)
						{
							this.m_Controller.SetStartDelayCrushMark(0);
							this.m_Controller.MarkSpecialChessExplosion(movingChessResolverPack, movingChessCurJoinIndex, i, j, 1, MovingChessType.MCT_None);
						}
						else
						{
							this.m_Controller.MarkSpecialChessExplosion(movingChessResolverPack, movingChessCurJoinIndex, i, j, -1, MovingChessType.MCT_None);
						}
					}
				}
			}
		}
		this.CrushAndDoJoin(false);
	}

	public StageConditionData GetStageConditionData()
	{
		return this.m_Board.GetStageConditionData();
	}

	/// <summary>
	/// Old resolve packs are cleared first. The resolver swaps the two positions whatever the
	/// result is, but the slide and crush pass run only for a normal success, a swap of two special
	/// items, or a swap involving one gas.
	/// </summary>
	public void ExchangeChessPos(int origRow, int origCol, int destRow, int destCol)
	{
		MovingLayer movingLayer = this.m_Board.GetMovingLayer();
		if (movingLayer != null)
		{
			movingLayer.ClearResolvePacks();
		}
		ExchangeChessResult exchangeChessResult = this.m_Resolver.Exchange(origRow, origCol, destRow, destCol);
		this.m_Resolver.ExchangePosChess(new BoardPos(origRow, origCol), new BoardPos(destRow, destCol));
		if (exchangeChessResult == ExchangeChessResult.ECR_NormalExchangeSucc || exchangeChessResult == ExchangeChessResult.ECR_BothSpecialItemExchange || exchangeChessResult == ExchangeChessResult.ECR_OneGasExchange)
		{
			this.m_Resolver.DoJoinSlide();
			this.CrushAndDoJoin(false);
		}
	}

	public MovingChess GetMovingChess(int row, int col)
	{
		return this.m_Board.GetMovingChess(row, col);
	}

	/// <summary>
	/// Returns false for gas and leaves it alone. For any other chess it returns true and starts a
	/// crush pass, with a special explosion for special chesses, only if the cell is accepted as a
	/// join.
	/// </summary>
	public bool DisappearChess(BoardPos boardPos)
	{
		MovingChess movingChess = this.m_Board.GetMovingChess(boardPos.m_Row, boardPos.m_Col);
		if (movingChess.IsGas())
		{
			return false;
		}
		int movingChessResolverPack = this.m_Board.GetMovingChessResolverPack();
		int movingChessCurJoinIndex = this.m_Board.GetMovingChessCurJoinIndex();
		if (this.m_Board.MarkMovingChessJoin(movingChessResolverPack, movingChessCurJoinIndex, boardPos.m_Row, boardPos.m_Col, true))
		{
			if (movingChess.IsSpecialChess())
			{
				this.m_Controller.MarkSpecialChessExplosion(movingChessResolverPack, movingChessCurJoinIndex, boardPos.m_Row, boardPos.m_Col, 0, MovingChessType.MCT_None);
			}
			this.CrushAndDoJoin(false);
		}
		return true;
	}

	public void ClearResolvePacks()
	{
		MovingLayer movingLayer = this.m_Board.GetMovingLayer();
		if (movingLayer != null)
		{
			movingLayer.ClearResolvePacks();
		}
	}

	/// <summary>
	/// Calls Exchange without clearing resolve packs or swapping positions.
	/// </summary>
	public ExchangeChessResult GetExchangeResult(int origRow, int origCol, int destRow, int destCol)
	{
		return this.m_Resolver.Exchange(origRow, origCol, destRow, destCol);
	}

	public void SwapBegin()
	{
		this.mGameStateManager.Operate(GameOperation.SWAPBEGIN);
	}

	public void SwapEnd()
	{
		this.mGameStateManager.Operate(GameOperation.SWAPEND);
	}

	/// <summary>
	/// Removes the dead chess's id from its join. When every join in the same UI pack is empty, the
	/// crush phase ends and the board slides; only this join's entry is removed, and the empty
	/// lists left for its sibling joins do not block later checks.
	/// </summary>
	private void ChessChessmanDead(object chess)
	{
		MovingChess movingChess = chess as MovingChess;
		if (movingChess.IsCollect1())
		{
			Debug.Log("Collect Dead " + Time.time);
			this.mEventManager.Collect1CountChanged.Fire(this.m_Computer.GetCurrentCollect1Count());
		}
		int join = movingChess.GetJoin();
		if (this.mJoinPackCrushCount.ContainsKey(join))
		{
			List<int> list = this.mJoinPackCrushCount[join];
			list.Remove(movingChess.GetGenarateID());
			this.mJoinPackCrushCount[join] = list;
			if (this.IsUIJoinPackAllCrushed(join))
			{
				this.mGameStateManager.Operate(GameOperation.CRUSHEND);
				this.DoJoinSlide();
				this.mJoinPackCrushCount.Remove(join);
			}
		}
	}

	/// <summary>
	/// The join must already have a UI pack, which AddCrushCount records together with its id list.
	/// For example, joins 4 and 5 crushed in the same pass share a UI pack, so a death in join 4
	/// returns false while join 5 still holds ids.
	/// </summary>
	public bool IsUIJoinPackAllCrushed(int joinPack)
	{
		int uiJoinPack = this.mUIJoinPackDic[joinPack];
		foreach (KeyValuePair<int, int> pair in this.mUIJoinPackDic)
		{
			if (pair.Value == uiJoinPack)
			{
				if (this.mJoinPackCrushCount.ContainsKey(pair.Key))
				{
					List<int> list = this.mJoinPackCrushCount[pair.Key];
					if (list.Count > 0)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Shows or hides the hint marker on the chess at that position.
	/// </summary>
	public void DisplayChessHint(BoardPos boardPose, bool display = true)
	{
		MovingChess movingChess = this.m_Board.GetMovingChess(boardPose.m_Row, boardPose.m_Col);
		movingChess.DisplayHint(display);
	}
}
