/*
 * A state machine for the game session. mRules maps each state to the operations it accepts and
 * the action that sets the next state. InitRule must run before InitTransitions, because the
 * transitions index the per-state dictionaries that InitRule creates. Operate applies a listed
 * transition and fires ZooGameStateChanged. SetState bypasses the table and fires nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 游戏状态管理器
/// </summary>
public class ZooGameStateManager
{
	/// <summary>
	/// Starts at the enum's zero value until SetState or a transition changes it.
	/// </summary>
	private ZooGameState mGameState;
	private Dictionary<ZooGameState, Dictionary<ZooGameOperation, Action>> mRules;

	public ZooGameStateManager()
	{
		InitRule();
		InitTransitions();
	}

	public ZooGameState CurrentState
	{
		get { return mGameState; }
	}

	/// <summary>
	/// 直接设置游戏状态，非正常游戏流程，用于进游戏时根据游戏实际情况设置初始状态
	/// </summary>
	public void SetState(ZooGameState state)
	{
		mGameState = state;
	}

	private void InitTransitions()
	{
		//使用了道具
		mRules[ZooGameState.PLAYING][ZooGameOperation.USE_TOOL] = () => { mGameState = ZooGameState.USINGTOOL; };

		//使用道具动作完成
		mRules[ZooGameState.USINGTOOL][ZooGameOperation.USE_TOOL_COMPLETE] = () =>
		{
			mGameState = ZooGameState.PLAYING;
		};

		mRules[ZooGameState.USINGTOOL][ZooGameOperation.PLAYING] = () => { mGameState = ZooGameState.PLAYING; };

		//游戏背景加载完毕
		mRules[ZooGameState.NONE][ZooGameOperation.GAME_READY] = () => { mGameState = ZooGameState.GAMEREADY; };
		//开始游戏
		mRules[ZooGameState.GAMEREADY][ZooGameOperation.PLAYING] = () => { mGameState = ZooGameState.PLAYING; };
		//新手教学
		mRules[ZooGameState.GAMEREADY][ZooGameOperation.USER_GUIDE] = () => { mGameState = ZooGameState.USERGUIDE; };

		mRules[ZooGameState.USERGUIDE][ZooGameOperation.PLAYING] = () => { mGameState = ZooGameState.PLAYING; };

		//游戏中暂停
		mRules[ZooGameState.PLAYING][ZooGameOperation.PAUSE] = () => { mGameState = ZooGameState.PAUSE; };
		//游戏暂停状态下继续游戏
		mRules[ZooGameState.PAUSE][ZooGameOperation.PLAYING] = () => { mGameState = ZooGameState.PLAYING; };
	}

	private void InitRule()
	{
		mRules = new Dictionary<ZooGameState, Dictionary<ZooGameOperation, Action>>();
		// Every state gets an empty table, so mRules[mGameState] always has an entry. Only the
		// operation lookup can miss.
		foreach (ZooGameState state in Enum.GetValues(typeof(ZooGameState)))
		{
			mRules[state] = new Dictionary<ZooGameOperation, Action>();
		}
	}

	public void Operate(ZooGameOperation op)
	{
		try
		{
			// A missing transition throws KeyNotFoundException and is ignored, and then no
			// state-change event fires. Any other exception reaches the caller.
			mRules[mGameState][op]();
			EventExtensions.Fire(zooGame.Instance.EventManager.ZooGameStateChanged, mGameState);
		}
		catch (KeyNotFoundException)
		{
		}
	}

	public bool IsUserGuide()
	{
		return CurrentState == ZooGameState.USERGUIDE;
	}
}
