using System;
using System.Linq;
using UnityEngine;
using Xunit;
using zoo;

/// <summary>
/// The rules a stage rests on: which line shapes make which special piece, when each goal counts as
/// met, and the score a star needs.
/// </summary>
public class BoardRuleTests
{
    [Theory]
    // The special is made where the swapped piece lands (on the bottom row, or falling to it).
    [InlineData("7,0=5;7,1=5;7,3=5;6,2=5", 6, 2, 7, 2, 2, MovingChessAttr.CT_SpecialVerticalShockWave)]
    [InlineData("4,0=5;5,0=5;7,0=5;6,1=5", 6, 1, 6, 0, 0, MovingChessAttr.CT_SpecialHorizontalShockWave)]
    [InlineData("7,0=5;7,1=5;7,3=5;7,4=5;6,2=5", 6, 2, 7, 2, 2, MovingChessAttr.CT_SpecialGas)]
    [InlineData("7,1=5;7,3=5;7,4=5;6,2=5;5,2=5", 7, 1, 7, 2, 2, MovingChessAttr.CT_SpecialHurricane)]
    public void FourInARowOrColumnFiveInALineAndAnLMakeTheirSpecials(string changes, int row, int col, int toRow, int toCol, int madeCol, MovingChessAttr special)
    {
        TestStage.Play(3, GameSceneTests.Layout(changes.Split(';')));
        TestStage.Drag(row, col, toRow, toCol);
        TestStage.Settle();
        Assert.Equal(special, TestStage.Piece(7, madeCol).GetAttr());
    }

    private static StagePass Goal(StagePassType type, int val, StagePassSubType subtype = StagePassSubType.SPST_None)
    {
        return new StagePass { type = type, subtype = subtype, val = val };
    }

    [Fact]
    public void EachGoalIsListedAsUnmetUntilItsCountIsReached()
    {
        TestWorld.Start();
        var goals = new (StagePass pass, Action<Compute> reach)[]
        {
            (Goal(StagePassType.SPT_Score, 390), c => { c.AddNormalChess(); c.AddNormalChess(); c.AddNormalChess(); }),
            (Goal(StagePassType.SPT_Ice, 2), c => { c.AddIce(); c.AddIce(); }),
            (Goal(StagePassType.SPT_Box, 1), c => c.AddBox()),
            (Goal(StagePassType.SPT_Collect, 1, StagePassSubType.SPST_Collect1), c => c.AddCollect1()),
            (Goal(StagePassType.SPT_Animal, 2, StagePassSubType.SPST_3), c => { c.AddChessCountByType(MovingChessType.MCT_3); c.AddChessCountByType(MovingChessType.MCT_3); }),
            (Goal(StagePassType.SPT_Toy, 1), c => c.AddToy()),
            (Goal(StagePassType.SPT_Monster, 1), c => zooGame.Instance.EventManager.BossDied.Fire()),
            // Steps left must be exactly the goal's.
            (Goal(StagePassType.SPT_Step, 3), c => c.AddStep(3)),
        };
        Board board = new Board();
        board.GetBoardData().m_PassCondtionList.AddRange(goals.Select(g => g.pass));
        Compute compute = new Compute();
        compute.Init(board);
        compute.RegisterEvents();
        try
        {
            foreach (var goal in goals)
            {
                Assert.False(compute.IsGamePass());
                Assert.Contains(compute.FailedPassInfoList, info => info.type == goal.pass.type);
                goal.reach(compute);
                compute.IsGamePass();
                Assert.DoesNotContain(compute.FailedPassInfoList, info => info.type == goal.pass.type);
            }
            Assert.True(compute.IsGamePass());
            compute.AddStep(1);
            Assert.False(compute.IsGamePass());
        }
        finally
        {
            compute.UnRegisterEvents();
        }
    }

    [Theory]
    [InlineData(15, StageData.ScoreStar.ONE_STAR)]
    [InlineData(16, StageData.ScoreStar.TWO_STAR)]
    [InlineData(24, StageData.ScoreStar.THREE_STAR)]
    public void StarsFollowTheSecondAndThirdScores(int pieces, StageData.ScoreStar stars)
    {
        // 130 a piece: 15 pieces are 1950, short of 2000; 16 reach it; 24 reach 3000.
        Compute compute = new Compute();
        for (int i = 0; i < pieces; i++)
        {
            compute.AddNormalChess();
        }
        Assert.Equal(stars, compute.ComputeScoreStar(new StageConditionData { Score1 = 1000, Score2 = 2000, Score3 = 3000 }));
    }
}
