using zoo;

/// <summary>
/// Where a stage's board is: stable, swapping, crushing or dropping, and which end phase the stage
/// has reached: its result decided, the last pang, the step reward, complete.
/// </summary>
public class GameStateMgr
{
    private enum BoardState { Balance, Swapping, Crushing, Dropping }

    private enum Phase { Playing, Complete, LastPang, StepReward, Result }

    private BoardState mBoardState = BoardState.Balance;
    private Phase mPhase = Phase.Playing;

    public void Operate(GameOperation operation)
    {
        switch (operation)
        {
            case GameOperation.START:
                mBoardState = BoardState.Balance;
                mPhase = Phase.Playing;
                break;
            case GameOperation.SWAPBEGIN:
                mBoardState = BoardState.Swapping;
                break;
            case GameOperation.SWAPEND:
            case GameOperation.DROPEND:
                mBoardState = BoardState.Balance;
                break;
            case GameOperation.CHESSCRUSHING:
            case GameOperation.CRUSHEND:
                mBoardState = BoardState.Crushing;
                break;
            case GameOperation.DROPPING:
                mBoardState = BoardState.Dropping;
                break;
            case GameOperation.COMPLETE:
                mPhase = Phase.Complete;
                break;
            case GameOperation.LASTPANG:
                mPhase = Phase.LastPang;
                break;
            case GameOperation.STEPREWARD:
                mPhase = Phase.StepReward;
                break;
            case GameOperation.GAMERESULT:
                mPhase = Phase.Result;
                break;
        }
    }

    /// <summary>
    /// The board is stable and the stage still in play: the player may swap.
    /// </summary>
    public bool IsBalance()
    {
        return mBoardState == BoardState.Balance && mPhase == Phase.Playing;
    }

    public bool IsComplete()
    {
        return mPhase == Phase.Complete;
    }

    public bool IsLastPang()
    {
        return mPhase == Phase.LastPang;
    }

    public bool IsStepReward()
    {
        return mPhase == Phase.StepReward;
    }
}
