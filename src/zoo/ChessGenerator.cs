/*
 * Generates and places the pieces of a match-three style board. It fills random cells so they do
 * not immediately join, plants one deliberate near-match, rebuilds the board on rearrange, and
 * creates refill pieces, including collect pieces. Init must run first, because it binds the board
 * and controller, reads the normal type count and the collect targets, and then builds the board
 * with RandBoard. RandBoard and RearrangeBoard both list usable cells in m_CanUsedBlankList and
 * let PreRandSingleBlock seed a run before the per-cell pass. Seeded cells no longer read
 * MCT_RANDOM, so that pass does not re-roll them. Collect drops are gated by countdowns that
 * ProcessStep lowers and IsGenerateCollect consumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace zoo
{
    /// <summary>
    /// Describes one candidate straight run of same-type pieces used to seed a near-match. blockAxis
    /// picks the axis: 0 runs down rows from (blockRow, blockCol), 1 runs across columns.
    /// blockMovePos is the offset inside the run that gets displaced to a neighbour, or -1 when
    /// none has been chosen.
    /// </summary>
    internal class StageBlockInfo
    {
        /// <summary>
        /// Length of the run: PreRandSingleBlock asks for 3 and RandSingleChess uses 1, and
        /// GetMovePosList only handles sizes 1 to 3.
        /// </summary>
        public int blockSize = 0;
        /// <summary>
        /// Piece type of the run as an integer, cast to MovingChessType whenever cells are written
        /// or checked.
        /// </summary>
        public int blockIndex = 0;
        /// <summary>
        /// blockRow and blockCol mark the first cell of the run, decoded from a flat index in
        /// m_CanUsedBlankList; they stay -1 until set.
        /// </summary>
        public int blockRow = -1;
        public int blockCol = -1;
        public int blockAxis = -1;
        public int blockMovePos = -1;
    };

    public class ChessGenerator
    {
        private const int MaxChessType = 6;

        /// <summary>
        /// Number of normal piece types; random types are drawn as integers from 0 to this value
        /// minus one and cast to MovingChessType.
        /// </summary>
        private int m_ChessTypeCount = 0;
        /// <summary>
        /// Pre-incremented before each stamp, so the first ID handed out is 1; only the constructor
        /// resets it.
        /// </summary>
        private int m_GenerateId = 0;

        /// <summary>
        /// Collect pieces still to be dropped for each target; MinusCollectCount lowers them only
        /// when the result stays non-negative.
        /// </summary>
        private int m_NeedCollectCount1 = 0;
        private int m_NeedCollectCount2 = 0;
        private int m_CurSteps = 0;

        /// <summary>
        /// Collect targets filled from the stage pass conditions; MCT_None means that target is
        /// absent.
        /// </summary>
        private MovingChessType m_NeedCollectType1 = MovingChessType.MCT_None;
        private MovingChessType m_NeedCollectType2 = MovingChessType.MCT_None;

        private BoardController m_BoardController;
        private Board m_Board;

        /// <summary>
        /// Board size used to decode flat cell indices; the constructor sets both to 0 and Init
        /// sets both to 8.
        /// </summary>
        private int m_BoardRow = -1;
        private int m_BoardCol = -1;

        /// <summary>
        /// One countdown per collect drop trigger. ProcessStep lowers positive entries by one per
        /// step, and an entry at 0 is due; IsGenerateCollect removes it when it drops a piece for
        /// it.
        /// </summary>
        private List<int> m_CollectDropRuleList = new List<int>();

        private int m_BackUpDrop1 = -1;
        private int m_BackUpDrop2 = -1;

        /// <summary>
        /// Flat indices (row times column count plus col) of cells the seeding may overwrite,
        /// rebuilt by InitCanUseChessVec at the start of every RandBoard or RearrangeBoard.
        /// </summary>
        private List<int> m_CanUsedBlankList = new List<int>();

        /// <summary>
        /// Resets counters and targets only; the board, controller and type count stay unset until
        /// Init, and most methods read m_Board, so Init must come before them.
        /// </summary>
        public ChessGenerator()
        {
            m_ChessTypeCount = 0;
            m_GenerateId = 0;
            m_CurSteps = 0;

            m_NeedCollectType1 = MovingChessType.MCT_None;
            m_NeedCollectCount1 = 0;
            m_NeedCollectType2 = MovingChessType.MCT_None;
            m_NeedCollectCount2 = 0;
            m_BoardRow = 0;
            m_BoardCol = 0;
            m_BackUpDrop1 = 0;
        }

        /// <summary>
        /// Binds the board singleton and the controller and reads the normal type count before
        /// anything random happens, because the collect setup and RandBoard both depend on them.
        /// </summary>
        public void Init(BoardController controller)
        {
            m_BoardCol = 8;
            m_BoardRow = 8;
            m_BoardController = controller;
            m_Board = Board.GetInstance;
            m_ChessTypeCount = m_Board.GetBoardData().m_AnimCount;
            InitCollectGenerate();
            RandBoard();
            // After the fill, each target is reduced by the collect pieces the board already
            // holds, so only the remainder is dropped later; for example, a target of 10 with 3
            // already placed leaves 7.
            int Collect1Count = m_Board.GetMovingLayer().GetCollectCount(m_NeedCollectType1);
            MinusCollectCount(m_NeedCollectType1, Collect1Count);
            int Collect2Count = m_Board.GetMovingLayer().GetCollectCount(m_NeedCollectType2);
            MinusCollectCount(m_NeedCollectType2, Collect2Count);
        }

        /// <summary>
        /// Lists only uncaged MCT_RANDOM cells as usable, seeds one near-match among them, then
        /// visits every cell in row-major order so random cells get a type and fixed or collect
        /// cells get pieces. Always returns true, whatever the per-cell results.
        /// </summary>
        public bool RandBoard()
        {
           InitCanUseChessVec(false);
           PreRandSingleBlock();
            for (int row = 0; row < m_Board.GetRow(); row++)
            {
                for (int col = 0; col < m_Board.GetCol(); col++)
                {
                    RandUnjoinPos(row, col);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the piece for one cell according to its stored type. Returns true when a random
        /// cell finds a type that does not join, or when the cell is none of random, collect or
        /// non-empty; every other case returns false.
        /// </summary>
        public bool RandUnjoinPos(int row, int col)
        {
            MovingChessType chessType = m_Board.GetMovingChessType(row, col);
            if (chessType == MovingChessType.MCT_None)
            {
                return false;
            }
            if (chessType == MovingChessType.MCT_RANDOM)
            {
                int randomTimes = 0;
                List<int> typeList = new List<int>();
                for (int i = 0; i < m_ChessTypeCount; ++i)
                {
                    typeList.Add(i);
                }

                // Fallback type picked before the search. It is kept if every type joins; the cell
                // may then form a match, and the method returns false.
                int ChessIndex = typeList[(ZooUtils.Random() % typeList.Count)];
                // Draws candidates without replacement, removing each joining type, so with 6
                // types the loop makes at most 6 CheckJoin calls.
                while (typeList.Count > 0)
                {
                    int AnimIndex = ZooUtils.Random() % typeList.Count;
                    if (m_BoardController.CheckJoin(row, col, (MovingChessType)typeList[AnimIndex]) == false)
                    {
                        ChessIndex = typeList[AnimIndex];
                        randomTimes = 1;
                        break;
                    }
                    else
                    {
                        typeList.RemoveAt(AnimIndex);
                    }
                }
                MovingChess movechess = new MovingChess();
                movechess.Init(row, col, ((MovingChessType)ChessIndex), MovingChessAttr.CT_NormalUnit);
                movechess.SetGenerateID(++m_GenerateId);
                // Stores the chosen type in the cell, replacing MCT_RANDOM, before the piece is
                // attached.
                m_Board.SetMovingChessType(row, col, (MovingChessType)ChessIndex);
                m_Board.SetMovingChess(row, col, movechess, true);
                return randomTimes > 0;
            }
            else if(chessType == MovingChessType.MCT_COLLECT1)
            {
                MovingChess movechess = new MovingChess();
                movechess.Init(row, col, MovingChessType.MCT_COLLECT1, MovingChessAttr.CT_COLLECT1);
                m_Board.SetMovingChess(row, col, movechess, true);
                movechess.SetGenerateID(++m_GenerateId);
                return false;
            }
            else if (chessType == MovingChessType.MCT_COLLECT2)
            {
                MovingChess movechess = new MovingChess();
                movechess.Init(row, col, MovingChessType.MCT_COLLECT2, MovingChessAttr.CT_COLLECT2);
                m_Board.SetMovingChess(row, col, movechess, true);
                movechess.SetGenerateID(++m_GenerateId);
                return false;
            }
            else if (m_Board.IsChessPosEmpty(row, col) == false)
            {
                if (m_Board.GetMovingChess(row, col) == null)
                {
                    MovingChessAttr chessAttr = m_Board.GetMovingChessAttr(row, col);
                    MovingChess movechess = new MovingChess();
                    movechess.Init(row, col, chessType, chessAttr);
                    m_Board.SetMovingChess(row, col, movechess, true);
                    movechess.SetGenerateID(++m_GenerateId);
                }

                return false;
            }

            // Reached only for cells that are not random, not collect and reported empty.
            return true;
        }

        /// <summary>
        /// Creates a refill piece for (row, col) that starts above the board in that column. The
        /// first piece found while scanning the column from the top decides where. If that piece is
        /// moving to another column, the method returns false without creating anything. If it is
        /// still above the board (negative row), the new piece starts one row higher; otherwise it
        /// starts at row -1. Example: a topmost piece at row -2 gives a start row of -3.
        /// </summary>
        public bool RandDropPos(int row, int col)
        {
            BoardPos pos = new BoardPos(-1, col);
            for (int i = 0; i < m_Board.GetRow(); ++i)
            {
                MovingChess movechess = m_Board.GetMovingChess(i, col);
                if (movechess != null)
                {
                    BoardPos curPos = movechess.GetCurGrid();
                    BoardPos distPos = movechess.GetDistGrid();
                    if (curPos.m_Col != distPos.m_Col)
                    {
                        return false;
                    }
                    else
                    {
                        if (curPos.m_Row < 0)
                        {
                            pos.m_Row = curPos.m_Row - 1;
                        }
                    }
                    break;
                }
            }

            // The type is drawn uniformly from the normal types with no join check, unlike the
            // initial fill.
            int type = ZooUtils.Random() % m_ChessTypeCount;

            MovingChess movechess1 = new MovingChess();
            movechess1.Init(pos.m_Row, col, (MovingChessType)type, MovingChessAttr.CT_NormalUnit);
            movechess1.SetGenerateID(++m_GenerateId);
            // The piece is registered at its target cell while its own start position stays above
            // the board.
            m_Board.SetMovingChess(row, col, movechess1, true);

            return true;
        }

        /// <summary>
        /// Creates one unplaced refill piece: a random normal type unless a collect drop is due.
        /// Collect pieces start at row -100 and normal pieces at row -15, both in column 0.
        /// </summary>
        public MovingChess GenerateNewItem()
        {
            MovingChess movechess = new MovingChess();
            MovingChessType ChessType = (MovingChessType)(ZooUtils.Random() % m_ChessTypeCount);

            MovingChessType type = IsGenerateCollect(MovingChessType.MCT_COLLECT1);
            if (type != MovingChessType.MCT_None)
            {
                ChessType = type;
            }
            // COLLECT2 is checked after COLLECT1, so when both checks return a type the COLLECT2
            // result replaces the first.
            type = IsGenerateCollect(MovingChessType.MCT_COLLECT2);
            if (type != MovingChessType.MCT_None)
            {
                ChessType = type;
            }

            if (ChessType == MovingChessType.MCT_COLLECT1)
            {
                movechess.Init(-100, 0, MovingChessType.MCT_COLLECT1, MovingChessAttr.CT_COLLECT1);
            }
            else if (ChessType == MovingChessType.MCT_COLLECT2)
            {
                movechess.Init(-100, 0, MovingChessType.MCT_COLLECT2, MovingChessAttr.CT_COLLECT2);
            }
            else
            {
                movechess.Init(-15, 0, ChessType, MovingChessAttr.CT_NormalUnit);
            }

            movechess.SetGenerateID(++m_GenerateId);
            return movechess;
        }

        /// <summary>
        /// Builds and stamps a piece at the given cell without putting it on the board.
        /// </summary>
        private MovingChess GenerateNewItem(int row, int col, MovingChessType type, MovingChessAttr attr)
        {
            MovingChess movechess = new MovingChess();
            movechess.Init(row, col, type, attr);
            movechess.SetGenerateID(++m_GenerateId);
            return movechess;
        }

        /// <summary>
        /// Returns the collect type to drop, or MCT_None. When both targets exist, a coin flip
        /// picks which target may be served this call. One due rule (counter 0) is consumed per call
        /// while the count stays positive, so each due rule drops its own collect piece; the loop
        /// stops right after removing it.
        /// </summary>
        private MovingChessType IsGenerateCollect(MovingChessType CollectType)
        {
            MovingChessType type = MovingChessType.MCT_None;
            int collectIndex = 1;
            if (m_NeedCollectType1 != MovingChessType.MCT_None && m_NeedCollectType2 != MovingChessType.MCT_None)
            {
                // Yields 1 or 2 for a non-negative random number. Each call flips again, so a
                // target passed over now may be served on a later call.
                collectIndex = ZooUtils.Random() % 2 + 1;
            }

            // Target 1 is considered only when the caller asked for its type.
            if (collectIndex == 1 && m_NeedCollectType1 != MovingChessType.MCT_None && m_NeedCollectType1 == CollectType)
            {
                // Only the first due rule is used. The break right after Remove also stops the
                // foreach from continuing over the changed list, which would throw. Example: with
                // rules [3, 0, 0] and 2 pieces left, one call leaves [3, 0] and 1 piece.
                foreach (int rule in m_CollectDropRuleList)
                {
                    if (m_NeedCollectCount1 > 0 && rule == 0)
                    {
                        type = MovingChessType.MCT_COLLECT1;
                        MinusCollectCount(type, 1);
                        m_CollectDropRuleList.Remove(rule);
                        break;
                    }
                }
            }

            if (type != MovingChessType.MCT_None)
            {
                return type;
            }

            // Target 2 follows the same rule, reached only when target 1 returned nothing this
            // call.
            if (collectIndex == 2 && m_NeedCollectType2 != MovingChessType.MCT_None && m_NeedCollectType2 == CollectType)
            {
                foreach (int rule in m_CollectDropRuleList)
                {
                    if (m_NeedCollectCount2 > 0 && rule == 0)
                    {
                        type = MovingChessType.MCT_COLLECT2;
                        MinusCollectCount(type, 1);
                        m_CollectDropRuleList.Remove(rule);
                        break;
                    }
                }
            }

            return type;
        }

        /// <summary>
        /// Lowers the remaining count of the target whose type matches, checking target 1 first, so
        /// if both targets hold the same type only target 1 is reduced. A subtraction larger than
        /// the count is ignored rather than clamped: with 2 left, subtracting 3 leaves 2.
        /// </summary>
        public void MinusCollectCount(MovingChessType CollectType, int CollectCount)
        {
            if (CollectType == m_NeedCollectType1)
            {
                if (m_NeedCollectCount1 >= CollectCount)
                {
                    m_NeedCollectCount1 -= CollectCount;
                }
            }
            else if (CollectType == m_NeedCollectType2 && m_NeedCollectCount2 >= CollectCount)
            {
                m_NeedCollectCount2 -= CollectCount;
            }
        }

        /// <summary>
        /// Rebuilds pieces in place. The usable list also takes uncaged cells holding normal types
        /// MCT_0 to MCT_5, so the seeding may overwrite existing pieces; every cell is then rebuilt
        /// by RearrangeUnjoinPos. Always returns true.
        /// </summary>
        public bool RearrangeBoard()
        {
            InitCanUseChessVec(true);
            PreRandSingleBlock();
            for (int row = 0; row < m_Board.GetRow(); row++)
            {
                for (int col = 0; col < m_Board.GetCol(); col++)
                {
                    RearrangeUnjoinPos(row, col);
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds one cell's piece. Unlike RandUnjoinPos it returns nothing, and it
        /// re-initialises existing pieces of fixed cells, which also stamps them with a new
        /// generate ID.
        /// </summary>
        private void RearrangeUnjoinPos(int row, int col)
        {
            MovingChessType chessType = m_Board.GetMovingChessType(row, col);
            if (chessType == MovingChessType.MCT_None)
            {
                return;
            }
            MovingChess movechess = null;
            if (chessType == MovingChessType.MCT_RANDOM)
            {
                // Only random cells with the arrange flag get a new non-joining type, using the
                // same without-replacement search and fallback as RandUnjoinPos. Unflagged random
                // cells are rebuilt from their stored type and attribute.
                if (m_Board.GetMovingChessArrangeFlag(row, col))
                {
                    List<int> typeList = new List<int>();
                    for (int i = 0; i < m_ChessTypeCount; ++i)
                    {
                        typeList.Add(i);
                    }
                    MovingChessType ChessType = (MovingChessType)typeList[ZooUtils.Random() % typeList.Count];
                    while (typeList.Count > 0)
                    {
                        int index = ZooUtils.Random() % typeList.Count;
                        if (m_BoardController.CheckJoin(row, col, (MovingChessType)typeList[index]) == false)
                        {
                            ChessType = (MovingChessType)typeList[index];
                            break;
                        }
                        else
                        {
                            typeList.Remove(typeList[index]);
                        }
                    }
                    movechess = new MovingChess();
                    SetMovingItemData(movechess, row, col, ChessType, MovingChessAttr.CT_NormalUnit);
                }
                else
                {
                    MovingChessAttr chessAttr = m_Board.GetMovingChessAttr(row, col);
                    MovingChessType ChessType = m_Board.GetMovingChessType(row, col);
                    movechess = new MovingChess();
                    SetMovingItemData(movechess, row, col, ChessType, chessAttr);
                }
            }
            else if (chessType == MovingChessType.MCT_COLLECT1)
            {
                MovingChess newchess = new MovingChess();
                newchess.Init(row, col, MovingChessType.MCT_COLLECT1, MovingChessAttr.CT_COLLECT1);
                m_Board.SetMovingChess(row, col, newchess, true);
                newchess.SetGenerateID(++m_GenerateId);
            }
            else if (chessType == MovingChessType.MCT_COLLECT2)
            {
                MovingChess newchess = new MovingChess();
                newchess.Init(row, col, MovingChessType.MCT_COLLECT2, MovingChessAttr.CT_COLLECT2);
                m_Board.SetMovingChess(row, col, newchess, true);
                newchess.SetGenerateID(++m_GenerateId);
            }
            else if (m_Board.IsChessPosEmpty(row, col) == false)
            {
                if (m_Board.GetMovingChess(row, col) == null)
                {
                    MovingChessAttr chessAttr = m_Board.GetMovingChessAttr(row, col);
                    movechess = new MovingChess();
                    SetMovingItemData(movechess, row, col, chessType, chessAttr);
                }
                else
                {
                    MovingChessAttr chessAttr = m_Board.GetMovingChessAttr(row, col);
                    movechess = m_Board.GetMovingChess(row, col);
                    SetMovingItemData(movechess, row, col, chessType, chessAttr);
                }
            }
        }

        /// <summary>
        /// Advances every drop countdown by one step. Entries already at 0 stay at 0 until
        /// consumed. Example: [2, 0, 1] becomes [1, 0, 0].
        /// </summary>
        public void ProcessStep()
        {
            int Count = m_CollectDropRuleList.Count;
            if (Count <= 0)
            {
                return;
            }

            for (int i = 0; i < Count; i++)
            {
                if(m_CollectDropRuleList[i] > 0)
                    m_CollectDropRuleList[i]--;
            }
        }

        /// <summary>
        /// Reads collect targets and drop triggers from the board data. The first collect condition
        /// fills target 1 and any later one writes target 2, so with three collect conditions the
        /// third overwrites the second. Subtype 0 maps to MCT_COLLECT1 and any other subtype to
        /// MCT_COLLECT2.
        /// </summary>
        private void InitCollectGenerate()
        {
            List<StagePass> PassList = m_Board.GetBoardData().m_PassCondtionList;
            for (int i = 0; i < PassList.Count; i++)
            {
                if (PassList[i].type == StagePassType.SPT_Collect)
                {
                    if (m_NeedCollectType1 == MovingChessType.MCT_None)
                    {
                        if (PassList[i].subtype == 0){
                            m_NeedCollectType1 = MovingChessType.MCT_COLLECT1;
                        }
                        else{
                            m_NeedCollectType1 = MovingChessType.MCT_COLLECT2;
                        }
                        m_NeedCollectCount1 = PassList[i].val;
                    }
                    else
                    {
                        if (PassList[i].subtype == 0)
                        {
                            m_NeedCollectType2 = MovingChessType.MCT_COLLECT1;
                        }
                        else{
                            m_NeedCollectType2 = MovingChessType.MCT_COLLECT2;
                        }
                        m_NeedCollectCount2 = PassList[i].val;
                    }
                }
            }

            // Turns each trigger into one starting countdown. Triggers that match none of the
            // cases below, such as a start of 0 with a larger end, add no rule.
            List<CollectDropTrig> CollectDropTrigList = m_Board.GetBoardData().m_CollectDropTrigList;
            for (int i = 0; i < CollectDropTrigList.Count; i++)
            {
                CollectDropTrig colect = CollectDropTrigList[i];

                int start = colect.TrigStart;
                int end = colect.TrigEnd;

                // Equal bounds give that value as the countdown, except -1, which becomes 1 and so
                // is due after one ProcessStep; 0 is due at once.
                if (start == end)
                {
                    if (start != -1)
                    {
                        m_CollectDropRuleList.Add(start);
                    }
                    else
                    {
                        m_CollectDropRuleList.Add(1);
                    }
                    continue;
                }

                // Reversed bounds fall back to a countdown of 1.
                if (start > end)
                {
                    m_CollectDropRuleList.Add(1);
                    continue;
                }

                // Here start is below end, because equal and reversed bounds were handled above,
                // so range is at least 1 and the modulo cannot divide by zero. Example: start 3
                // and end 7 give range 4; a random 9 gives 9 % 4 = 1, so the rule is 4, and the
                // largest possible value is 6.
                if (start > 0 && end > 0)
                {
                    int range = end - start;

                    int iCurRule = ZooUtils.Random() % range;
                    iCurRule += start;

                    m_CollectDropRuleList.Add(iCurRule);
                }
            }
        }

        /// <summary>
        /// Rebuilds the usable cell list in row-major order. Caged cells are always excluded and
        /// random cells always included. Cells with normal types MCT_0 to MCT_5 are included only
        /// when bCollectNormal is true, as RearrangeBoard passes. Example: row 2, column 5 on an
        /// 8-column board is stored as 21.
        /// </summary>
        private void InitCanUseChessVec(bool bCollectNormal)
        {
            m_CanUsedBlankList.Clear();
            int BoardRow = m_Board.GetRow();
            int BoardCol = m_Board.GetCol();
            for (int row = 0; row < BoardRow; row++)
            {
                for (int col = 0; col < BoardCol; col++)
                {
                    List<StaticChessType> listType = m_Board.GetStaticLayer().GetChessType(row, col);
                    MovingChessType chessType = m_Board.GetMovingChessType(row, col);

                    if (listType.Contains(StaticChessType.SCT_CAGE))
                        continue;

                    if (chessType == MovingChessType.MCT_RANDOM)
                    {
                        int pos = row * BoardCol + col;
                        m_CanUsedBlankList.Add(pos);
                    }
                    else if (bCollectNormal && chessType >= MovingChessType.MCT_0 && chessType <= MovingChessType.MCT_5)
                    {
                        int pos = row * BoardCol + col;
                        m_CanUsedBlankList.Add(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Tries up to 1000 random run positions for a run of the given type and size. If no offset
        /// is unusable, SetBlockInfoMovePos may pick any offset to displace; if exactly one is,
        /// only that offset is offered; if more are, the candidate is dropped. On the first success
        /// SetBlockInfo writes the rest of the run and true is returned. An empty usable list or
        /// 1000 failures return false.
        /// </summary>
        private bool RandSingleBlock(int index, int blockSize)
        {
            int LoopCnt = 1000;
            while(LoopCnt > 0)
            {
                --LoopCnt;
                // Checked before RandBoardBlockInfo, whose modulo by the list count would
                // otherwise divide by zero.
                if (m_CanUsedBlankList.Count <= 0)
                {
                    LoopCnt = 1000;
                    return false;
                }

                StageBlockInfo blockInfo = new StageBlockInfo();
                RandBoardBlockInfo(ref blockInfo, blockSize);
                // Replaces the random type drawn by RandBoardBlockInfo with the caller's type.
                blockInfo.blockIndex = index;

                List<int> usedItems = new List<int>();
                CheckBlock(ref usedItems, blockInfo);

                bool bUpdated = false;

                switch (usedItems.Count)
                {
                    case 1:
                        bUpdated = SetBlockInfoMovePos(ref blockInfo, usedItems[0]);
                        break;
                    case 0:
                        bUpdated = SetBlockInfoMovePos(ref blockInfo, -1);
                        break;
                    default:
                        break;
                }

                if (bUpdated)
                {
                    SetBlockInfo(blockInfo);
                    LoopCnt = 1000;
                    return true;
                }
            }
            LoopCnt = 1000;
            return false;
        }

        /// <summary>
        /// Seeds at most one near-match per board build. It first tries a run of three, with types
        /// drawn without replacement, and returns on the first success. Only if every type fails
        /// does it fall back to a single piece through RandSingleChess with the same kind of draw.
        /// The size-two pass breaks at once, so nothing of size two is placed.
        /// </summary>
        private void PreRandSingleBlock()
        {
            for (int i = 3; i > 0; --i)
            {
                List<int> canUesTypeVec = new List<int>();
                // The candidate list is rebuilt for each size, so a type that failed as a run of
                // three may still be tried as a single piece.
                for (int j = 0; j < m_ChessTypeCount; ++j)
                {
                    canUesTypeVec.Add(j);
                }
                int index = i;
                while (index > 0 && canUesTypeVec.Count > 0)
                {
                    int canUesTypeIndex = ZooUtils.Random() % canUesTypeVec.Count;

                    if (index == 3)
                    {
                        if (!RandSingleBlock(canUesTypeVec[canUesTypeIndex], index))
                        {
                            canUesTypeVec.RemoveAt(canUesTypeIndex);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (index == 2)
                    {
                        break;
                    }
                    else if (index == 1)
                    {
                        if (!RandSingleChess(canUesTypeVec[canUesTypeIndex]))
                        {
                            canUesTypeVec.RemoveAt(canUesTypeIndex);
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a candidate with a random axis and a random start cell from the usable list. Only
        /// the start cell is known to be usable; the caller checks the rest of the run. The flat
        /// index is decoded with m_BoardRow, which equals the column count after Init: 21 gives row
        /// 2, column 5.
        /// </summary>
        private void RandBoardBlockInfo(ref StageBlockInfo blockInfo, int blockSize)
        {
            blockInfo.blockAxis = ZooUtils.Random() % 2;

            blockInfo.blockSize = blockSize;
            blockInfo.blockIndex = (RandChessIndex());
            blockInfo.blockMovePos = -1;
            int index = ZooUtils.Random() % m_CanUsedBlankList.Count;
            blockInfo.blockRow = m_CanUsedBlankList[index] / m_BoardRow;
            blockInfo.blockCol = m_CanUsedBlankList[index] % m_BoardRow;
        }

        /// <summary>
        /// Returns a normal type index from 0 to the type count minus one for a non-negative random
        /// number.
        /// </summary>
        private int RandChessIndex()
        {
            return ZooUtils.Random() % m_ChessTypeCount;
        }

        /// <summary>
        /// Appends, in offset order, every offset of the run whose cell fails CheckPos. Example: a
        /// horizontal run of 3 at (2, 5) checks (2, 5), (2, 6) and (2, 7), and a result of [2]
        /// means only the last cell is unusable. Off-board cells can never match a list entry.
        /// </summary>
        private void CheckBlock(ref List<int> usedItems, StageBlockInfo blockInfo)
        {
            for (int i = 0; i < blockInfo.blockSize; i++)
            {
                bool bFind = false;
                if (blockInfo.blockAxis == 1)
                {
                    bFind = CheckPos(blockInfo.blockRow, blockInfo.blockCol + i);
                }
                else
                {
                    bFind = CheckPos(blockInfo.blockRow + i, blockInfo.blockCol);
                }
                if (!bFind)
                {
                    usedItems.Add(i);
                }
            }
        }

        /// <summary>
        /// True only when (row, col) appears in the usable list and currently holds MCT_RANDOM, or
        /// a normal type MCT_0 to MCT_5 with attribute CT_NormalUnit. The list is scanned linearly,
        /// so each call may pass over every listed cell.
        /// </summary>
        private bool CheckPos(int row, int col)
        {
            int posSize = m_CanUsedBlankList.Count;
            for (int index = 0; index < posSize; index++)
            {
                int pos = m_CanUsedBlankList[index];
                int PosRow = pos / m_BoardCol;
                int PosCol = pos % m_BoardCol;
                MovingChessType chesstype1 = m_Board.GetMovingChessType(row, col);
                MovingChessAttr chessAttr1 = m_Board.GetMovingChessAttr(row, col);
                if (PosRow == row && PosCol == col)
                {
                    if (chesstype1 == MovingChessType.MCT_RANDOM)
                    {
                        return true;
                    }
                    if (chesstype1 >= MovingChessType.MCT_0 && chesstype1 <= MovingChessType.MCT_5
                        && chessAttr1 == MovingChessAttr.CT_NormalUnit)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Lists the offsets SetBlockInfoMovePos may try. With pos -1 it returns every offset of a
        /// run of size 1 to 3 (size 3 gives 0, 1, 2); any other size yields an empty list, which
        /// makes the caller fail. With a given pos it returns false when pos lies outside a run of
        /// size 1 to 3, and otherwise the single entry pos.
        /// </summary>
        private bool GetMovePosList(StageBlockInfo blockInfo, ref List<int> posList, int pos)
        {
            if (pos == -1)
            {
                if (blockInfo.blockSize == 3)
                {
                    posList.Add(0);
                    posList.Add(1);
                    posList.Add(2);
                }
                else if (blockInfo.blockSize == 2)
                {
                    posList.Add(0);
                    posList.Add(1);
                }
                else if (blockInfo.blockSize == 1)
                {
                    posList.Add(0);
                }
            }
            else
            {
                if (blockInfo.blockSize == 3)
                {
                    if (pos != 0
                        && pos != 1
                        && pos != 2)
                    {
                        return false;
                    }
                }
                else if (blockInfo.blockSize == 2)
                {
                    if (pos != 0
                        && pos != 1)
                    {
                        return false;
                    }
                }
                else if (blockInfo.blockSize == 1)
                {
                    if (pos != 0)
                    {
                        return false;
                    }
                }
                posList.Add(pos);
            }

            return true;
        }

        /// <summary>
        /// Chooses one offset of the run and a neighbouring cell to hold its piece, so the run sits
        /// one move from complete. Offsets, and directions for each offset, are tried in random
        /// order without replacement. Returns true on the first accepted pair and false once every
        /// combination fails.
        /// </summary>
        private bool SetBlockInfoMovePos(ref StageBlockInfo blockInfo, int pos = -1)
        {
            List<int> posMoveVec = new List<int>();
            if (!GetMovePosList(blockInfo, ref posMoveVec, pos))
                return false;

            while (posMoveVec.Count > 0)
            {

                BoardPos curPos = new BoardPos(-1, -1);
                BoardPos neighborPos = new BoardPos(-1, -1);
                List<BoardNeighborDirection> directionVec = new List<BoardNeighborDirection>();
                SetBoardNeighborDirectionVec(ref directionVec);


                int index = ZooUtils.Random() % posMoveVec.Count;
                if (blockInfo.blockAxis == 0)
                {
                    curPos.m_Row = blockInfo.blockRow + posMoveVec[index];
                    curPos.m_Col = blockInfo.blockCol;
                }
                else
                {
                    curPos.m_Row = blockInfo.blockRow;
                    curPos.m_Col = blockInfo.blockCol + posMoveVec[index];
                }

                // Returns at once if the chosen offset's cell is unusable, instead of trying
                // another offset.
                if (!CheckPos(curPos.m_Row, curPos.m_Col))
                {
                    return false;
                }


                while (directionVec.Count > 0)
                {
                    List<BoardPos> blockChessInfo = new List<BoardPos>();
                    // The run's cells are rebuilt for each direction in offset order, and the
                    // displaced offset is replaced by the neighbour, giving the layout after
                    // displacement.
                    SetBlockChessInfo(blockInfo, ref blockChessInfo);

                    int dirIndex = ZooUtils.Random() % directionVec.Count;
                    neighborPos = GetNeighbor(curPos, directionVec[dirIndex]);
                    blockChessInfo[posMoveVec[index]].m_Row = neighborPos.m_Row;
                    blockChessInfo[posMoveVec[index]].m_Col = neighborPos.m_Col;

                    // The neighbour is accepted only if all of these hold: it is usable; neither
                    // it nor the run cell is caged; fewer than two cells of the displaced layout
                    // are caged; no cell of that layout joins for the run type; it lies outside
                    // the run; and the run type does not join there.
                    bool checkflg = CheckPos(neighborPos.m_Row, neighborPos.m_Col);

                    if (CheckChessIsLock(curPos.m_Row, curPos.m_Col) || CheckChessIsLock(neighborPos.m_Row, neighborPos.m_Col))
                    {
                        checkflg = false;
                    }

                    if (CheckBlockIsDead(blockChessInfo))
                    {
                        checkflg = false;
                    }

                    MovingChessType chesstype = (MovingChessType)blockInfo.blockIndex;

                    if (CheckBlockJoin(blockChessInfo, chesstype))
                    {
                        checkflg = false;
                    }

                    if (checkflg && !IsInBlock(blockInfo, neighborPos.m_Row, neighborPos.m_Col) && m_BoardController.CheckJoin(neighborPos.m_Row, neighborPos.m_Col, chesstype) == false)
                    {
                        // On success the neighbour's current piece, unless the neighbour is still
                        // MCT_RANDOM, moves into the vacated run cell. An existing piece object is
                        // re-initialised there without a new ID. A fresh piece of the run type is
                        // then placed on the neighbour.
                        blockInfo.blockMovePos = posMoveVec[index];

                        MovingChessType chesstype1 = m_Board.GetMovingChessType(neighborPos.m_Row, neighborPos.m_Col);
                        if (chesstype1 != MovingChessType.MCT_RANDOM)
                        {
                            MovingChessAttr chessAttr = m_Board.GetMovingChessAttr(neighborPos.m_Row, neighborPos.m_Col);
                            MovingChess movechess = m_Board.GetMovingChess(neighborPos.m_Row, neighborPos.m_Col);
                            if (movechess != null)
                            {
                                movechess.Init(curPos.m_Row, curPos.m_Col, chesstype1, chessAttr);
                                m_Board.SetMovingChessType(curPos.m_Row, curPos.m_Col, chesstype1);
                                m_Board.SetMovingChess(curPos.m_Row, curPos.m_Col, movechess, true);
                            }
                            else
                            {
                                movechess = new MovingChess();
                                SetMovingItemData(movechess, curPos.m_Row, curPos.m_Col, chesstype1, chessAttr);
                            }
                        }

                        MovingChess curMoveItem = new MovingChess();
                        SetMovingItemData(curMoveItem, neighborPos.m_Row, neighborPos.m_Col, chesstype, MovingChessAttr.CT_NormalUnit);

                        return true;
                    }
                    directionVec.RemoveAt(dirIndex);
                }
                posMoveVec.RemoveAt(index);
            }
            return false;
        }

        /// <summary>
        /// Writes a normal piece of the run's type to every offset except blockMovePos, whose cell
        /// already holds the neighbour's piece. With blockMovePos at -1, every offset is written.
        /// </summary>
        private void SetBlockInfo(StageBlockInfo blockInfo)
        {
            for (int i = 0; i < blockInfo.blockSize; ++i)
            {
                if (blockInfo.blockAxis == 0)
                {
                    if (i != blockInfo.blockMovePos)
                    {
                        int row = blockInfo.blockRow + i;
                        int col = blockInfo.blockCol;
                        MovingChessType chesstype = (MovingChessType)blockInfo.blockIndex;
                        MovingChess curMoveItem = new MovingChess();
                        SetMovingItemData(curMoveItem, row, col, chesstype, MovingChessAttr.CT_NormalUnit);
                    }
                }
                else
                {
                    if (i != blockInfo.blockMovePos)
                    {
                        int row1 = blockInfo.blockRow;
                        int col1 = blockInfo.blockCol + i;
                        MovingChessType chesstype = (MovingChessType)blockInfo.blockIndex;
                        MovingChess curMoveItem = new MovingChess();
                        SetMovingItemData(curMoveItem, row1, col1, chesstype, MovingChessAttr.CT_NormalUnit);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy moved one step: top lowers the row and bottom raises it. The result is
        /// not bounds-checked and may lie off the board.
        /// </summary>
        private BoardPos GetNeighbor(BoardPos p1, BoardNeighborDirection type)
        {
            BoardPos p = new BoardPos(0, 0);
            p.m_Col = p1.m_Col;
            p.m_Row = p1.m_Row;

            switch (type)
            {
                case BoardNeighborDirection.BND_LEFT:
                    p.m_Col--;
                    break;
                case BoardNeighborDirection.BND_TOP:
                    p.m_Row--;
                    break;
                case BoardNeighborDirection.BND_RIGHT:
                    p.m_Col++;
                    break;
                case BoardNeighborDirection.BND_BOTTOM:
                    p.m_Row++;
                    break;
                default:
                    break;
            }

            return p;
        }

        /// <summary>
        /// Half-open test: a vertical run starting at row 2 with size 3 covers rows 2, 3 and 4 of
        /// its column, not row 5.
        /// </summary>
        private bool IsInBlock(StageBlockInfo blockInfo, int rowIndex, int colIndex)
        {
            if (blockInfo.blockAxis == 0)
            {
                if (blockInfo.blockCol == colIndex && blockInfo.blockRow <= rowIndex && blockInfo.blockRow + blockInfo.blockSize > rowIndex)
                    return true;
            }
            else if (blockInfo.blockRow == rowIndex && blockInfo.blockCol <= colIndex && blockInfo.blockCol + blockInfo.blockSize > colIndex)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Treats an empty list as dead, and also a layout with two or more caged cells; a single
        /// cage is tolerated.
        /// </summary>
        private bool CheckBlockIsDead(List<BoardPos> blockinfo)
        {
            int nBlockInfoSize = blockinfo.Count;

            if (nBlockInfoSize <= 0) return true;
            int nLockCnt = 0;

            for (int i = 0; i < nBlockInfoSize; ++i)
            {

                BoardPos cell = blockinfo[i];

                if (CheckChessIsLock(cell.m_Row, cell.m_Col))
                {
                    nLockCnt++;
                }
            }

            if (nLockCnt >= 2)
                return true;

            return false;
        }

        /// <summary>
        /// A missing static layer means no cell counts as caged.
        /// </summary>
        private bool CheckChessIsLock(int row, int col)
        {
            StaticLayer staticLayer = m_Board.GetStaticLayer();
            if (staticLayer == null)
                return false;

            return staticLayer.IsChessCage(row, col);
        }

        /// <summary>
        /// Returns true when a caged cell of the list lies in neither the run's start row nor its
        /// start column and holds a type other than the run's. An empty list gives false.
        /// </summary>
        private bool CheckCageChessChange(List<BoardPos> blockinfo, StageBlockInfo blockInfo)
        {
            int nBlockInfoSize = blockinfo.Count;
            if (nBlockInfoSize <= 0) return false;
            for (int i = 0; i < nBlockInfoSize; ++i)
            {
                BoardPos cell = blockinfo[i];
                if (CheckChessIsLock(cell.m_Row, cell.m_Col))
                {
                    if (cell.m_Row != blockInfo.blockRow && cell.m_Col != blockInfo.blockCol)
                    {
                        MovingChessType chesstype = m_Board.GetMovingChessType(cell.m_Row, cell.m_Col);
                        if (blockInfo.blockIndex != (int)chesstype)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as any listed cell would join for the given type according to the
        /// controller; an empty list gives false.
        /// </summary>
        private bool CheckBlockJoin(List<BoardPos> blockinfo, MovingChessType ChessType)
        {

            int nBlockInfoSize = blockinfo.Count;

            if (nBlockInfoSize <= 0) return false;

            for (int i = 0; i < nBlockInfoSize; ++i)
            {
                BoardPos cell = blockinfo[i];
                if (m_BoardController.CheckJoin(cell.m_Row, cell.m_Col, ChessType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Initialises, stamps and places the piece when one is given. The cell's stored type is
        /// written in every case, so even a null piece changes the type the later passes read.
        /// </summary>
        private void SetMovingItemData(MovingChess movingchess, int row, int col, MovingChessType ChessType, MovingChessAttr ChessAttr)
        {
            if (movingchess != null)
            {
                movingchess.Init(row, col, ChessType, ChessAttr);
                movingchess.SetGenerateID(++m_GenerateId);
                m_Board.SetMovingChess(row, col, movingchess, true);
            }
            m_Board.SetMovingChessType(row, col, ChessType);
        }

        /// <summary>
        /// Clears first so the list holds exactly the four directions, in a fixed order that
        /// callers then pick from at random.
        /// </summary>
        private void SetBoardNeighborDirectionVec(ref List<BoardNeighborDirection> directionList)
        {
            directionList.Clear();
            directionList.Add((BoardNeighborDirection.BND_TOP));
            directionList.Add((BoardNeighborDirection.BND_BOTTOM));
            directionList.Add((BoardNeighborDirection.BND_LEFT));
            directionList.Add((BoardNeighborDirection.BND_RIGHT));
        }

        /// <summary>
        /// Positions are added in offset order, so list index i is the cell at offset i;
        /// SetBlockInfoMovePos relies on this when it replaces the displaced entry.
        /// </summary>
        private void SetBlockChessInfo(StageBlockInfo blockInfo, ref List<BoardPos> blockChessInfo)
        {
            for (int i = 0; i < blockInfo.blockSize; ++i)
            {
                BoardPos pos = new BoardPos(-1, -1);

                if (blockInfo.blockAxis == 0)
                {
                    pos.m_Row = blockInfo.blockRow + i;
                    pos.m_Col = blockInfo.blockCol;
                }
                else
                {
                    pos.m_Row = blockInfo.blockRow;
                    pos.m_Col = blockInfo.blockCol + i;
                }
                blockChessInfo.Add(pos);
            }
        }

        /// <summary>
        /// Fallback seed. Walks the usable list in order and places a piece of the given type on
        /// the first cell where at least three of four cells in a line would hold that type and the
        /// controller reports no join. For each cell, horizontal windows are tried before vertical
        /// ones. Returns false if no usable cell qualifies.
        /// </summary>
        private bool RandSingleChess(int index)
        {
            StageBlockInfo blockInfo = new StageBlockInfo();
            blockInfo.blockSize = 1;
            blockInfo.blockIndex = index;
            blockInfo.blockMovePos = -1;
            for (int i = 0; i < m_CanUsedBlankList.Count; ++i)
            {

                // Decoded with m_BoardRow, the same way as in RandBoardBlockInfo.
                blockInfo.blockRow = m_CanUsedBlankList[i] / m_BoardRow;
                blockInfo.blockCol = m_CanUsedBlankList[i] % m_BoardRow;

                int iCol = blockInfo.blockCol;
                int iRow = blockInfo.blockRow;

                // The axis is set to 1 here and to 0 further down, so both scans run for every
                // cell.
                blockInfo.blockAxis = 1;

                if (blockInfo.blockAxis == 1)
                {
                    // Window starts run from three columns left of the cell to three right, each
                    // window four cells wide; the last three starts give windows that do not
                    // contain the cell.
                    for (int j = iCol - 3; j <= iCol + 3; ++j)
                    {
                        MovingChessType chesstype1 = m_Board.GetMovingChessType(iRow, j);
                        // && binds tighter than ||, so a window start is used when it holds a
                        // normal type or is the cell itself.
                        if (chesstype1 >= MovingChessType.MCT_0 && chesstype1 <= MovingChessType.MCT_5 || j == iCol)
                        {
                            int chessCnt = 0;

                            // The cell counts toward the type even while it holds something else.
                            // Example for type 2 at column 3: a window over columns 1 to 4 holding
                            // 2, 5, the cell, and 2 counts 3.
                            for (int k = j; k < j + 4; ++k)
                            {
                                MovingChessType tempType = m_Board.GetMovingChessType(iRow, k);
                                if ((int)tempType == index)
                                {
                                    chessCnt++;
                                }
                                else if (k == iCol)
                                {
                                    chessCnt++;
                                }
                            }

                            if (chessCnt >= 3)
                            {
                                MovingChessType chesstype = (MovingChessType)blockInfo.blockIndex;
                                // Placed only if the controller reports no join at the cell, so by
                                // CheckJoin the placement is not itself a match.
                                if (m_BoardController.CheckJoin(iRow, iCol, chesstype) == false)
                                {
                                    MovingChess movechess = new MovingChess();
                                    SetMovingItemData(movechess, iRow, iCol, chesstype, MovingChessAttr.CT_NormalUnit);
                                    return true;
                                }
                            }
                        }

                    }
                }


                blockInfo.blockAxis = 0;
                if (blockInfo.blockAxis == 0)
                {
                    // Same scan down the column. It compares against blockIndex, which equals
                    // index.
                    for (int j = iRow - 3; j <= iRow + 3; ++j)
                    {
                        
                        MovingChessType chesstype1 = m_Board.GetMovingChessType(j, iCol);
                        if (chesstype1 >= MovingChessType.MCT_0 && chesstype1 <= MovingChessType.MCT_5 || j == iRow)
                        {
                            int chessCnt = 0;

                            for (int k = j; k < j + 4; ++k)
                            {
                                MovingChessType tempType = m_Board.GetMovingChessType(k, iCol);
                                if ((int)tempType == blockInfo.blockIndex)
                                {
                                    chessCnt++;
                                }
                                else if (k == iRow)
                                {
                                    chessCnt++;
                                }
                            }

                            if (chessCnt >= 3)
                            {
                                MovingChessType chesstype = (MovingChessType)blockInfo.blockIndex;
                                if (m_BoardController.CheckJoin(iRow, iCol, chesstype) == false)
                                {
                                    MovingChess movechess = new MovingChess();
                                    SetMovingItemData(movechess, iRow, iCol, chesstype, MovingChessAttr.CT_NormalUnit);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
    };
}
