/*
 * Finds runs of three or more same-typed moving pieces along a row or column, tests whether a swap
 * would create such a run, and marks board cells into a join pack so they resolve together.
 * Special pieces (gas, hurricane, vertical and horizontal shock wave) have area-marking routines.
 * MarkSpecialChessExplosion picks one by the piece's attribute, and those routines call it again
 * for every newly joined special piece, so explosions chain across the board. Combo swaps (gas
 * with gas, with hurricane, with shock wave) use the fields m_DelayType, m_DelateCount,
 * m_iStartDelayCrush, m_DelayWaveType and m_DelayList to flag some pieces for a later crush, which
 * the MarkGas2...Delay methods clear one group per call. All board access goes through the
 * Board.GetInstance singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace zoo
{
    /// <summary>
    /// Holds no board data of its own; its fields carry delay state from one call to the next, so
    /// calls on the same instance change each other's results.
    /// </summary>
    public class BoardController
    {
        /// <summary>
        /// Supplies the two swapped positions that CheckDelayExplosion exempts from delay; it stays
        /// null until Init runs.
        /// </summary>
        private BoardResolver m_Resolver = null;
        /// <summary>
        /// Running count of pieces flagged for a delayed crush: raised wherever a delay flag is set
        /// and lowered wherever one is cleared, and MarkGas2GasJoin also raises it for its center
        /// cell and for each gas piece it passes over.
        /// </summary>
        private int m_DelateCount = 0;
        /// <summary>
        /// Chooses which combo's rules CheckDelayExplosion applies; written by MarkGas2GasJoin,
        /// MarkChess2AllShockWave, MarkChess2AllHurricane and SetDelayType.
        /// </summary>
        private DelayType m_DelayType;
        /// <summary>
        /// Color type picked by MarkChess2AllShockWave or MarkChess2AllHurricane;
        /// MarkGas2ShockWaveDelay only considers pieces of this type.
        /// </summary>
        private MovingChessType m_DelayWaveType;
        /// <summary>
        /// Gate read by the area routines: they join cells only while it is -1 or 0, and any other
        /// value leaves only their delay bookkeeping running. Starts at 0; ClearStartDelayCrushMark
        /// sets -1.
        /// </summary>
        private int m_iStartDelayCrush = 0;
        /// <summary>
        /// Color chosen for each gas center during a delayed pass (Delay == 1), keyed by the
        /// center's position, so a later MarkGasChessExplosion at that position reuses the color
        /// instead of choosing again. Entries stay until CleartDelayList.
        /// </summary>
        private List<GasDelayData> m_DelayList = new List<GasDelayData>();

        public BoardController()
        {}

        public void Init(BoardResolver resolver)
        {
            // Must run before any call path reaches CheckDelayExplosion with a delay type other
            // than DELAY_NONE, since that method reads the resolver's swap positions.
            m_Resolver = resolver;
        }

        // 返回标记棋子个数
        public int MarkRowJoin( int PackId, int JoinPackId, int row, int col, ref List<BoardPos> MarkItems, ref List<BoardPos> allChess)
        {
            // Finds the horizontal run through (row, col) by stepping left and then right while
            // CheckPosJoin accepts the start cell's type, giving the span [startPos, endPos].
            // Cells are marked only when the span holds three or more, yet the span length is
            // returned either way, so a lone pair returns 2 and marks nothing.
            MovingChessData startData = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            // Missing cell data ends the search with 0, the same result as an empty cell.
            if (startData == null)
                return 0;

            Board board = Board.GetInstance;
            int cols = board.GetCol();

            MovingChessType type = startData.type;
            if (type == MovingChessType.MCT_None)
                return 0;

            //the start pos first..
            int startPos = col;
            int endPos = col;

            //row..
            for (int colIdx = col - 1; colIdx >= 0; colIdx--)
            {
                if (!CheckPosJoin(row, colIdx, type))
                    break;

                startPos = colIdx;
            }

            for (int colIdx = col + 1; colIdx < cols; colIdx++)
            {
                if (!CheckPosJoin(row, colIdx, type))
                    break;

                endPos = colIdx;
            }

            // Example: start at column 3 with matching pieces in columns 1 through 4 gives
            // startPos 1 and endPos 4; 4 - 1 = 3 passes the test and four cells are examined, and
            // a return of 4 follows.
            if (endPos - startPos >= 2)
            {
                for (int idx = startPos; idx <= endPos; idx++)
                {
                    // Each cell in the span is read again because the scan only checked types and
                    // did not keep the data.
                    MovingChessData candiateData = (board.GetMovingLayer()).GetChessData(row,idx);
                    if (candiateData == null)
                        continue;

                    // Without a piece object there is no join id to read, so the cell is neither
                    // marked nor listed.
                    if(candiateData.movingChess == null)
                        continue;

                    int joinPackId = candiateData.movingChess.GetJoin();
                    // A cell is taken when its piece is unjoined (join 0) or sits in a pack other
                    // than JoinPackId; pieces already holding JoinPackId are passed over entirely.
                    if (JoinPackId != joinPackId || joinPackId == 0)
                    {
                        // allChess is only read here, never appended to, so positions already
                        // gathered by the caller are left alone.
                        if (!BoardUtil.IsItemIn(new BoardPos(row, idx), allChess))
                        {
                            // Only unjoined pieces are moved into the pack; pieces from another
                            // pack are still listed in MarkItems but keep their own join id.
                            if (joinPackId == 0)
                                board.MarkMovingChessJoin(PackId, JoinPackId, row, idx, true);

                            // MarkItems may be null, in which case marking still happens and no
                            // positions are collected.
                            if (MarkItems != null)
                                MarkItems.Add(new BoardPos(row, idx));
                        }
                    }

                }
            }

            // Counts the whole span, including cells that were skipped as already joined or
            // already in allChess.
            return (endPos - startPos + 1);
        }

        // 返回标记棋子个数
        public int MarkColJoin( int PackId, int JoinPackId, int row, int col, ref List<BoardPos> MarkItems, ref List<BoardPos> allChess)
        {
            Board board = Board.GetInstance;
            int rows = board.GetRow();
            // Same search as MarkRowJoin turned vertical: steps up and then down from (row, col)
            // and marks only when the span is three or more tall.
            MovingChessData startData = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            if (startData == null)
                return 0;

            MovingChessType type = startData.type;
            if (type == MovingChessType.MCT_None)
                return 0;

            //the start pos first..
            int startPos = row;
            int endPos = row;

            for (int rowIdx = row - 1; rowIdx >= 0; rowIdx--)
            {
                if (!CheckPosJoin(rowIdx, col, type))
                    break;

                startPos = rowIdx;
            }

            for (int rowIdx = row + 1; rowIdx < rows; rowIdx++)
            {
                if (!CheckPosJoin(rowIdx, col, type))
                    break;

                endPos = rowIdx;
            }

            // Example: start at row 5 with matches in rows 4 to 6 gives 6 - 4 = 2, so three cells
            // are considered and 3 is returned.
            if (endPos - startPos >= 2)
            {
                for (int idx = startPos; idx <= endPos; idx++)
                {
                    MovingChessData candiateData = (board.GetMovingLayer()).GetChessData(idx, col);
                    if (candiateData == null)
                        continue;

                    if(candiateData.movingChess == null)
                        continue;

                    int joinPackId = candiateData.movingChess.GetJoin();
                    // Same selection as in the row version: unjoined pieces are marked into
                    // PackId, pieces from other packs are only listed, and pieces already in
                    // JoinPackId are skipped.
                    if (JoinPackId != joinPackId || joinPackId == 0)
                    {
                        if (!BoardUtil.IsItemIn(new BoardPos(idx, col), allChess))
                        {
                            if (joinPackId == 0)
                                board.MarkMovingChessJoin(PackId, JoinPackId, idx, col, true);

                            if (MarkItems != null)
                                MarkItems.Add(new BoardPos(idx, col));
                        }
                    }
                }
            }

            return ( endPos - startPos + 1 );
        }

        /// <summary>
        /// True only when the cell exists and holds exactly the given type. The two collect types
        /// never count as a match, so they cannot extend a run even when sitting next to each
        /// other, and missing cell data returns false, which ends a scan.
        /// </summary>
        public bool CheckPosJoin(int row, int col, MovingChessType type)
        {
            MovingChessData data = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            if (data == null)
                return false;

            if (data.type != type)
                return false;

            if (data.type == MovingChessType.MCT_COLLECT1 || data.type == MovingChessType.MCT_COLLECT2)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true when the run through (row, col) for the given type reaches three either
        /// across or down. Both lists are throwaway and the row check short-circuits: when the row
        /// run is already three or more, the column is never counted.
        /// </summary>
        public bool CheckJoin(int row, int col, MovingChessType type)
        {
            List<BoardPos> rowTargetList = new List<BoardPos>();
            List<BoardPos> colTargetList = new List<BoardPos>();

            if (CheckRowJoin(row, col, type, ref rowTargetList) < 3 &&
                    CheckColJoin(row, col, type, ref colTargetList) < 3)
                return false;

            return true;
        }

        /// <summary>
        /// Counts the horizontal run through (row, col) in which the neighbours match the given
        /// type; the start cell itself only has to exist and be non-empty, not match the type.
        /// Positions of matching neighbours, not the start cell, are appended to TargetList when it
        /// is non-null. Example: type matches at columns 2 and 4 around column 3 returns 3 and adds
        /// (row, 2) and (row, 4).
        /// </summary>
        public int CheckRowJoin(int row, int col, MovingChessType type, ref List<BoardPos> TargetList)
        {
            MovingChessData startData = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            if (startData == null)
                return 0;

            if (startData.type == MovingChessType.MCT_None)
                return 0;

            int startpos = col;
            int endpos = col;

            for (int colIdx = col - 1; colIdx >= 0; colIdx--)
            {
                if (!CheckPosJoin(row, colIdx, type))
                    break;

                if (TargetList != null)
                {
                    TargetList.Add(new BoardPos(row, colIdx));
                }

                startpos = colIdx;
            }

            Board board = Board.GetInstance;
            int cols = board.GetCol();
            for (int colIdx = col + 1; colIdx < cols; colIdx++)
            {
                if (!CheckPosJoin(row, colIdx, type))
                    break;

                if (TargetList != null)
                {
                    TargetList.Add(new BoardPos(row, colIdx));
                }

                endpos = colIdx;
            }

            return (endpos - startpos + 1);
        }

        /// <summary>
        /// Vertical counterpart of CheckRowJoin: counts the run in column col through row, with the
        /// start cell only required to be present and non-empty, and appends matching neighbours to
        /// TargetList when it is non-null.
        /// </summary>
        public int CheckColJoin(int row, int col, MovingChessType type, ref List<BoardPos> TargetList)
        {
            Board board = Board.GetInstance;
            int rows = board.GetRow();

            MovingChessData startData = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            if (startData == null)
                return 0;

            if (startData.type == MovingChessType.MCT_None)
                return 0;

            int startPos = row;
            int endPos = row;

            for (int rowIdx = row - 1; rowIdx >= 0; rowIdx--)
            {
                if (!CheckPosJoin(rowIdx, col, type))
                    break;

                if (TargetList != null)
                {
                    TargetList.Add(new BoardPos(rowIdx, col));
                }

                startPos = rowIdx;
            }

            for (int rowIdx = row + 1; rowIdx < rows; rowIdx++)
            {
                if (!CheckPosJoin(rowIdx, col, type))
                    break;

                if (TargetList != null)
                {
                    TargetList.Add(new BoardPos(rowIdx, col));
                }

                endPos = rowIdx;
            }

            return (endPos - startPos + 1);
        }

        /// <summary>
        /// Tests a swap without keeping it: the moving layer exchanges the two cells, each position
        /// is checked for a run of three using a type read from the data references fetched before
        /// the exchange, and a second exchange puts the cells back. When the first exchange reports
        /// false the method returns false and makes no second exchange.
        /// </summary>
        public bool CanExchange(int row, int col, int otherrow, int othercol)
        {
            MovingChessData data = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            MovingChessData otherdata = (Board.GetInstance.GetMovingLayer()).GetChessData(otherrow, othercol);

            if (data == null || otherdata == null)
                return false;

            /////////////////////////////////////////////////////////////////////////
            if (Board.GetInstance.GetMovingLayer().ExchangeChessData(row, col, otherrow, othercol) == false)
            {
                return false;
            }

            // The |= keeps a true from the first check, so the swap counts when either moved piece
            // completes a run.
            bool IsOk = CheckJoin(otherrow, othercol, data.type);
            IsOk |= CheckJoin(row, col, otherdata.type);

            Board.GetInstance.GetMovingLayer().ExchangeChessData(row, col, otherrow, othercol);


            /////////////////////////////////////////////////////////////////////////
            return IsOk;
        }

        /// <summary>
        /// Returns the piece at (row, col) when it exists and is not special; otherwise draws
        /// random entries from a copy of CandidateItems until a present, non-special piece turns
        /// up, and returns null when the copy runs out. The caller's list is never changed.
        /// </summary>
        public MovingChess TryFindNoSpeicalItem(int row, int col,
                                                List<BoardPos> CandidateItems)
        {
            List<BoardPos> TempItems = new List<BoardPos>(CandidateItems);

            MovingChess lineChess = Board.GetInstance.GetMovingChess(row, col);
            while (lineChess == null ||
                    lineChess.IsSpecialChess())
            {
                if (TempItems.Count == 0)
                    break;

                // Index is Random() modulo the number of candidates still left.
                int rndNo = ZooUtils.Random() % TempItems.Count;

                lineChess = Board.GetInstance.GetMovingChess(TempItems[rndNo].m_Row, TempItems[rndNo].m_Col);
                if (lineChess == null ||
                        lineChess.IsSpecialChess())
                {
                    // Drops the rejected entry by overwriting it with the last one and removing
                    // the last, so every rejection shrinks the copy by one and the loop stops
                    // after at most as many draws as there were candidates.
                    TempItems[rndNo] = TempItems.Last();
                    TempItems.Remove(TempItems.Last());
                }
            }

            // Also covers an empty candidate list when the start cell was unusable: the loop
            // breaks at once and null comes back.
            if (lineChess == null || lineChess.IsSpecialChess())
                return null;


            return lineChess;
       }

        /// <summary>
        /// Marks the row and column runs through (row, col), then follows from each newly listed
        /// cell whose piece already holds JoinPackId, passing the local MarkItems as that call's
        /// exclusion list. Each recursive call appends its own finds to that list, and since the
        /// loop bound is read again on every pass, those new cells are also visited. Everything
        /// gathered is appended to pAllJoinItems and its count returned.
        /// </summary>
        public int MarkBreadthFirst4DropItems(int PackId, int JoinPackId, int row, int col, ref List<BoardPos> pAllJoinItems, ref bool bLongthan5)
        {
            List<BoardPos> MarkItems = new List<BoardPos>();
            int RowItemNum = MarkRowJoin(PackId, JoinPackId, row, col, ref MarkItems, ref pAllJoinItems);
            int ColItemNum = MarkColJoin(PackId, JoinPackId, row, col, ref MarkItems, ref pAllJoinItems);
            // Only ever sets the flag; a run of five in either direction at any level of the
            // recursion leaves it true for the caller.
            if (RowItemNum >= 5 || ColItemNum >= 5)
                bLongthan5 = true;
            int NewMarkItems = 0;
            for (int i = 0; i < MarkItems.Count; i++)
            {
                // The start cell can appear in MarkItems from both the row and the column pass; it
                // is never followed again from itself.
                if (MarkItems[i].m_Row == row && MarkItems[i].m_Col == col)
                    continue;
                MovingChessData Data = (Board.GetInstance.GetMovingLayer()).GetChessData(MarkItems[i].m_Row, MarkItems[i].m_Col);
                // MarkRowJoin and MarkColJoin list a position only when its data and piece exist,
                // so no null check is made here.
                var movingChess = Data.movingChess;
                int joinPackId = movingChess.GetJoin();
                if (joinPackId == JoinPackId)
                {
                    NewMarkItems += MarkBreadthFirst4DropItems(PackId, JoinPackId, MarkItems[i].m_Row, MarkItems[i].m_Col, 
                                                                ref MarkItems, ref bLongthan5);
                }
            }
            for (int i = 0; i < MarkItems.Count; i++)
            {
                pAllJoinItems.Add(MarkItems[i]);
            }
            return MarkItems.Count;
        }



        /// <summary>
        /// Dispatches a piece's explosion by its attribute: gas, hurricane, vertical and horizontal
        /// shock wave each run their own marking routine, while normal pieces, other attributes and
        /// empty cells return 0. iDealy is passed on as the routine's Delay, and chessType reaches
        /// only the gas routine. The returned count includes whatever further chains those routines
        /// set off.
        /// </summary>
        public int MarkSpecialChessExplosion(int PackId, int JoinPackId, int row, int col, int iDealy, MovingChessType chessType = MovingChessType.MCT_None)
        {
            Board board = Board.GetInstance;
            MovingChess chess = board.GetMovingChess(row, col);
            if (chess == null)
                return 0;
            
            int iMarkNum = 0;

            switch (chess.GetAttr())
            {
            case MovingChessAttr.CT_NormalUnit:
                break;
            case MovingChessAttr.CT_SpecialGas:
                {
                    iMarkNum = MarkGasChessExplosion(PackId, JoinPackId, row, col, iDealy, chessType);
                }
                break;
            case MovingChessAttr.CT_SpecialHurricane:
                {
                    iMarkNum = MarkHurricaneChessExplosion(PackId, JoinPackId, row, col, iDealy);
                }
                break;
            case MovingChessAttr.CT_SpecialVerticalShockWave:
                {
                    iMarkNum = MarkVerticalWaveChessExplosion(PackId, JoinPackId, row, col, iDealy);
                }
                break;
            case MovingChessAttr.CT_SpecialHorizontalShockWave:
                {
                    iMarkNum = MarkHorizontalWaveChessExplosion(PackId, JoinPackId, row, col, iDealy);

                }
                break;
            default:
                break;
            }
            return iMarkNum;
        }

        // 双特效可交换, 检查是否为两个特效
        public bool BothSpecialChess(int row, int col, int otherRow, int otherCol)
        {
            // Both cells need data and a piece, and both pieces must be special; any one missing
            // or plain piece gives false.
            MovingChessData data = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            MovingChessData otherData = (Board.GetInstance.GetMovingLayer()).GetChessData(otherRow, otherCol);
            if (data == null || otherData == null)
                return false;

            if (data.movingChess == null || otherData.movingChess == null)
                return false;

            if (!data.movingChess.IsSpecialChess() || !otherData.movingChess.IsSpecialChess())
                return false;

            return true;
        }

        /// <summary>
        /// True when one piece is a hurricane and the other a vertical or horizontal shock wave, in
        /// either order; two hurricanes, two shock waves or a missing cell or piece all give false.
        /// </summary>
        public bool IsThickCrossShock(int row, int col, int otherRow, int otherCol)
        {
            MovingChessData data      = (Board.GetInstance.GetMovingLayer()).GetChessData(row, col);
            MovingChessData otherData = (Board.GetInstance.GetMovingLayer()).GetChessData(otherRow, otherCol);
            if (data == null || otherData == null)
                return false;

            if (data.movingChess == null || otherData.movingChess == null)
                return false;

            if (data.movingChess.IsHurricane())
            {
                if (otherData.movingChess.IsVerticalShockWave() || otherData.movingChess.IsHorizontalShockWave())
                    return true;
            }

            if (otherData.movingChess.IsHurricane())
            {
                if (data.movingChess.IsVerticalShockWave() || data.movingChess.IsHorizontalShockWave())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Registers a CrossShockWave resolve at the center, then marks all of column col and all
        /// of row row except the center into PackId. Each newly joined cell adds 1 plus whatever
        /// its own special explosion marks, and every piece visited has its delay flag cleared even
        /// when it was already joined, so the whole cross crushes without delay. Example: on a 9 by
        /// 9 board 8 + 8 = 16 cells are visited, so 16 plain newly joined pieces return 16.
        /// </summary>
        public int MarkCrossShockWaveJoin( int PackId, int JoinPackId, int row, int col)
        {
            int iSp = 0;
            Board.GetInstance.GetMovingLayer().AdditionResolveDatasDirect(PackId, row, col, ComputeType.CrossShockWave);

            int rows = Board.GetInstance.GetRow();
            int cols = Board.GetInstance.GetCol();
            for (int iRowIndex = rows - 1; iRowIndex >= 0; iRowIndex--)
            {
                if (iRowIndex == row)
                {
                    // 中间有个棋子已经单独处理 , 先跳过
                    continue;
                }

                // Only cells for which MarkMovingChessJoin reports true are counted and chained,
                // so a special piece already in a pack is not set off a second time from here.
                bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, iRowIndex, col, true);
                if( bLinkJoin == true )
                {
                    iSp++;
                    iSp += MarkSpecialChessExplosion(PackId, JoinPackId, iRowIndex, col, 0);
                }

                // 去除延时选项
                MovingChess chess = Board.GetInstance.GetMovingChess(iRowIndex, col);
                if (chess != null)
                    chess.SetDelayCrush(false);
            }

            for (int iColIndex = cols - 1; iColIndex >= 0; iColIndex--)
            {
                if (iColIndex == col)
                {
                    // 中间有个棋子已经单独处理 , 先跳过
                    continue;
                }

                bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, row, iColIndex, true);
                if( bLinkJoin == true )
                {
                    iSp++;
                    iSp += MarkSpecialChessExplosion(PackId, JoinPackId, row, iColIndex, 0);
                }

                // 去除延时选项
                MovingChess chess = Board.GetInstance.GetMovingChess(row, iColIndex);
                if (chess != null)
                    chess.SetDelayCrush(false);
            }
            return iSp;
        }

        /// <summary>
        /// Thick version of the cross: a three-column band (col - 1 to col + 1) down every row and
        /// a three-row band (row - 1 to row + 1) across every column, skipping only the center. The
        /// 3 by 3 block around the center lies in both bands and is visited twice, counting again
        /// only if MarkMovingChessJoin reports true the second time. At board edges the band
        /// indices col ± 1 and row ± 1 are passed on unchanged.
        /// </summary>
        public int MarkThickCrossShockWaveJoin( int PackId, int JoinPackId, int row, int col)
        {
            int iSp = 0;
            int rows = Board.GetInstance.GetRow();
            int cols = Board.GetInstance.GetCol();
            Board.GetInstance.GetMovingLayer().AdditionResolveDatasDirect(PackId, row, col, ComputeType.ThickCrossShockWave);

            // 纵向
            for( int iRowIndex = rows - 1; iRowIndex >= 0; iRowIndex--)
            {
                for( int iColIndex = col - 1; iColIndex <= col + 1; iColIndex++ )
                {
                    if(iRowIndex == row && iColIndex == col)
                    {
                        // 中间有个棋子已经单独处理 , 先跳过
                        continue;
                    }

                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, iRowIndex, iColIndex, true);
                    if( bLinkJoin == true )
                    {
                        iSp++;
                        iSp += MarkSpecialChessExplosion(PackId, JoinPackId, iRowIndex, iColIndex, 0);
                    }

                    // 去除延时选项
                    MovingChess chess = Board.GetInstance.GetMovingChess(iRowIndex, iColIndex);
                    if (chess != null)
                        chess.SetDelayCrush(false);
                }
            }

            // 横向
            for( int iColIndex = cols - 1 ; iColIndex >= 0; iColIndex-- )
            {
                for(int iRowIndex = row - 1; iRowIndex <= row + 1; iRowIndex++ )
                {
                    if(iRowIndex == row && iColIndex == col)
                    {
                        // 中间有个棋子已经单独处理 , 先跳过
                        continue;
                    }

                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, iRowIndex, iColIndex, true);

                    // 新的关联成功
                    if( bLinkJoin == true )
                    {
                        iSp++;
                        iSp += MarkSpecialChessExplosion(PackId, JoinPackId, iRowIndex, iColIndex, 0);
                    }

                    // 去除延时选项
                    MovingChess chess = Board.GetInstance.GetMovingChess(iRowIndex, iColIndex);
                    if (chess != null)
                        chess.SetDelayCrush(false);
                }
            }
            return iSp;
        }

        public int MarkBigHurricaneJoin(int PackId, int JoinPackId, int row, int col)
        {
            // Registers a BigHurricane resolve at the center before marking its diamond-shaped
            // area.
            Board.GetInstance.GetMovingLayer().AdditionResolveDatasDirect(PackId, row, col, ComputeType.BigHurricane);

            int iSp = 0;

            // Start on the rows above the center; each strip switches its row to the mirrored one
            // below once done, so the second pass of the loop covers row + 4, row + 3 and row + 2.
            int iFirstRowIndex = row - 4;
            int iSecondRowIndex = row - 3;
            int iThirdRowIndex = row - 2;
            // Example: the two passes visit 2 × (3 + 5 + 7) = 30 cells, and the middle band of
            // three rows by nine columns adds 27 - 1 = 26, for 56 cells around the center.
            for(int i = 0;i < 2;++i)
            {
                // 第一层，上下各三个
                for(int iColIndex = col - 1; iColIndex <= col + 1; ++iColIndex)
                {
                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, iFirstRowIndex, iColIndex, true);
                    if( bLinkJoin == true )
                    {
                        // 新的关联成功
                        iSp++;
                        iSp += MarkSpecialChessExplosion(PackId, JoinPackId, iFirstRowIndex, iColIndex, 0);
                    }

                    // 去除延时选项
                    MovingChess chess = Board.GetInstance.GetMovingChess(iFirstRowIndex, iColIndex);
                    if (chess != null)
                        chess.SetDelayCrush(false);
                }

                // Set after the first strip so the second pass works on the row four below the
                // center.
                iFirstRowIndex = row + 4;

                // 第二层，上下各五个
                for(int iColIndex = col - 2; iColIndex <= col + 2; ++iColIndex)
                {
                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, iSecondRowIndex, iColIndex, true);
                    if( bLinkJoin == true )
                    {
                        // 新的关联成功
                        iSp++;
                        iSp += MarkSpecialChessExplosion(PackId, JoinPackId, iSecondRowIndex, iColIndex, 0);
                    }

                    // 去除延时选项
                    MovingChess chess = Board.GetInstance.GetMovingChess(iSecondRowIndex, iColIndex);
                    if (chess != null)
                        chess.SetDelayCrush(false);
                }

                iSecondRowIndex = row + 3;

                // 第三层，上下各七个
                for(int iColIndex = col - 3; iColIndex <= col + 3; ++iColIndex)
                {
                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, iThirdRowIndex, iColIndex, true);
                    if( bLinkJoin == true )
                    {
                        // 新的关联成功
                        iSp++;
                        iSp += MarkSpecialChessExplosion(PackId, JoinPackId, iThirdRowIndex, iColIndex, 0);
                    }

                    // 去除延时选项
                    MovingChess chess = Board.GetInstance.GetMovingChess(iThirdRowIndex, iColIndex);
                    if (chess != null)
                        chess.SetDelayCrush(false);
                }

                iThirdRowIndex = row + 2;
            }
            

            // 第四层，左右共九个
            for(int iRowIndex = row - 1; iRowIndex <= row + 1; ++iRowIndex)
            {
                for(int iColIndex = col - 4; iColIndex <= col + 4; ++iColIndex)
                {
                    if(iRowIndex == row && iColIndex == col)
                    {
                        // 中间有个棋子已经单独处理 , 先跳过
                        continue;
                    }

                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, iRowIndex, iColIndex, true);
                    if( bLinkJoin == true )
                    {
                        // 新的关联成功
                        iSp++;
                        iSp += MarkSpecialChessExplosion(PackId, JoinPackId, iRowIndex, iColIndex, 0);
                    }

                    // 去除延时选项
                    MovingChess chess = Board.GetInstance.GetMovingChess(iRowIndex, iColIndex);
                    if (chess != null)
                        chess.SetDelayCrush(false);
                }
            }
            return iSp;

        }


        /// <summary>
        /// Scans the whole board bottom-right first for pieces of the given type. Pieces already in
        /// a pack are only retargeted: a plain one of that type gets a gas crush aimed at the
        /// center. Unjoined plain pieces of that type are joined, aimed at the center and, unless
        /// caged, made to wait on it while the center's wait count rises. Unjoined special pieces
        /// of that type are joined and set off with delay 0. The return counts matching unjoined
        /// pieces plus chained marks.
        /// </summary>
        public int MarkGasExplosion(int row,int col,int PackId,int JoinPackId,MovingChessType type)
        {
           Board board = Board.GetInstance;
           MovingLayer movingLayer = board.GetMovingLayer();

            int iSp = 0;
            int rows = movingLayer.GetRow();
            int cols = movingLayer.GetCol();
            MovingChess centerChess = board.GetMovingChess(row, col);
            for (int rowidx = rows - 1; rowidx >= 0; rowidx--)
            {
                for (int colidx = cols - 1; colidx >= 0; colidx--)
                {

                    MovingChess chess = board.GetMovingChess(rowidx, colidx);
                    if (chess == null)
                        continue;

                    // Any piece with a positive join id is passed over after the optional
                    // retarget, so it is never counted or chained here.
                    if (chess.GetJoin() > 0)
                    {
                        // 能量棋子爆炸，如果有连接自己爆炸
                        if (chess.GetMovingChessType() == type && chess.GetAttr() == MovingChessAttr.CT_NormalUnit)
                        {
                            chess.SetCrushType(MovingChessType.MCT_SpecialGas);
                            chess.SetDistGrid(row, col, false);
                        }
                        continue;
                    }

                    if (chess.GetMovingChessType() == type)
                    {
                        if (chess.GetAttr() == MovingChessAttr.CT_NormalUnit)
                        {
                            bool bLinkJoin = board.MarkMovingChessJoin(PackId, JoinPackId, rowidx, colidx, true);
                            if (bLinkJoin == true)
                            {
                                chess.SetCrushType(MovingChessType.MCT_SpecialGas);
                                chess.SetDistGrid(row, col, false);
                                if (!board.GetStaticLayer().IsChessCage(rowidx, colidx))
                                {
                                    // The center's wait count grows by one for each piece made to
                                    // wait on it; caged pieces are left out of both.
                                    chess.WaitThisChess(centerChess);
                                    centerChess.AdditionWaitNum();
                                }
                            }
                            // Counted even when MarkMovingChessJoin reports false, so the total
                            // reflects matching pieces rather than new links.
                            iSp++;
                        }
                        else
                        {
                            // Special pieces of the type are chained whatever the join call
                            // reports.
                            board.MarkMovingChessJoin(PackId, JoinPackId, rowidx, colidx, true);
                            iSp++;
                            iSp += MarkSpecialChessExplosion(PackId, JoinPackId, rowidx, colidx, 0);
                        }

                    }
                }
            }
            return iSp;
        }

	     // 双爆炸球
        public int MarkGas2GasJoin( int PackId, int JoinPackId, int row, int col, int otherrow, int othercol )
        {
            // Gas with gas: sets DELAY_GAS2GAS, registers an AllGos resolve at the first center,
            // then joins every other cell on the board. Gas pieces are not joined and only raise
            // m_DelateCount. Newly joined plain pieces are shared between the two centers by
            // color, and any whose color differs from type1 are flagged for a delayed crush. Newly
            // joined special pieces are set off with delay 0.
            m_DelayType = DelayType.DELAY_GAS2GAS;

            // 为双气球添加爆炸区域
            Board.GetInstance.GetMovingLayer().AdditionResolveDatasDirect(PackId, row, col, ComputeType.AllGos);

            int sp = 0;
            // type1 becomes the color of the first newly joined plain piece found before the scan
            // reaches (row, col); passing the center also ends that capture, so when no such piece
            // comes first, type1 stays MCT_None.
            bool bFirstFlag = true;
            MovingChessType type1 = MovingChessType.MCT_None;
            MovingChessType type2 = MovingChessType.MCT_None;

            List<MovingChessType> type1List = new List<MovingChessType>();
            List<MovingChessType> type2List = new List<MovingChessType>();

            MovingChess centerChess = Board.GetInstance.GetMovingChess(row, col);
            MovingChess otherCenterChess = Board.GetInstance.GetMovingChess(otherrow, othercol);
            int rows = Board.GetInstance.GetRow();
            int cols = Board.GetInstance.GetCol();
            for (int rowIdx = rows - 1; rowIdx >= 0; rowIdx--)
            {
                for (int colIdx = cols - 1; colIdx >= 0; colIdx--)
                {
                    if (rowIdx == row && colIdx == col)
                    {
                        // The center cell is neither joined nor counted in the return, but it
                        // raises the delay count like a gas piece does.
                        m_DelateCount++;
                        bFirstFlag = false; // 这个棋子单独处理, 所以做下循环过渡
                        continue;
                    }

                    // 针对与两个连接的爆炸球,爆炸球处理会主动跳过
                    MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                    // Covers the second gas center as well as any other gas piece on the board.
                    if(esChess != null && esChess.IsGas())
                    {
                        m_DelateCount ++;
                    }
                    else
                    {
                        bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, rowIdx, colIdx, true);
                        if( bLinkJoin == true )
                        {
                        //新的关联成功
                            if(null != esChess)
                            {
                                if(esChess.GetAttr() == MovingChessAttr.CT_NormalUnit)
                                {
                                    if(bFirstFlag == true)
                                    {
                                        type1 = esChess.GetMovingChessType();
                                        type2 = type1;
                                        bFirstFlag = false;
                                    }
                                    else
                                    {
                                        type2 = esChess.GetMovingChessType();
                                    }

                                    // type2 always holds the current piece's color here, so these
                                    // lookups ask whether that color was already given to the
                                    // first center (type1List) or the second (type2List).
                                    bool bLinkType1 = type1List.Contains(type2);
                                    bool bLinkType2 = type2List.Contains(type2);

                                    esChess.SetCrushType(MovingChessType.MCT_SpecialGas);
                                    // A known color goes to the same center as earlier pieces of
                                    // that color.
                                    if(true == bLinkType1 || true == bLinkType2)
                                    {
                                        if(true == bLinkType1)
                                        {
                                            esChess.SetDistGrid(row, col, false);
                                            if (!Board.GetInstance.GetStaticLayer().IsChessCage(rowIdx, colIdx))
                                            {
                                                esChess.WaitThisChess(centerChess);
                                                centerChess.AdditionWaitNum();
                                            }
                                        }
                                        else
                                        {
                                            esChess.SetDistGrid(otherrow, othercol, false);
                                            if (!Board.GetInstance.GetStaticLayer().IsChessCage(rowIdx, colIdx))
                                            {
                                                esChess.WaitThisChess(otherCenterChess);
                                                otherCenterChess.AdditionWaitNum();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Debug.LogWarning(type1List.Count + ", " + type2List.Count);
                                        // A new color goes to the center with the shorter list,
                                        // and a tie goes to the other center. Example: first color
                                        // red, 0 >= 0, goes to the other center; then blue, 0 >= 1
                                        // fails, goes to the first center; then green, 1 >= 1,
                                        // goes to the other center.
                                        if(type1List.Count >= type2List.Count)
                                        {
                                            type2List.Add(type2);
                                            esChess.SetDistGrid(otherrow, othercol, false);
                                            if (!Board.GetInstance.GetStaticLayer().IsChessCage(rowIdx, colIdx))
                                            {
                                                esChess.WaitThisChess(otherCenterChess);
                                                otherCenterChess.AdditionWaitNum();
                                            }
                                        }
                                        else
                                        {
                                            type1List.Add(type2);
                                            esChess.SetDistGrid(row, col, false);
                                            if (!Board.GetInstance.GetStaticLayer().IsChessCage(rowIdx, colIdx))
                                            {
                                                esChess.WaitThisChess(centerChess);
                                                centerChess.AdditionWaitNum();
                                            }
                                        }
                                    }
                                    // Since type2 is the current piece's color, every newly joined
                                    // plain piece not of type1 is delayed, each raising the count
                                    // once.
                                    if(type1 != esChess.GetMovingChessType())
                                    {
                                        esChess.SetDelayCrush(true);
                                        m_DelateCount ++;
                                    }

                                    sp++;
                                }
                                else
                                {
                                    // Special pieces are chained without being counted themselves,
                                    // unlike the plain ones.
                                    sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, colIdx, 0);
                                }
                            }
                        }
                    }
                }
            }

            return sp;
        }

        /// <summary>
        /// A single gas explosion clears every piece of one color. The color comes from m_DelayList
        /// when this position has an entry, which overrides even an explicit chessType; otherwise
        /// from chessType; otherwise from a random unjoined piece. Matching pieces are joined while
        /// the start mark allows it, then adjusted for delay. The center is handled once: when its
        /// show attribute is still none, the color is stored for Delay == 1 and the attribute
        /// becomes Gas2Normal.
        /// </summary>
        public int MarkGasChessExplosion(int PackId, int JoinPackId, int row, int col, int Delay,
            MovingChessType chessType = MovingChessType.MCT_None)
        {
            int sp = 0;

            // 不延时特效爆炸，清空特效标记, 并检查该位置是否有延时配色
            foreach (GasDelayData item in m_DelayList)
            {
                if (item.m_Row == row && item.m_Col == col)
                {
                    chessType = item.m_Type;
                    break;
                }
            }

            if(chessType == MovingChessType.MCT_None)
            {
                //爆炸类型
		        List<BoardPos> ChessItems = new List<BoardPos>();
		        // Only unjoined pieces are drawn from, so the color is taken from pieces still
		        // free on the board; with none left, chessType stays MCT_None.
		        Board.GetInstance.GetAllNonJoinMovingChess(ref ChessItems);
		        if(ChessItems.Count > 0)
		        {
			        int rand = ZooUtils.Random() % ChessItems.Count;
			        MovingChess colorChess = Board.GetInstance.GetMovingChess(ChessItems[rand].m_Row, ChessItems[rand].m_Col);
			        if(colorChess != null)
			        {
				        chessType = colorChess.GetMovingChessType();
				        // Relies on enum order: every type from MCT_SpecialGas onward is treated
				        // as no usable color, leaving chessType as MCT_None.
				        if(chessType >= MovingChessType.MCT_SpecialGas)
					        chessType = MovingChessType.MCT_None;
			        }
		        }
            }

            MovingChess centerChess = Board.GetInstance.GetMovingChess(row, col);

            int rows = Board.GetInstance.GetRow();
            int cols = Board.GetInstance.GetCol();
            for (int rowIdx = rows - 1; rowIdx >= 0; rowIdx--)
            {
                // Rows run bottom-up while columns run left to right, unlike most other scans
                // here.
                for (int colIdx = 0; colIdx < cols; colIdx++)
                {
                    if (rowIdx == row && colIdx == col)
                    {// 中间有个棋子已经单独处理 , 先跳过
                        continue;
                    }
                    MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, colIdx);

                    // Empty cells and pieces of any other color are skipped, so both marking and
                    // delay handling touch only the chosen color.
                    if (esChess == null || chessType != esChess.GetMovingChessType())
                        continue;

                    // 爆炸球没有遇到中心球, 并且是即时爆炸
                    if(GetStartDelayCrushMark() == -1 || GetStartDelayCrushMark() == 0)
                    {
                        bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, rowIdx, colIdx, true);

                        // 新的关联成功
                        if (bLinkJoin == true) 
                        {
                            sp++;
                            // Plain pieces get a gas crush aimed at the center and, unless caged,
                            // wait on it; special pieces chain, forwarding Delay and the chosen
                            // color.
                            if(esChess.GetAttr() == MovingChessAttr.CT_NormalUnit)
                            {
                                esChess.SetCrushType(MovingChessType.MCT_SpecialGas);
                                // 如果有第二个爆炸球，并且是单独爆炸，需要调整方向， 防止方向被解除后方向错误
                                esChess.SetDistGrid(row, col, false);
                                if (!Board.GetInstance.GetStaticLayer().IsChessCage(rowIdx, colIdx))
                                {
                                    esChess.WaitThisChess(centerChess);
                                    centerChess.AdditionWaitNum();
                                }
                            }
                            else
                            {
                                sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, colIdx, Delay, chessType);
                            }
                        }
                    }

                    // Delay 0 lets SynchronizeDelay undo an earlier delay flag and aim a gas crush
                    // at this center; Delay 1 flags the piece when CheckDelayExplosion says it
                    // should wait, which it only does for an existing joined piece.
                    if (Delay == 0)
                    {
                        SynchronizeDelay(esChess, rowIdx, colIdx, Delay, MovingChessAttr.CT_SpecialGas,
                                            row, col);
                    }
                    else if (Delay == 1 && CheckDelayExplosion(rowIdx, colIdx, Delay) == 1)
                    {
                        esChess.SetDelayCrush(true);
                        m_DelateCount++;
                    }
                }
            }

            if (centerChess.GetShowAttr() == MovingChessShowAttr.MCShow_None)
            {
                if (Delay == 1)
                {
                    GasDelayData data = new GasDelayData();
                    data.m_Col = col;
                    data.m_Row = row;
                    data.m_Type = chessType;
                    // Prevents a second entry for the same center; the first color stored for a
                    // position is the one reused later.
                    bool bIs = false;
                    foreach (GasDelayData item in m_DelayList)
                    {
                        if (item.m_Row == row && item.m_Col == col)
                        {
                            bIs = true;
                        }
                    }
                    if (bIs == false)
                    {
                        m_DelayList.Add(data);
                    }
                }
                // Changing the show attribute stops a later call on the same center from storing
                // the color again.
                centerChess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Normal);
            }

            return sp;
        }

        /// <summary>
        /// Hurricane area of 20 cells around the center: two strips of three columns at row - 2 and
        /// row + 2, plus a block of rows row - 1 to row + 1 by columns col - 2 to col + 2 without
        /// the center. Each cell may be joined and chained, then has its delay flag synchronized or
        /// set; the center gets the same delay handling at the end.
        /// </summary>
        public int MarkHurricaneChessExplosion(int PackId, int JoinPackId, int row, int col, int Delay)
        {
            int sp = 0;

            // The step of 4 makes this loop run only for rowIdx = row - 2 and row + 2, giving 2 ×
            // 3 = 6 cells.
            for (int rowIdx = row - 2; rowIdx <= row + 2; rowIdx = rowIdx + 4)
            {
                for (int colIdx = col - 1; colIdx <= col + 1; colIdx++)
                {
                    if(GetStartDelayCrushMark() == -1 || GetStartDelayCrushMark() == 0)
                    {
                        bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, rowIdx, colIdx, true);
                        if (bLinkJoin == true)
                        {
                            sp++; 
                            // Chained explosions in the outer strips pass on the caller's Delay
                            // unchanged.
                            sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, colIdx, Delay);
                        }
                    }

                    MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                    if (Delay == 0)
                    {
                        // SynchronizeDelay returns at once for an empty cell, so esChess may be
                        // null here.
                        SynchronizeDelay(esChess, rowIdx, colIdx, Delay, MovingChessAttr.CT_SpecialHurricane);
                    }
                    else if (Delay == 1 && CheckDelayExplosion(rowIdx, colIdx, Delay) == 1)
                    {
                        // CheckDelayExplosion returns 1 only after finding a joined piece at the
                        // cell, so esChess is non-null on this branch.
                        esChess.SetDelayCrush(true);
                        m_DelateCount++;
                    }
                }
            }

            for (int rowIdx = row - 1; rowIdx <= row + 1; rowIdx++)
            {
                for (int colIdx = col - 2; colIdx <= col + 2; colIdx++)
                {
                    if (rowIdx == row && colIdx == col)
                    {
                        // 中间有个棋子已经单独处理 , 先跳过
                        continue;
                    }
                    if(GetStartDelayCrushMark() == -1 || GetStartDelayCrushMark() == 0)
                    {
                        bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, rowIdx, colIdx, true);
                        if (bLinkJoin == true)
                        {
                            // 新的关联成功
                            sp++; 
                            // In the inner block the chained delay is set from
                            // CheckDelayExplosion: a result of 0 chains with delay 1, and 1 or -1
                            // chains with delay 0.
                            if (CheckDelayExplosion(rowIdx, colIdx, Delay) == 0)//漩涡-跳跳-漩涡.爆炸顺序错乱
                            {
                                sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, colIdx, 1);
                            }
                            else
                            {
                                sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, colIdx, 0);
                            }
                        }
                    }

                    MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                    if (Delay == 0)
                    {
                        SynchronizeDelay(esChess, rowIdx, colIdx, Delay, MovingChessAttr.CT_SpecialHurricane);
                    }
                    else if (Delay == 1 && CheckDelayExplosion(rowIdx, colIdx, Delay) == 1)
                    {
                        esChess.SetDelayCrush(true);
                        m_DelateCount++;
                    }
                }
            }

            MovingChess centerChess = Board.GetInstance.GetMovingChess(row, col);
            if (Delay == 0)
            {
                // The center is synchronized with CT_None, so the gas-only retargeting inside
                // SynchronizeDelay never applies to it.
                SynchronizeDelay(centerChess, row, col, Delay, MovingChessAttr.CT_None);
            }
            else if (Delay == 1 && CheckDelayExplosion(row, col, Delay) == 1)
            {
                centerChess.SetDelayCrush(true);
                m_DelateCount++;
            }

            return sp;
        }

        /// <summary>
        /// Shock wave running the full height of column col, skipping the center row. Newly joined
        /// cells are counted and chained, with the delay chosen by CheckDelayExplosion, then each
        /// cell's delay flag is synchronized or set, and the center last.
        /// </summary>
        public int MarkVerticalWaveChessExplosion(int PackId, int JoinPackId, int row, int col, int Delay)
        {
            int sp = 0;

            int rows = Board.GetInstance.GetRow();

            for (int rowIdx = 0; rowIdx < rows; rowIdx++)
            {
                if (rowIdx == row)
                {
                    continue;
                }

                if(GetStartDelayCrushMark() == -1 || GetStartDelayCrushMark() == 0)
                {
                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, rowIdx, col, true);
                    if (bLinkJoin == true)
                    {
                        sp++;
                        // Only a result of 1 chains with delay 1; both 0 and -1 chain with delay
                        // 0.
                        int iIsChain = CheckDelayExplosion(rowIdx, col, Delay);
                        if (iIsChain == 1)
                        {
                            sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, col, 1);
                        }
                        else if (iIsChain == 0)
                        {
                            sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, col, 0);
                        }
                        else
                        {
                            sp += MarkSpecialChessExplosion(PackId, JoinPackId, rowIdx, col, 0);
                        }
                    }
                }

                // Fetched after the join and chain, so the delay step sees the piece as it is
                // after marking.
                MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, col);

                if (Delay == 0)
                {
                    SynchronizeDelay(esChess, rowIdx, col, Delay, MovingChessAttr.CT_SpecialVerticalShockWave);
                }
                else if (Delay == 1 && CheckDelayExplosion(rowIdx, col, Delay) == 1)
                {
                    esChess.SetDelayCrush(true);
                    m_DelateCount++;
                }
            }

            MovingChess centerChess = Board.GetInstance.GetMovingChess(row, col);
            if (Delay == 0)
            {
                SynchronizeDelay(centerChess, row, col, Delay, MovingChessAttr.CT_None);
            }
            else if (Delay == 1 && CheckDelayExplosion(row, col, Delay) == 1)
            {
                centerChess.SetDelayCrush(true);
                m_DelateCount++;
            }

            return sp;
        }

        /// <summary>
        /// Shock wave running the full width of row row, skipping the center column; otherwise the
        /// same steps as the vertical wave.
        /// </summary>
        public int MarkHorizontalWaveChessExplosion(int PackId, int JoinPackId, int row, int col, int Delay)
        {
            int sp = 0;

            int cols = Board.GetInstance.GetCol();

            for (int colIdx = 0; colIdx < cols; colIdx++)
            {
                if (colIdx == col)
                {
                    continue;
                }

                if(GetStartDelayCrushMark() == -1 || GetStartDelayCrushMark() == 0)
                {
                    bool bLinkJoin = Board.GetInstance.MarkMovingChessJoin(PackId, JoinPackId, row, colIdx, true);

                    // 新的关联成功
                    if (bLinkJoin == true)
                    {
                        sp++;
                        // A result of 1 chains with delay 1; 0 and -1 both chain with delay 0.
                        if (CheckDelayExplosion(row, colIdx, Delay) == 1)
                        {
                            sp += MarkSpecialChessExplosion(PackId, JoinPackId, row, colIdx, 1);
                        }
                        else
                        {
                            sp += MarkSpecialChessExplosion(PackId, JoinPackId, row, colIdx, 0);
                        }
                    }
                }

                MovingChess esChess = Board.GetInstance.GetMovingChess(row, colIdx);
                if (Delay == 0)
                {
                    SynchronizeDelay(esChess, row, colIdx, Delay, MovingChessAttr.CT_SpecialHorizontalShockWave);
                }
                else if (Delay == 1 && CheckDelayExplosion(row, colIdx, Delay) == 1)
                {
                    esChess.SetDelayCrush(true);
                    m_DelateCount++;
                }
            }


            MovingChess centerChess = Board.GetInstance.GetMovingChess(row, col);
            if (Delay == 0)
            {
                SynchronizeDelay(centerChess, row, col, Delay, MovingChessAttr.CT_None);
            }
            else if (Delay == 1 && CheckDelayExplosion(row, col, Delay) == 1)
            {
                centerChess.SetDelayCrush(true);
                m_DelateCount++;
            }

            return sp;
        }

        void GetVSamePatchCount(int rowIdx, int colIdx, ref List<BoardPos> vPos, int patchID, bool mark=true)
        {

        }

        public int GetDelateCount()
        {
            return m_DelateCount;
        }

        void ReduceDelateCount()
        {
            m_DelateCount--;
        }

        public void ClearDelateCount()
        {
            m_DelateCount = 0;
        }

        public DelayType GetDelayType()
        {
            return m_DelayType;
        }

        public void SetDelayType(DelayType type)
        {
            m_DelayType = type;
        }

        // -1 不延时
        // 0  即时爆炸
        // 1  延时爆炸
        int CheckDelayExplosion(int row, int col, int Delay)
        {
            // 不延时    
            if (m_DelayType == DelayType.DELAY_NONE)
                return -1;

            // Reads the resolver's swap positions, so Init must have been called before any delay
            // type other than DELAY_NONE is set.
            BoardPos exChangePos = m_Resolver.GetExchangePos();
            BoardPos otherExchangePos = m_Resolver.GetOtherExchangePos();
            // 是交互棋子不延时
            if ((row == exChangePos.m_Row && col == exChangePos.m_Col) || 
                (row == otherExchangePos.m_Row && col == otherExchangePos.m_Col))
                return -1;

            // Only pieces already in a pack can be delayed; an empty cell or unjoined piece gives
            // -1.
            MovingChess chess = Board.GetInstance.GetMovingChess(row, col);
            if (chess == null || chess.GetJoin() == 0)
                return -1;

            // Example under DELAY_GAS2SHOCK_WAVE: for a joined vertical shock wave, Delay 0 gives
            // -1 and Delay 1 gives 1, while a joined plain piece with Delay 0 gives 0.
            MovingChessAttr chessAttr = chess.GetAttr();

            // 汽球延时 漩涡, 即时爆炸，延时爆炸 特效
            if (GetDelayType() == DelayType.DELAY_GAS2HURRICANE && Delay == 0)
            {
                // With Delay 0 under DELAY_GAS2HURRICANE, every joined piece except hurricanes and
                // collect pieces crushes at once (0); those three give -1.
                if (chessAttr != MovingChessAttr.CT_SpecialHurricane && chessAttr != MovingChessAttr.CT_COLLECT1 && chessAttr != MovingChessAttr.CT_COLLECT2)
                    return 0;

                return -1;

            }
            else if (GetDelayType() == DelayType.DELAY_GAS2HURRICANE && Delay == 1)
            {
                // With Delay 1 every joined piece except the two collect types is delayed.
                if (chessAttr != MovingChessAttr.CT_COLLECT1 && chessAttr != MovingChessAttr.CT_COLLECT2)
                    return 1;

                return -1;
            }
            else if (GetDelayType() == DelayType.DELAY_GAS2SHOCK_WAVE && Delay == 0)
            {
                // 汽球延时 横竖特效，即时爆炸，延时爆炸 特效
                if (chessAttr != MovingChessAttr.CT_SpecialVerticalShockWave && chessAttr != MovingChessAttr.CT_SpecialHorizontalShockWave &&
                    chessAttr != MovingChessAttr.CT_COLLECT1 && chessAttr != MovingChessAttr.CT_COLLECT2)
                    return 0;

                return -1;
            }
            else if (GetDelayType() == DelayType.DELAY_GAS2SHOCK_WAVE && Delay == 1)
            {
                if (chessAttr != MovingChessAttr.CT_COLLECT1 && chessAttr != MovingChessAttr.CT_COLLECT2)
                    return 1;

                return -1;
            }
            

            // Any other delay type, such as DELAY_GAS2GAS, returns Delay itself, so 0 gives 0, 1
            // gives 1 and other values pass through as they are.
            return Delay;
        }

        /// <summary>
        /// Scans bottom-up for joined plain pieces whose state is active or none. The color of the
        /// first one found, delayed or not, becomes type1, and every such piece of that color has
        /// its delay flag cleared and the count lowered. Returns 1 when no qualifying piece exists
        /// and 0 otherwise, so a call can return 0 without clearing anything when the first piece's
        /// color has no delayed pieces.
        /// </summary>
        public int MarkGas2GasDelay()
        {
            bool bFirstFlag = true;
            MovingChessType type1 = MovingChessType.MCT_None;
            int rows = Board.GetInstance.GetRow();
            int cols = Board.GetInstance.GetCol();
            for (int rowIdx = rows - 1; rowIdx >= 0; rowIdx--)
            {
                for (int colIdx = cols - 1; colIdx >= 0; colIdx--)
                {
                    MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                    if (esChess == null || esChess.GetJoin() <= 0)
                        continue;

                    ChessState state = esChess.GetState();
                    // 无效了
                    if (state != ChessState.CS_Active && state != ChessState.CS_None)
                        continue;

                    MovingChessAttr attr = esChess.GetAttr();

                    // 非爆炸球
                    if (attr != MovingChessAttr.CT_NormalUnit)
                        continue;

                    if (bFirstFlag)
                    {
                        type1 = esChess.GetMovingChessType();
                        bFirstFlag = false;
                    }

                    if (type1 == esChess.GetMovingChessType())
                    {
                        // 延时
                        if (esChess.GetDelayCrush())
                        {
                            esChess.SetDelayCrush(false);
                            m_DelateCount--;
                        }

                    }
                }
            }

            if (bFirstFlag == true)
                return 1;

            return 0;
        }

        /// <summary>
        /// Scans top-down and acts on the first joined hurricane whose state is active or none:
        /// sets off its explosion again with fixed ids 0 and 1 and delay 0, clears its delay flag
        /// and lowers the count by one. Only one hurricane is handled per call; returns 1 when none
        /// was found and 0 otherwise.
        /// </summary>
        public int MarkGas2HurricaneDelay()
        {
            bool bFirstFlag = true;
            MovingChessType type = MovingChessType.MCT_None;
            int rows = Board.GetInstance.GetRow();
            int cols = Board.GetInstance.GetCol();
            for (int rowIdx = 0; rowIdx < rows; rowIdx++)
            {
                for (int colIdx = 0; colIdx < cols; colIdx++)
                {
                    MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                    if (esChess == null)
                        continue;

                    MovingChessAttr attr = esChess.GetAttr();

                    if (esChess.GetJoin() > 0)
                    {
                        ChessState state = esChess.GetState();
                        // 有效
                        if (state == ChessState.CS_Active || state == ChessState.CS_None)
                        {
                            if (attr == MovingChessAttr.CT_SpecialHurricane)
                            {
                                if (bFirstFlag)
                                {
                                    type = esChess.GetMovingChessType();
                                    MarkSpecialChessExplosion(0, 1, rowIdx, colIdx, 0, type);
                                    // The piece is read again after the explosion call before its
                                    // flag is cleared.
                                    MovingChess tmp = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                                    tmp.SetDelayCrush(false);
                                    m_DelateCount--;
                                    bFirstFlag = false;
                                }
                            }
                        }
                    }
                }
            }

            if (bFirstFlag == true)
                return 1;

            return 0;
        }

        /// <summary>
        /// Like MarkGas2HurricaneDelay but for vertical or horizontal shock waves whose type equals
        /// m_DelayWaveType: the first joined active one found top-down is set off again with delay
        /// 0, unflagged and subtracted from the count. Returns 1 when none qualifies.
        /// </summary>
        public int MarkGas2ShockWaveDelay()
        {
            bool bFirstFlag = true;
            int rows = Board.GetInstance.GetRow();
            int cols = Board.GetInstance.GetCol();
            for (int rowIdx = 0; rowIdx < rows; rowIdx++)
            {
                for (int colIdx = 0; colIdx < cols; colIdx++)
                {
                    MovingChess esChess = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                    if (esChess == null)
                        continue;

                    MovingChessAttr attr = esChess.GetAttr();
                    MovingChessType type = esChess.GetMovingChessType();
                    if (esChess.GetJoin() > 0 && type == m_DelayWaveType)
                    {
                        ChessState state = esChess.GetState();
                        // 该棋子可操作
                        if (state == ChessState.CS_Active || state == ChessState.CS_None)
                        {
                            if (attr == MovingChessAttr.CT_SpecialVerticalShockWave ||
                                attr == MovingChessAttr.CT_SpecialHorizontalShockWave)
                            {
                                if (bFirstFlag)
                                {
                                    type = esChess.GetMovingChessType();
                                    MarkSpecialChessExplosion(0, 1, rowIdx, colIdx, 0, type);
                                    MovingChess tmp = Board.GetInstance.GetMovingChess(rowIdx, colIdx);
                                    tmp.SetDelayCrush(false);
                                    m_DelateCount--;
                                    bFirstFlag = false;
                                }
                            }
                        }
                    }
                }
            }

            if (bFirstFlag == true)
                return 1;

            return 0;
        }

        /// <summary>
        /// Brings a piece's delay flag into line with the current pass and keeps m_DelateCount in
        /// step. Nothing happens for a missing piece or under DELAY_NONE. rowParent and colParent
        /// default to -1 and are only used for the gas retarget, so only gas callers pass them.
        /// </summary>
        public void SynchronizeDelay(MovingChess movingChess, int row, int col, int Delay, MovingChessAttr attr, int rowParent = -1, int colParent = -1)
        {
            if (movingChess == null)
                return;

            if (m_DelayType == DelayType.DELAY_NONE)
                return;

            // 随机连接的棋子, 并且已经有延时标记, 排除该伴随情况, 其余情况可通行
            if (movingChess.GetJoin() == 0)
            {
                // For an unjoined piece, return when Delay is -1 or when the flag already matches
                // Delay (flagged with 1, unflagged with 0).
                if ((movingChess.GetDelayCrush() == true && Delay == 1) ||
                    (movingChess.GetDelayCrush() == false && Delay == 0) || Delay == -1)
                {
                    return;
                }
            }

            // 0 - 即时爆炸, 1 - 延时爆炸 , 仅爆炸棋子操作
            if (CheckDelayExplosion(row, col, Delay) == 1)
            {
                // A piece that should wait but is not yet flagged is counted, flagged and set off
                // again with delay 1, so its own area is checked for delay too; a plain piece's
                // explosion call returns 0 and does nothing.
                if (Delay == 1 && movingChess.GetDelayCrush() == false)
                {
                    m_DelateCount++;
                    movingChess.SetDelayCrush(true);
                    MarkSpecialChessExplosion(0, 1, row, col, 1,
                                MovingChessType.MCT_None);
                }
            }
            // 即时爆炸棋子可能会被执行一次时间片延时.
            else if (CheckDelayExplosion(row, col, Delay) == 0)
            {
                // A piece that should crush now but is still flagged is unflagged, taken off the
                // count and set off again with delay 0.
                if (Delay == 0 && movingChess.GetDelayCrush() == true)
                {
                    m_DelateCount--;
                    movingChess.SetDelayCrush(false);
                    MarkSpecialChessExplosion(0, 1, row, col, 0, MovingChessType.MCT_None);

                    // Only under a gas caller, and only for pieces already given a gas crush, is
                    // the crush aimed back at the calling gas center.
                    if (attr == MovingChessAttr.CT_SpecialGas)
                    {
                        if (movingChess.GetCrushType() == MovingChessType.MCT_SpecialGas)
                        {
                            movingChess.SetDistGrid(rowParent, colParent, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callers set the mark that the area routines test; values other than -1 and 0 stop them
        /// from joining cells.
        /// </summary>
        public void SetStartDelayCrushMark(int type)
        {
            m_iStartDelayCrush = type;
        }

        public void ClearStartDelayCrushMark()
        {
            // -1 still lets the area routines join cells, like 0.
            m_iStartDelayCrush = -1;
        }

        public int GetStartDelayCrushMark()
        {
            return m_iStartDelayCrush;
        }

        public MovingChessType GetDelayWaveType()
        {
            return m_DelayWaveType;
        }

        /// <summary>
        /// Only resets the stored color; the delay type itself stays as it was.
        /// </summary>
        public void CleartDelayWaveType()
        {
            m_DelayWaveType = MovingChessType.MCT_None;
        }

        /// <summary>
        /// Gas with shock wave: sets DELAY_GAS2SHOCK_WAVE and remembers type as m_DelayWaveType,
        /// then turns every unjoined, non-special piece of that type into a shock wave. The
        /// attribute is set on both the piece and the moving layer's record, and uncaged pieces
        /// wait on the center. No cell is joined here; the return is the number of pieces turned.
        /// </summary>
        public int MarkChess2AllShockWave(int row, int col, MovingChessType type)
        {
	        Board board = Board.GetInstance;
	        MovingLayer movingLayer = board.GetMovingLayer();
	        m_DelayType = DelayType.DELAY_GAS2SHOCK_WAVE;
	        int sp = 0;
	        int rows = movingLayer.GetRow();
	        int cols = movingLayer.GetCol();
	        m_DelayWaveType = type;
	        MovingChess centerChess = board.GetMovingChess(row, col);

	        for (int rowidx = rows - 1; rowidx >= 0; rowidx--) 
	        {
		        for (int colidx = cols - 1; colidx >= 0; colidx--) {
			        MovingChess chess = board.GetMovingChess(rowidx, colidx);
			        if (chess == null)
				        continue;

			        // Special pieces keep their attribute and are not counted.
			        if(chess.IsSpecialChess())
				        continue;

			        if (chess.GetJoin() > 0) 
			        {
				        continue;
			        }

			        if (chess.GetMovingChessType() == type) 
			        {
				        // Random() modulo 2: a result of 0 makes a horizontal wave and anything
				        // else a vertical one.
				        int rand = ZooUtils.Random() % 2;
				        if (rand == 0) 
				        {
					        chess.SetAttr(MovingChessAttr.CT_SpecialHorizontalShockWave);
					        movingLayer.SetChessType(rowidx, colidx, type, MovingChessAttr.CT_SpecialHorizontalShockWave);
					        if (!board.GetStaticLayer().IsChessCage(rowidx, colidx))
					        {
						        chess.WaitThisChess(centerChess);
						        centerChess.AdditionWaitNum();
					        }
				        } 
				        else 
				        {
					        chess.SetAttr(MovingChessAttr.CT_SpecialVerticalShockWave);
					        movingLayer.SetChessType(rowidx, colidx, type, MovingChessAttr.CT_SpecialVerticalShockWave);
					        if (!board.GetStaticLayer().IsChessCage(rowidx, colidx)) 
					        {
						        chess.WaitThisChess(centerChess);
						        centerChess.AdditionWaitNum();
					        }
				        }
				        sp++;

			        }
		        }
	        }

	        return sp;
        }

        /// <summary>
        /// Gas with hurricane: sets DELAY_GAS2HURRICANE and m_DelayWaveType, then turns every
        /// unjoined, non-special piece of the given type into a hurricane in both the piece and the
        /// moving layer. Uncaged pieces wait on the center, whose wait count rises by one each. No
        /// cell is joined; the return counts the pieces turned.
        /// </summary>
        public int MarkChess2AllHurricane(int row, int col, MovingChessType type) 
        {
	        Board board = Board.GetInstance;
	        MovingLayer movingLayer = board.GetMovingLayer();
	        m_DelayType = DelayType.DELAY_GAS2HURRICANE;
	        int sp = 0;
	        int rows = movingLayer.GetRow();
	        int cols = movingLayer.GetCol();
	        m_DelayWaveType = type;
	        MovingChess centerChess = board.GetMovingChess(row, col);

	        for (int rowidx = rows - 1; rowidx >= 0; rowidx--) {
		        for (int colidx = cols - 1; colidx >= 0; colidx--) 
		        {
			        MovingChess chess = board.GetMovingChess(rowidx, colidx);
			        if (chess == null)
				        continue;

			        if(chess.IsSpecialChess())
				        continue;

			        if (chess.GetJoin() > 0) 
			        {
				        continue;
			        }

			        if (chess.GetMovingChessType() == type) 
			        {
				        chess.SetAttr(MovingChessAttr.CT_SpecialHurricane);
				        movingLayer.SetChessType(rowidx, colidx, type, MovingChessAttr.CT_SpecialHurricane);
				        if (board.GetStaticLayer().IsChessCage(rowidx, colidx) == false)
				        {
					        chess.WaitThisChess(centerChess);
					        centerChess.AdditionWaitNum();
				        }
				        sp++;
			        }
		        }
	        }
	        return sp;
        }

        /// <summary>
        /// Entries otherwise last across calls, and a stale entry would override the color picked
        /// for any later gas explosion at the same position.
        /// </summary>
        public void CleartDelayList()
        {
            m_DelayList.Clear();
        }
    }
}
