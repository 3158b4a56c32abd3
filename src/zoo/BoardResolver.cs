/*
 * Resolves player swaps on a match-three board held by the Board singleton, and the cascades that
 * follow them. Exchange classifies a swap of two cells without moving anything and stores the
 * pair. The caller then uses ExchangePosChess to move the tiles, DoJoinSlide to clear the groups
 * formed at both cells, or preProcessSpecialChessExchange to trigger a special-tile combination on
 * that same stored pair. DoChessDrop refills the board by spawning and dropping tiles until
 * nothing moves, and DoDropChessJoin then clears the matches the fall created, turning large
 * groups into special tiles by size rules close to those of the swap join. FindActiveChess
 * searches the board for a single swap that would produce a match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace zoo
{
    /// <summary>
    /// Holds one pending exchange pair between calls. Init must run before DoChessDrop,
    /// DoDropChessJoin, FindActiveChess or Exchange, because those read fields that only Init sets.
    /// </summary>
    public class BoardResolver
    {
        /// <summary>
        /// Supplies the swap checks, group searches and explosion marking that this class calls.
        /// </summary>
        BoardController m_BoardController;

        /// <summary>
        /// Set to ET_NORMAL_ERASE when Exchange accepts an ordinary swap.
        /// </summary>
        EraseType m_EraseType; 
        
        /// <summary>
        /// First cell of the last accepted exchange, as passed to Exchange. ExchangePosChess(),
        /// DoJoinSlide, preProcessSpecialChessExchange and GetExchangePos read it later. Outcomes
        /// ECR_None and ECR_ExchangeFailed leave the previous pair in place.
        /// </summary>
        BoardPos m_ExchangePos; 

        /// <summary>
        /// Second cell of that pair, the one the first tile is swapped with.
        /// </summary>
        BoardPos m_OtherExchangePos; 

        /// <summary>
        /// Source of the new tiles spawned at empty drop points in DoChessDrop.
        /// </summary>
        ChessGenerator m_ChessGenerator;
        
        /// <summary>
        /// Board singleton cached by Init. The drop, drop-join and search methods use this field,
        /// while Exchange, ExchangePosChess, DoJoinSlide and the swap join fetch Board.GetInstance
        /// on each call.
        /// </summary>
        Board m_Board;

        /// <summary>
        /// Leaves every field unset; Init supplies the controller, board and generator.
        /// </summary>
        public BoardResolver()
        {
        }

        public void Init(BoardController boardController, ChessGenerator generator)
        {
            m_BoardController = boardController;
            m_Board = Board.GetInstance;
            m_ChessGenerator = generator;
        }

        /// <summary>
        /// Classifies a requested swap of two cells and returns the outcome without moving any
        /// tile. The checks run in a fixed order and the first match wins: an immovable or empty
        /// cell, a thick cross shock pair, two special tiles, a gas tile without a Collect1
        /// partner, and finally the ordinary CanExchange test. Every outcome except ECR_None and
        /// ECR_ExchangeFailed stores the pair for the follow-up calls. Every outcome past the null
        /// check sets SetNeedAjust on both tiles.
        /// </summary>
        public ExchangeChessResult Exchange(int row, int col, int otherRow, int otherCol)
        {
            // 先判断两块能不能动
            Board board = Board.GetInstance;
            // The moving layer is used only in the ordinary-swap branch, where it updates the
            // passing counts.
            MovingLayer movingLayer = board.GetMovingLayer();
            if (!board.CanMove(row, col) || !board.CanMove(otherRow, otherCol))
            {
                return ExchangeChessResult.ECR_None;
            }

            // A cell that can move may still hold no tile, so both tiles are null-checked before
            // any flag is set.
            MovingChess chess = board.GetMovingChess(row, col);
            MovingChess otherChess = board.GetMovingChess(otherRow, otherCol);
            if (chess == null || otherChess == null)
            {
                return ExchangeChessResult.ECR_None;
            }

            // This test runs before BothSpecialChess, so a pair that passes both takes this branch
            // with SetNeedAjust(false). Other special pairs get true. Both branches return
            // ECR_BothSpecialItemExchange.
            if (m_BoardController.IsThickCrossShock(row, col, otherRow, otherCol))
            {
                m_ExchangePos = new BoardPos(row, col);
                m_OtherExchangePos = new BoardPos(otherRow, otherCol);

                chess.SetNeedAjust(false);
                otherChess.SetNeedAjust(false);

                CreateChessWalker(row, col, otherRow, otherCol, false);
                CreateChessWalker(otherRow, otherCol, row, col, false);

                return ExchangeChessResult.ECR_BothSpecialItemExchange;
            }

            if (m_BoardController.BothSpecialChess(row, col, otherRow, otherCol))
            {
                m_ExchangePos = new BoardPos(row, col);
                m_OtherExchangePos = new BoardPos(otherRow, otherCol);

                chess.SetNeedAjust(true);
                otherChess.SetNeedAjust(true);

                CreateChessWalker(row, col, otherRow, otherCol, false);
                CreateChessWalker(otherRow, otherCol, row, col, false);

                return ExchangeChessResult.ECR_BothSpecialItemExchange;
            }

            // A gas tile swaps with any partner except a Collect1 tile. If either side is
            // Collect1, the gas branch is skipped and the pair falls through to the ordinary
            // CanExchange test.
            if (chess.IsGas() || otherChess.IsGas())
            {
                if (!chess.IsCollect1() && !otherChess.IsCollect1())
                {
                    m_ExchangePos = new BoardPos(row, col);
                    m_OtherExchangePos = new BoardPos(otherRow, otherCol);

                    chess.SetNeedAjust(false);
                    otherChess.SetNeedAjust(false);

                    return ExchangeChessResult.ECR_OneGasExchange;
                }
            }

            // An ordinary swap succeeds only if CanExchange accepts the pair, and m_EraseType is
            // set only on this path.
            if (m_BoardController.CanExchange(row, col, otherRow, otherCol))
            {
                m_EraseType = EraseType.ET_NORMAL_ERASE;

                m_ExchangePos = new BoardPos(row, col);
                m_OtherExchangePos = new BoardPos(otherRow, otherCol);
                // Only a pair of two plain CT_NormalUnit tiles gets SetNeedAjust(true); if either
                // tile carries any other attribute, both get false.
                if (chess.GetAttr() == MovingChessAttr.CT_NormalUnit && otherChess.GetAttr() == MovingChessAttr.CT_NormalUnit)
                {
                    chess.SetNeedAjust(true);
                    otherChess.SetNeedAjust(true);
                }
                else
                {
                    chess.SetNeedAjust(false);
                    otherChess.SetNeedAjust(false);
                }

                // Each cell receives the other cell's passing count plus one, matching the tiles
                // trading places. Both counts are read before either is written, so the second
                // write never sees the first. Example: counts of 2 at (row, col) and 0 at the
                // other cell become 1 at (row, col) and 3 at the other.
                int passingCount = movingLayer.GetPassingCount(row, col);
                int otherPassingCount = movingLayer.GetPassingCount(otherRow, otherCol);
                movingLayer.SetPassingCount(otherRow, otherCol, passingCount + 1);
                movingLayer.SetPassingCount(row, col, otherPassingCount + 1);
                
                return ExchangeChessResult.ECR_NormalExchangeSucc;
            }
            else
            {
                // A refused swap clears the flag on both tiles and leaves the stored pair
                // untouched.
                chess.SetNeedAjust(false);
                otherChess.SetNeedAjust(false);
                return ExchangeChessResult.ECR_ExchangeFailed;
            }
        }

        /// <summary>
        /// Uses the pair stored by the last accepted Exchange, so it must follow one.
        /// </summary>
        public void ExchangePosChess()
        {
            this.ExchangePosChess(m_ExchangePos, m_OtherExchangePos);
        }

        /// <summary>
        /// Swaps the two tiles in the board grid, then sets each tile's current and destination
        /// grid to its new cell. If either cell is empty nothing changes, so a tile is never moved
        /// into a hole by this method.
        /// </summary>
        public void ExchangePosChess(BoardPos pos1, BoardPos pos2)
        {
            Board board = Board.GetInstance;
            MovingChess chess1 = board.GetMovingChess(pos1.m_Row, pos1.m_Col);
            MovingChess chess2 = board.GetMovingChess(pos2.m_Row, pos2.m_Col);
            if (chess1 == null || chess2 == null)
            {
                return;
            }

            // Both tiles were read into locals first, so the two grid writes do not depend on each
            // other's result.
            board.SetMovingChess(pos1.m_Row, pos1.m_Col, chess2, false);
            board.SetMovingChess(pos2.m_Row, pos2.m_Col, chess1, false);

            chess1.SetCurGrid(pos2.m_Row, pos2.m_Col);
            chess1.SetDistGrid(pos2.m_Row, pos2.m_Col, false);

            chess2.SetCurGrid(pos1.m_Row, pos1.m_Col);
            chess2.SetDistGrid(pos1.m_Row, pos1.m_Col, false);
        }

        /// <summary>
        /// Clears the groups formed at both cells of the stored pair after an ordinary swap. Both
        /// joins share one resolver pack id, read once. The join index is read again before the
        /// second cell, so the second group uses whatever index is current after the first join. If
        /// either cell formed no group of three, the resolver pack is reduced once, not once per
        /// failed cell.
        /// </summary>
        public void DoJoinSlide()
        {
            Board board = Board.GetInstance;
            int PackId = board.GetMovingChessResolverPack();
            int JoinPackId = board.GetMovingChessCurJoinIndex();

            bool bReduceResolverPackDatas = false;
            if (!DoExchangeChessJoin(PackId, JoinPackId, m_ExchangePos.m_Row, m_ExchangePos.m_Col))
            {
                bReduceResolverPackDatas = true;
            }

            JoinPackId = board.GetMovingChessCurJoinIndex();
            if (!DoExchangeChessJoin(PackId, JoinPackId, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col))
            {
                bReduceResolverPackDatas = true;
            }

            if (bReduceResolverPackDatas)
            {
                board.ReduceMovingChessResolverPack();
            }
        }

        /// <summary>
        /// Marks the group that includes (row, col) and turns it into at most one special tile.
        /// Returns false when the group has fewer than 3 tiles. Size rules: 4 in a row gives a
        /// vertical shock wave and 4 in a column gives a horizontal one. 5 or 6 in a straight line
        /// gives gas, and a bent 5 or 6 gives a hurricane at the crossing cell. 7 gives gas when
        /// it holds a run of five or more and a hurricane otherwise. 8 or more gives gas on a random
        /// member.
        /// </summary>
        public bool DoExchangeChessJoin(int PackId, int JoinPackId, int row, int col)
        {
            // One list per special kind collects the cell to convert. The switch below adds at
            // most one entry, to at most one of these lists.
            List<BoardPos> ShockWaveVertical = new List<BoardPos>();
            List<BoardPos> ShockWaveHorizontal = new List<BoardPos>();
            List<BoardPos> Hurricane = new List<BoardPos>();
            List<BoardPos> Gas = new List<BoardPos>();
            List<BoardPos> joinItems = new List<BoardPos>();
            
            // MarkBreadthFirst4DropItems fills joinItems with the group reached from (row, col)
            // and returns the count that picks the case below. It also sets bLongthan5, which only
            // case 7 reads.
            bool bLongthan5 = false;
            int joinCount = m_BoardController.MarkBreadthFirst4DropItems(PackId, JoinPackId, row, col, ref joinItems, ref bLongthan5);
            // A count of 3 passes on and makes no special tile. Below 3, the method reports false,
            // which is what makes DoJoinSlide reduce the resolver pack.
            if (joinCount > 3)
            {
            }
            else if (joinCount < 3)
            {
                return false;
            }

            Board board = Board.GetInstance;
            switch (joinCount)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    break;
                // The shock wave goes on the non-special member that TryFindNoSpeicalItem returns
                // when searching from the swapped cell, not necessarily on the swapped cell
                // itself. If none is found, or the four share neither a row nor a column, the
                // group is cleared with no special tile.
                case 4:
                    {
                        MovingChess chess = m_BoardController.TryFindNoSpeicalItem(row, col, joinItems);
                        if (chess == null)
                        {
                            break;
                        }

                        bool bAllInSameRow = BoardUtil.IsAllinSameRow(joinItems);
                        if (bAllInSameRow)
                        {
                            ShockWaveVertical.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                        }
                        else if(BoardUtil.IsAllinSameCol(joinItems))
                        {
                            ShockWaveHorizontal.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                        }
                    }
                    break;
                // A straight five puts gas on the member returned for the swapped cell. A bent
                // five searches instead from the crossing cell given by FindCrossItem. The
                // hurricane is added only if the tile found there sits inside the moving layer;
                // otherwise no special tile is made.
                case 5:
                    {
                        bool bAllinSameLineFlag = BoardUtil.IsAllinSameLine(joinItems);
                        if (bAllinSameLineFlag)
                        {
                            MovingChess chess = m_BoardController.TryFindNoSpeicalItem(row, col, joinItems);
                            if (chess == null)
                            {
                                break;
                            }
                            Gas.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                        }
                        else
                        {
                            BoardPos pos = BoardUtil.FindCrossItem(joinItems);
                            MovingChess chess = m_BoardController.TryFindNoSpeicalItem(pos.m_Row, pos.m_Col, joinItems);
                            if (chess == null)
                            {
                                break;
                            }
                            if (board.GetMovingLayer().InsideLayer(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col))
                            {
                                Hurricane.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                            }
                        }
                    }
                    break;
                // Placed exactly as for a five: gas for a straight line, or a hurricane near the
                // crossing for a bent group.
                case 6:
                    {
                        bool bAllinSameLineFlag = BoardUtil.IsAllinSameLine(joinItems);
                        if (bAllinSameLineFlag)
                        {
                            MovingChess chess = m_BoardController.TryFindNoSpeicalItem(row, col, joinItems);
                            if (chess == null)
                            {
                                break;
                            }
                            Gas.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                        }
                        else
                        {
                            BoardPos pos = BoardUtil.FindCrossItem(joinItems);
                            MovingChess chess = m_BoardController.TryFindNoSpeicalItem(pos.m_Row, pos.m_Col, joinItems);
                            if (chess == null)
                            {
                                break;
                            }
                            if (board.GetMovingLayer().InsideLayer(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col))
                            {
                                Hurricane.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                            }
                        }
                    }
                    break;
                // Seven tiles can hold a long run plus a branch, so this case tests bLongthan5
                // from the group search rather than IsAllinSameLine.
                case 7:
                    if (bLongthan5)
                    {
                        MovingChess chess = m_BoardController.TryFindNoSpeicalItem(row, col, joinItems);
                        if (chess == null)
                        {
                            break;
                        }
                        Gas.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                    }
                    else
                    {
                        BoardPos pos = BoardUtil.FindCrossItem(joinItems);
                        MovingChess chess = m_BoardController.TryFindNoSpeicalItem(pos.m_Row, pos.m_Col, joinItems);
                        if (chess == null)
                        {
                            break;
                        }
                        if (board.GetMovingLayer().InsideLayer(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col))
                        {
                            Hurricane.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                        }
                    }
                    break;
                // The gas goes on a random member, picked as ZooUtils.Random() modulo the group
                // size, without TryFindNoSpeicalItem. Example: a group of 9 and a random value of
                // 20 gives index 20 % 9 = 2.
                default:
                    {
                        int Random = ZooUtils.Random() % joinItems.Count;
                        Gas.Add(joinItems[Random]);
                    }
                    break;
            }
            
            // Each chosen cell is marked with join index 0 and given its new attribute. It is then
            // removed from joinItems, so the explosion pass at the end does not include it. The
            // GenerateSpecialChess event reports the kind made.
            for (int i = 0; i < ShockWaveVertical.Count; i++)
            {
                board.MarkMovingChessJoin(PackId, 0, ShockWaveVertical[i].m_Row, ShockWaveVertical[i].m_Col, false);
                board.SetMovingChessAttr(ShockWaveVertical[i].m_Row, ShockWaveVertical[i].m_Col, MovingChessAttr.CT_SpecialVerticalShockWave);
                BoardUtil.EraseItemFromVector(joinItems, ShockWaveVertical[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialVerticalShockWave);
            }

            // Same steps for a horizontal shock wave.
            for (int i = 0; i < ShockWaveHorizontal.Count; i++)
            {
                board.MarkMovingChessJoin(PackId, 0, ShockWaveHorizontal[i].m_Row, ShockWaveHorizontal[i].m_Col, false);
                board.SetMovingChessAttr(ShockWaveHorizontal[i].m_Row, ShockWaveHorizontal[i].m_Col, MovingChessAttr.CT_SpecialHorizontalShockWave);
                BoardUtil.EraseItemFromVector(joinItems, ShockWaveHorizontal[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialHorizontalShockWave);
            }

            // Same steps for a hurricane.
            for (int i = 0; i < Hurricane.Count; i++)
            {
                board.MarkMovingChessJoin(PackId, 0, Hurricane[i].m_Row, Hurricane[i].m_Col, false);
                board.SetMovingChessAttr(Hurricane[i].m_Row, Hurricane[i].m_Col, MovingChessAttr.CT_SpecialHurricane);
                BoardUtil.EraseItemFromVector(joinItems, Hurricane[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialHurricane);
            }

            // Same steps for gas.
            for (int i = 0; i < Gas.Count; i++)
            {
                board.MarkMovingChessJoin(PackId, 0, Gas[i].m_Row, Gas[i].m_Col, false);
                board.SetMovingChessAttr(Gas[i].m_Row, Gas[i].m_Col, MovingChessAttr.CT_SpecialGas);
                BoardUtil.EraseItemFromVector(joinItems, Gas[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialGas);
            }

            // Each remaining member that is a special tile and already joined (GetJoin() above 0)
            // is set off with MarkSpecialChessExplosion under this pack and join index.
            for (int i = 0; i < joinItems.Count; i++)
            {
                MovingChess pChess = board.GetMovingChess(joinItems[i].m_Row, joinItems[i].m_Col);
                bool bJoined = false;
                if (pChess.GetJoin() > 0)
                {
                    bJoined = true;
                }

                if (pChess.IsSpecialChess() && bJoined)
                {
                    m_BoardController.MarkSpecialChessExplosion(PackId, JoinPackId, joinItems[i].m_Row, joinItems[i].m_Col, 0, MovingChessType.MCT_None);
                }
            }

            return true;
        }

        public bool CreateChessWalker(int row, int col, int otherRow, int otherCol, bool bBack)
        {
            return true;
        }
        
        /// <summary>
        /// Refills the board in repeated passes until a pass moves nothing. Each pass first drops
        /// tiles straight down, spawning new tiles at empty drop points. It then lets at most one
        /// tile slide diagonally, so straight drops always settle before the next diagonal move.
        /// Every moved tile gets path points, the just-dropped flag, the walk state and a
        /// direction, and the cell it leaves is set to null and MCT_EMPTY.
        /// </summary>
        public int  DoChessDrop()
        {
            int ret = 0;
            bool bVerticalDropAct = false;
            bool bObliqueDropAct = false;

            // Records every spawn cell in this call, so repeated spawns at the same drop point get
            // increasing drop indexes.
            List<BoardPos> SourceList = new List<BoardPos>();
            // The straight-drop scan covers rows and columns 0 to 7 as set here, not GetRow and
            // GetCol.
            int row = 8;
            int col = 8;

            do
            {
                bVerticalDropAct = false;
                bObliqueDropAct = false;

                // Rows are scanned from the bottom up, so a lower tile falls before the tiles
                // above it move into its old place.
                for (int i = row - 1; i >= 0; i--)
                {
                    int j = 0;
                    // j advances only when the cell caused no drop-point activity. Otherwise the
                    // same cell is processed again, so a drop point keeps spawning until its cell
                    // stays filled.
                    while(j < col)
                    {
                        bool bHaveDropPoint = false;

                        if (!m_Board.CanMove(i, j))
                        {
                            j++;
                            continue;
                        }

                        MovingChess pChess = m_Board.GetMovingChess(i, j);
                        if (pChess == null)
                        {
                            // An empty cell matters here only if it is a drop point. Other holes
                            // fill when a tile above falls into them.
                            if ( !m_Board.GetStaticLayer().IsChessDropPoint(i, j) )
                            {
                                j++;
                                continue;
                            }

                            // A new tile is spawned only when IsChessPosEmpty confirms the drop
                            // point is empty; otherwise the cell is skipped.
                            if (m_Board.IsChessPosEmpty(i, j))
                            {
                                MovingChess newChess = m_ChessGenerator.GenerateNewItem();
                                // Spawning keeps j on this cell, so it is checked again after the
                                // new tile falls.
                                bHaveDropPoint = true;
                                if (newChess != null)
                                {
                                    // The first path point is one row above the drop point, so the
                                    // new tile's path enters the cell from above.
                                    newChess.AddPathPoint(new BoardPos(i - 1, j));

                                    BoardPos topIndex = new BoardPos(i, j);
                                    // The drop index counts the earlier spawns at this cell in the
                                    // same call, plus one. Example: the third tile spawned at (0,
                                    // 3) finds two earlier entries and gets drop index 3.
                                    int indexOffset = BoardUtil.CountItem(SourceList, topIndex);
                                    newChess.SetDropIndex(indexOffset + 1);
                                    SourceList.Add(topIndex);
                                  
                                    m_Board.SetMovingChess(i, j, newChess, true);
                                    // 将MovingChessType同步到棋盘实时数据
                                    m_Board.SetMovingChessType(i, j, newChess.GetMovingChessType());

                                    newChess.SetJustDrop(true);
                                    newChess.SetState(ChessState.CS_Walk);
                                    newChess.SetDirection(WalkDirection.WD_VERTICAL);

                                    // 重新获取一下棋子
                                    pChess = m_Board.GetMovingChess(i, j);
                                    // The spawn cell itself becomes the second path point.
                                    pChess.AddPathPoint(new BoardPos(i, j));
                                }
                            } 
                            else
                            {
                                j++;
                                continue;
                            }
                        }

                        // sx and sy track the cell the tile occupies while it falls; nx and ny are
                        // the cell it would enter next.
                        int sx = i;
                        int sy = j;

                        // 棋子直落
                        int nx = sx + 1;
                        int ny = sy;
                        // A wormhole entrance sends the next step to the exit cell stored in its
                        // attach data, with val1 as the row and val2 as the column. Without attach
                        // data, the tile falls straight down.
                        if (m_Board.GetStaticLayer().IsChessWormHoleIn(i, j))
                        {
                            StaticChessAttachData data = m_Board.GetStaticLayer().GetChessAttachData(i, j, StaticChessType.SCT_WormHoleIn);
                            if (data != null)
                            {
                                nx = data.val1;
                                ny = data.val2;
                            }
                        }
                        // The tile keeps falling while the next cell is empty. Each step writes
                        // the tile to the new cell and clears the old one.
                        while (m_Board.IsChessPosEmpty(nx, ny))
                        {
                            // If the cell above the target is a drop point, bHaveDropPoint keeps j
                            // unchanged, so the same column cell is scanned again and can spawn
                            // the next tile. Example: a tile at drop point (0, 2) moves to (1, 2);
                            // nx - 1 is 0, which is a drop point, so j stays 2 and (0, 2) spawns
                            // again.
                            if (m_Board.GetStaticLayer().IsChessDropPoint(nx - 1, ny))
                            {
                                bHaveDropPoint = true;
                            }

                            // The tile's start cell is added as a path point only when
                            // GetDropDepth is 0.
                            if (pChess.GetDropDepth() == 0)
                            {
                                pChess.AddPathPoint(pChess.GetCurGrid());
                            }
                            m_Board.SetMovingChess(nx, ny, pChess, false);
                            pChess.AddPathPoint(new BoardPos(nx, ny));

                            m_Board.SetMovingChess(sx, sy, null, true);
                            m_Board.SetMovingChessType(sx, sy, MovingChessType.MCT_EMPTY);

                            pChess.SetJustDrop(true);
                            pChess.SetState(ChessState.CS_Walk);
                            pChess.SetDirection(WalkDirection.WD_VERTICAL);

                            sx = nx;
                            sy = ny;

                            // After each step, the next target is the wormhole exit if the tile
                            // now sits on an entrance, and the cell below otherwise. On an
                            // entrance with no attach data, nx and ny are left pointing at the
                            // tile's own cell.
                            if (m_Board.GetStaticLayer().IsChessWormHoleIn(sx, sy))
                            {
                                StaticChessAttachData data = m_Board.GetStaticLayer().GetChessAttachData(sx, sy, StaticChessType.SCT_WormHoleIn);
                                if (data != null)
                                {
                                    nx = data.val1;
                                    ny = data.val2;
                                }
                            }
                            else
                            {
                                nx++;
                                ny = sy;
                            }

                            // Any straight step asks the outer loop for another pass.
                            bVerticalDropAct = true;
                        }

                        // A Collect1 tile that stops on a bottom grid slides one step diagonally:
                        // down-right first, and down-left only if down-right is not empty. This
                        // slide does not set bVerticalDropAct, so on its own it does not cause
                        // another pass.
                        if (pChess.IsCollect1() && m_Board.IsbottomGrid(sx, sy) && m_Board.IsChessPosEmpty(sx + 1, sy + 1))
                        {
                            nx = sx + 1;
                            ny = sy + 1;
                            m_Board.SetMovingChess(nx, ny, pChess, false);
                            if(pChess.GetDropDepth() == 0)
                            {
                                pChess.AddPathPoint(new BoardPos(sx, sy));
                            }
                            pChess.AddPathPoint(new BoardPos(nx, ny));

                            m_Board.SetMovingChess(sx, sy, null, true);
                            m_Board.SetMovingChessType(sx, sy, MovingChessType.MCT_EMPTY);

                            pChess.SetJustDrop(true);
                            pChess.SetState(ChessState.CS_Walk);
                            pChess.SetDirection(WalkDirection.WD_VERTICAL);
                        }
                        else if (pChess.IsCollect1() && m_Board.IsbottomGrid(sx, sy) && m_Board.IsChessPosEmpty(sx + 1, sy - 1))
                        {
                            nx = sx + 1;
                            ny = sy - 1;
                            m_Board.SetMovingChess(nx, ny, pChess, false);
                            if (pChess.GetDropDepth() == 0)
                            {
                                pChess.AddPathPoint(new BoardPos(sx, sy));
                            }
                            pChess.AddPathPoint(new BoardPos(nx, ny));

                            m_Board.SetMovingChess(sx, sy, null, true);
                            m_Board.SetMovingChessType(sx, sy, MovingChessType.MCT_EMPTY);

                            pChess.SetJustDrop(true);
                            pChess.SetState(ChessState.CS_Walk);
                            pChess.SetDirection(WalkDirection.WD_VERTICAL);
                        }

                        // With no spawn and no drop-point flag, move on to the next column.
                        if (!bHaveDropPoint)
                        {
                            j++;
                        }
                    }
                }
                
                // Which diagonal scan runs is chosen at random each pass, by an even or odd
                // ZooUtils.Random(), so neither side is always scanned first.
                if (ZooUtils.Random() % 2 == 0)
                {
                    RightFirstFall(ref bObliqueDropAct);
                }
                else
                {
                    LeftFirstFall(ref bObliqueDropAct);
                }

            }while(bVerticalDropAct || bObliqueDropAct);

            return ret;
        }
        
        /// <summary>
        /// Scans rows from top to bottom, leaving out the last row because nothing lies below it,
        /// and columns from left to right. The first movable tile that slides diagonally ends the
        /// scan, so at most one tile moves per call. DoChessDrop passes the flag in as false and
        /// reads it back through the ref.
        /// </summary>
        bool LeftFirstFall(ref bool bObliqueDropAct)
        {
            int row = m_Board.GetRow();
            int col = m_Board.GetCol();

            for (int i = 0; i < row -1; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    if (!m_Board.CanMove(i, j))
                    {
                        continue;
                    }

                    // An empty cell has nothing to slide.
                    MovingChess pChess = m_Board.GetMovingChess(i, j);
                    if (pChess == null)
                    {
                        continue;
                    }

                    bObliqueDropAct = this.DoSideFall(i, j, ref bObliqueDropAct);

                    if (bObliqueDropAct)
                    {
                        break;
                    }
                }

                if (bObliqueDropAct)
                {
                    break;
                }
            }

            return bObliqueDropAct;
        }

        //先右后左
        bool RightFirstFall(ref bool bObliqueDropAct)
        {
            int row = m_Board.GetRow();
            int col = m_Board.GetCol();

            for (int i = 0; i < row -1; i++)
            {
                for (int j = col - 1; j >= 0; j--)
                {
                    if (!m_Board.CanMove(i, j))
                    {
                        continue;
                    }

                    MovingChess pChess = m_Board.GetMovingChess(i, j);
                    if (pChess == null)
                    {
                        continue;
                    }

                    bObliqueDropAct = this.DoSideFall(i, j, ref bObliqueDropAct);
                    if (bObliqueDropAct)
                    {
                        break;
                    }
                }

                if (bObliqueDropAct)
                {
                    break;
                }
            }

            return bObliqueDropAct;
        }

        /// <summary>
        /// Moves the tile at (row, col) one row down and one column sideways if that cell is empty.
        /// Down-left is always tried before down-right; the caller's scan order only decides which
        /// tile is tried first. Returns the ref flag, set to true on a move and left as passed
        /// otherwise. The caller has already checked that the tile exists and can move.
        /// </summary>
        bool DoSideFall(int row, int col, ref bool bObliqueDropAct)
        {
            MovingChess pChess = m_Board.GetMovingChess(row, col);
            int sx = row;
            int sy = col;

            int nx = sx + 1;
            // ny stays -1 unless a diagonal cell is free.
            int ny = -1;

            // 棋子斜落
            if (m_Board.IsChessPosEmpty(nx, sy - 1))
            {
                // As in the straight drop, the start cell is recorded first only when GetDropDepth
                // is 0.
                if (pChess.GetDropDepth() == 0)
                {
                    pChess.AddPathPoint(pChess.GetCurGrid());
                }
                ny = sy - 1;
                m_Board.SetMovingChess(nx, ny, pChess, false);
                pChess.AddPathPoint(new BoardPos(nx, ny));

                m_Board.SetMovingChess(sx, sy, null, true);
                m_Board.SetMovingChessType(sx, sy, MovingChessType.MCT_EMPTY);

                pChess.SetJustDrop(true);
                pChess.SetState(ChessState.CS_Walk);
                // Diagonal moves are tagged WD_OBLIQUE.
                pChess.SetDirection(WalkDirection.WD_OBLIQUE);

                bObliqueDropAct = true;
            }
            else if (m_Board.IsChessPosEmpty(nx, col + 1))
            {
                if (pChess.GetDropDepth() == 0)
                {
                    pChess.AddPathPoint(pChess.GetCurGrid());
                }
                ny = sy + 1;
                m_Board.SetMovingChess(nx, ny, pChess, false);
                pChess.AddPathPoint(new BoardPos(nx, ny));

                m_Board.SetMovingChess(sx, sy, null, true);
                m_Board.SetMovingChessType(sx, sy, MovingChessType.MCT_EMPTY);

                pChess.SetJustDrop(true);
                pChess.SetState(ChessState.CS_Walk);
                pChess.SetDirection(WalkDirection.WD_OBLIQUE);

                bObliqueDropAct = true;
            }

            return bObliqueDropAct;
        }


        /// <summary>
        /// Finds and clears every match left after a drop, turning large groups into special tiles.
        /// The board is scanned bottom-up and left to right. A tile is skipped if it is already
        /// joined or already belongs to a group found earlier in this call. Special tiles are
        /// placed after the scan, and then the special tiles left in the gathered groups are set
        /// off. DropTimes is passed only to AdditionAttachScore.
        /// </summary>
        public void DoDropChessJoin(int DropTimes)
        {
            List<BoardPos> ShockWaveVertical = new List<BoardPos>();
            List<BoardPos> ShockWaveHorizontal = new List<BoardPos>();
            List<BoardPos> Hurricane = new List<BoardPos>();
            List<BoardPos> Gas = new List<BoardPos>();
            List<BoardPos> joinItems = new List<BoardPos>();

            // PackId starts as the current resolver pack, but it can change to 0 during the scan.
            int PackId = -1;
            PackId = m_Board.GetMovingChessResolverPack();

            int JoinPackId = -1;
            JoinPackId = m_Board.GetMovingChessCurJoinIndex();
            int row = m_Board.GetRow();
            int col = m_Board.GetCol();

            bool bAttachScore = false;
            for (int i = row - 1; i >= 0; i--)
            {
                for (int j = 0; j < col; j++)
                {
                    MovingChess pChess = m_Board.GetMovingChess(i, j);
                    if (pChess == null)
                    {
                        continue;
                    }

                    if (pChess.GetJoin() > 0)
                    {
                        continue;
                    }

                    // Checking joinItems stops a group from being searched again from each of its
                    // members.
                    if (BoardUtil.IsItemIn(new BoardPos(i, j), joinItems))
                    {
                        continue;
                    }

                    List<BoardPos> curJoin = new List<BoardPos>();
                    bool bLongthan5 = false;

                    int joinCount = m_BoardController.MarkBreadthFirst4DropItems(PackId, JoinPackId, i, j, ref curJoin, ref bLongthan5);
                    // Each tile whose group is under 3 reduces the resolver pack and sets PackId
                    // to 0. Every later search, mark, score and explosion call in this call then
                    // uses 0. Only a group of exactly 3 sets bAttachScore; four or more neither
                    // set it nor reduce the pack.
                    if (joinCount > 3)
                    {
                    }
                    else if (joinCount < 3)
                    {
                        m_Board.ReduceMovingChessResolverPack();
                        PackId = 0;
                    }
                    else
                    {
                        bAttachScore = true;
                    }

                    switch (joinCount)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                            break;
                        // There is no swapped cell to start from here, so the search for a
                        // non-special member starts at a random member of the group. Example: a
                        // group of 4 and a random value of 7 starts from curJoin[3].
                        case 4:
                            {
                                int Random = ZooUtils.Random() % curJoin.Count;
                                MovingChess chess = m_BoardController.TryFindNoSpeicalItem(curJoin[Random].m_Row, curJoin[Random].m_Col, curJoin);
                                if ( chess == null)
                                {
                                    break;
                                }

                                bool bAllInSameRow = BoardUtil.IsAllinSameRow(curJoin);
                                if (bAllInSameRow)
                                {
                                    ShockWaveVertical.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                                }
                                else if (BoardUtil.IsAllinSameCol(curJoin))
                                {
                                    ShockWaveHorizontal.Add(new BoardPos(chess.GetCurGrid().m_Row, chess.GetCurGrid().m_Col));
                                }
                            }
                            break;
                        // A straight five puts gas directly on a random member. A bent five takes
                        // the crossing cell from FindCrossItem. If that cell holds a special tile,
                        // the position moves to a non-special member found from a random start.
                        // The hurricane is added only if the final cell is inside the moving
                        // layer.
                        case 5:
                            {
                                bool allinSameLineFlag = BoardUtil.IsAllinSameLine(curJoin);
                                if (allinSameLineFlag)
                                {
                                    int Random = ZooUtils.Random() % curJoin.Count;
                                    Gas.Add(curJoin[Random]);
                                }
                                else
                                {
                                    BoardPos pos = BoardUtil.FindCrossItem(curJoin);
                                    MovingChess posChess = m_Board.GetMovingChess(pos.m_Row, pos.m_Col);
                                    if (posChess != null && posChess.IsSpecialChess())
                                    {
                                        int Random = ZooUtils.Random() % curJoin.Count;
                                        MovingChess chess = m_BoardController.TryFindNoSpeicalItem(curJoin[Random].m_Row, curJoin[Random].m_Col, curJoin);
                                        if (chess == null)
                                        {
                                            break;
                                        }
                                        pos = chess.GetCurGrid();
                                    }

                                    if (m_Board.GetMovingLayer().InsideLayer(pos.m_Row, pos.m_Col))
                                    {
                                        Hurricane.Add(pos);
                                    }
                                }
                            }
                            break;
                        // Handled exactly like a five.
                        case 6:
                            {
                                bool allinSameLineFlag = BoardUtil.IsAllinSameLine(curJoin);
                                if (allinSameLineFlag)
                                {
                                    int Random = ZooUtils.Random() % curJoin.Count;
                                    Gas.Add(curJoin[Random]);
                                }
                                else
                                {
                                    BoardPos pos = BoardUtil.FindCrossItem(curJoin);
                                    MovingChess posChess = m_Board.GetMovingChess(pos.m_Row, pos.m_Col);
                                    if (posChess != null && posChess.IsSpecialChess())
                                    {
                                        int Random = ZooUtils.Random() % curJoin.Count;
                                        MovingChess chess = m_BoardController.TryFindNoSpeicalItem(curJoin[Random].m_Row, curJoin[Random].m_Col, curJoin);
                                        if (chess == null)
                                        {
                                            break;
                                        }
                                        pos = chess.GetCurGrid();
                                    }

                                    if (m_Board.GetMovingLayer().InsideLayer(pos.m_Row, pos.m_Col))
                                    {
                                        Hurricane.Add(pos);
                                    }
                                }
                            }
                            break;
                        // bLongthan5 replaces the straight-line test here; otherwise the placement
                        // matches five and six.
                        case 7:
                            {
                                if (bLongthan5)
                                {
                                    int Random = ZooUtils.Random() % curJoin.Count;
                                    Gas.Add(curJoin[Random]);
                                }
                                else
                                {
                                    BoardPos pos = BoardUtil.FindCrossItem(curJoin);
                                    MovingChess posChess = m_Board.GetMovingChess(pos.m_Row, pos.m_Col);
                                    if (posChess != null && posChess.IsSpecialChess())
                                    {
                                        int Random = ZooUtils.Random() % curJoin.Count;
                                        MovingChess chess = m_BoardController.TryFindNoSpeicalItem(curJoin[Random].m_Row, curJoin[Random].m_Col, curJoin);
                                        if (chess == null)
                                        {
                                            break;
                                        }
                                        pos = chess.GetCurGrid();
                                    }

                                    if (m_Board.GetMovingLayer().InsideLayer(pos.m_Row, pos.m_Col))
                                    {
                                        Hurricane.Add(pos);
                                    }
                                }
                            }
                            break;
                        // Eight or more tiles put gas on a random member.
                        default:
                            {
                                int Random = ZooUtils.Random() % curJoin.Count;
                                Gas.Add(curJoin[Random]);
                            }
                            break;
                    }
                    
                    // Every member of the found group is appended to joinItems whatever the
                    // group's size, so its cells are skipped for the rest of the scan.
                    for (int k = 0; k < curJoin.Count; k++)
                    {
                        joinItems.Add(curJoin[k]);
                    }
                }
            }
            
            // Score is added once per call, using whatever PackId holds after the scan.
            if (bAttachScore)
            {
                m_Board.GetMovingLayer().AdditionAttachScore(PackId, DropTimes);
            }

            // Placement works as in DoExchangeChessJoin: mark join 0, set the attribute, drop the
            // cell from joinItems, and fire GenerateSpecialChess. Several groups can add to each
            // list in one call.
            int count = ShockWaveVertical.Count;
            for (int i = 0; i < count; i++)
            {
                m_Board.MarkMovingChessJoin(PackId, 0, ShockWaveVertical[i].m_Row, ShockWaveVertical[i].m_Col, false);
                m_Board.SetMovingChessAttr(ShockWaveVertical[i].m_Row, ShockWaveVertical[i].m_Col, MovingChessAttr.CT_SpecialVerticalShockWave);
                BoardUtil.EraseItemFromVector(joinItems, ShockWaveVertical[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialVerticalShockWave);
            }

            count = ShockWaveHorizontal.Count;
            for (int i = 0; i < count; i++)
            {
                m_Board.MarkMovingChessJoin(PackId, 0, ShockWaveHorizontal[i].m_Row, ShockWaveHorizontal[i].m_Col, false);
                m_Board.SetMovingChessAttr(ShockWaveHorizontal[i].m_Row, ShockWaveHorizontal[i].m_Col, MovingChessAttr.CT_SpecialHorizontalShockWave);
                BoardUtil.EraseItemFromVector(joinItems, ShockWaveHorizontal[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialHorizontalShockWave);
            }

            for (int i = 0; i < Hurricane.Count; i++)
            {
                m_Board.MarkMovingChessJoin(PackId, 0, Hurricane[i].m_Row, Hurricane[i].m_Col, false);
                m_Board.SetMovingChessAttr(Hurricane[i].m_Row, Hurricane[i].m_Col, MovingChessAttr.CT_SpecialHurricane);
                BoardUtil.EraseItemFromVector(joinItems, Hurricane[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialHurricane);
            }

            for (int i = 0; i < Gas.Count; i++)
            {
                m_Board.MarkMovingChessJoin(PackId, 0, Gas[i].m_Row, Gas[i].m_Col, false);
                m_Board.SetMovingChessAttr(Gas[i].m_Row, Gas[i].m_Col, MovingChessAttr.CT_SpecialGas);
                BoardUtil.EraseItemFromVector(joinItems, Gas[i]);
                EventExtensions.Fire(zooGame.Instance.EventManager.GenerateSpecialChess, MovingChessAttr.CT_SpecialGas);
            }

            // Every special tile still in joinItems is set off. Unlike the swap join, GetJoin is
            // not checked first.
            count = joinItems.Count;
            for (int i = 0; i < count; i++)
            {
                MovingChess pChess = m_Board.GetMovingChess(joinItems[i].m_Row, joinItems[i].m_Col);
                if (pChess.IsSpecialChess())
                {
                    m_BoardController.MarkSpecialChessExplosion(PackId, JoinPackId, joinItems[i].m_Row, joinItems[i].m_Col, 0, MovingChessType.MCT_None);

                }
            }
        }

        /// <summary>
        /// Decides whether the stored pair forms a special-tile combination and, if so, marks its
        /// joins and explosions. Returns SER_None when no combination applies, SER_TwoStageEx for
        /// gas with a shock wave or hurricane, and SER_SingleStageEx for the other handled cases.
        /// The ref arguments are written only on the two-stage paths. The method relies on the pair
        /// stored by Exchange.
        /// </summary>
        public SpecialExchangeResult preProcessSpecialChessExchange(ref MovingChessType TwoStageType, ref MovingChessAttr AttrType, ref MovingChessAttr OtherAttrType)
        {
            SpecialExchangeResult res = SpecialExchangeResult.SER_None;

            Board board = Board.GetInstance;
            MovingLayer movingLayer = board.GetMovingLayer();

            MovingChess chess = board.GetMovingChess(m_ExchangePos.m_Row, m_ExchangePos.m_Col);
            MovingChess otherChess = board.GetMovingChess(m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col);

            // bBoth comes from the controller, not from the tiles' own IsSpecialChess checks.
            bool bBoth = m_BoardController.BothSpecialChess(m_ExchangePos.m_Row, m_ExchangePos.m_Col, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col);

            int passPackIndex = -1;
            int passJoinIndex = -1;

            // With at most one special tile, only gas acts. A Collect1 tile on either side blocks
            // it, and a lone shock wave or hurricane returns SER_None.
            if (!bBoth)
            {
                if (chess.IsCollect1() || otherChess.IsCollect1())
                {
                    return SpecialExchangeResult.SER_None;
                }
                else if (chess.IsGas())
                {
                    // The gas cell is marked joined first, then its explosion is marked with the
                    // partner's tile type, then the partner is marked, all under the current pack
                    // and join index.
                    passPackIndex = board.GetMovingChessResolverPack();
                    passJoinIndex = board.GetMovingChessCurJoinIndex();
                    chess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Normal);
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col, true);
                    m_BoardController.MarkGasExplosion(m_ExchangePos.m_Row, m_ExchangePos.m_Col, passPackIndex, passJoinIndex, otherChess.GetMovingChessType());
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, true);
                    return SpecialExchangeResult.SER_SingleStageEx;
                }
                else if (otherChess.IsGas())
                {
                    // Mirror of the previous branch with the gas tile at the second cell.
                    passPackIndex = board.GetMovingChessResolverPack();
                    passJoinIndex = board.GetMovingChessCurJoinIndex();
                    otherChess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Normal);
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, true);
                    m_BoardController.MarkGasExplosion(m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, passPackIndex, passJoinIndex, chess.GetMovingChessType());
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col, true);
                    return SpecialExchangeResult.SER_SingleStageEx;
                }
                else
                {
                    return SpecialExchangeResult.SER_None;
                }
            }
            else
            {
                // For two specials, both cells are marked joined and their resolve data reduced
                // before a combination is chosen. These steps therefore happen even when nothing
                // below matches and SER_None is returned.
                passPackIndex = board.GetMovingChessResolverPack();
                passJoinIndex = board.GetMovingChessCurJoinIndex();
                board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col, true);
                board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, true);

                board.GetMovingLayer().ReduceResolveDatas(passPackIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col);
                board.GetMovingLayer().ReduceResolveDatas(passPackIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col);

                // Two shock waves make a cross centred on the second cell. Only the second tile is
                // reset to CT_NormalUnit, and the first shows the cross.
                if (chess.IsShockWave() && otherChess.IsShockWave())
                {
                    m_BoardController.MarkCrossShockWaveJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col);
                    chess.SetShowAttr(MovingChessShowAttr.MCShow_CrossShockWave);

                    otherChess.SetAttr(MovingChessAttr.CT_NormalUnit);
                    res = SpecialExchangeResult.SER_SingleStageEx;
                }
                else if (chess.IsHurricane() && otherChess.IsHurricane())
                {
                    //判断爆炸范围，周围9宫格的内容
                    //将所有的数据执行消除逻辑
                    m_BoardController.MarkBigHurricaneJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col);
                    res = SpecialExchangeResult.SER_SingleStageEx;
                }
                else if (chess.IsGas() && otherChess.IsGas())
                {
                    // Both tiles show Gas2Gas. MarkGas2GasJoin receives the second cell before the
                    // first.
                    chess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Gas);
                    otherChess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Gas);
                    m_BoardController.MarkGas2GasJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, m_ExchangePos.m_Row, m_ExchangePos.m_Col);
                    res = SpecialExchangeResult.SER_SingleStageEx;
                }
                else if (chess.IsShockWave() && otherChess.IsHurricane())//十字 + 飓风
                {
                    // A shock wave with a hurricane, in either order, marks a thick cross at the
                    // second cell. The first tile shows it and the second becomes a normal unit.
                    m_BoardController.MarkThickCrossShockWaveJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col);
                    
                    if(chess != null)
                    {
                        chess.SetShowAttr(MovingChessShowAttr.MCShow_ThickCrossShockWave);
                    }

                    if(otherChess != null)
                    {
                        otherChess.SetAttr(MovingChessAttr.CT_NormalUnit);
                    }
                    res = SpecialExchangeResult.SER_SingleStageEx;
                }
                else if (chess.IsHurricane() && otherChess.IsShockWave())//飓风 + 十字
                {
                   // Same effect as the branch above, with the tiles' roles reversed.
                   m_BoardController.MarkThickCrossShockWaveJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col);

                    if(chess != null)
                    {
                        chess.SetShowAttr(MovingChessShowAttr.MCShow_ThickCrossShockWave);
                    }

                    if(otherChess != null)
                    {
                        otherChess.SetAttr(MovingChessAttr.CT_NormalUnit);
                    }
                    res = SpecialExchangeResult.SER_SingleStageEx;
                }
                //action 需要特殊处理
                //1.选出一种嗑药上的棋子类型,替换老的棋子，（棋子类型更换，拿当前棋子的宝箱类型替掉，结果替换）
                //2.使用老的棋子类型，爆炸（参照三个宝箱连线爆炸） 提供type给消除逻辑
                //3.在做新棋子的 普通棋子爆炸（参照 一个拆炸弹）
                else if (chess.IsGas() && otherChess.IsShockWave())
                {
                    // Both cells are marked joined again, the gas tile gets the Gas2Special look,
                    // and MarkChess2AllShockWave acts from the gas cell using the shock wave's
                    // tile type. The outputs are read before the shock-wave cell is reset to
                    // CT_NormalUnit, so OtherAttrType still holds the shock-wave attribute. The
                    // resolver pack is reduced last.
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, true);
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col, true);
                    chess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Special);
                    m_BoardController.MarkChess2AllShockWave(m_ExchangePos.m_Row, m_ExchangePos.m_Col, otherChess.GetMovingChessType());

                    TwoStageType = otherChess.GetMovingChessType();
                    AttrType = chess.GetAttr();
                    OtherAttrType = otherChess.GetAttr();
                    board.SetMovingChessAttr(m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, MovingChessAttr.CT_NormalUnit);
                    board.ReduceMovingChessResolverPack();
                    res = SpecialExchangeResult.SER_TwoStageEx;
                }
                else if (chess.IsShockWave() && otherChess.IsGas())
                {
                    // Mirror case with the shock wave at the first cell: TwoStageType comes from
                    // the first tile and the first cell is reset. AttrType still takes the first
                    // tile and OtherAttrType the second.
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col, true);
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, true);
                    otherChess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Special);
                    m_BoardController.MarkChess2AllShockWave(m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, chess.GetMovingChessType());

                    TwoStageType = chess.GetMovingChessType();
                    AttrType = chess.GetAttr();
                    OtherAttrType = otherChess.GetAttr();
                    board.SetMovingChessAttr(m_ExchangePos.m_Row, m_ExchangePos.m_Col, MovingChessAttr.CT_NormalUnit);
                    board.ReduceMovingChessResolverPack();
                    res = SpecialExchangeResult.SER_TwoStageEx;
                }
                else if (chess.IsGas() && otherChess.IsHurricane())
                {
                    // Gas with a hurricane follows the same steps through MarkChess2AllHurricane.
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, true);
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col, true);
                    chess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Special);
                    m_BoardController.MarkChess2AllHurricane(m_ExchangePos.m_Row, m_ExchangePos.m_Col, otherChess.GetMovingChessType());

                    TwoStageType = otherChess.GetMovingChessType();
                    AttrType = chess.GetAttr();
                    OtherAttrType = otherChess.GetAttr();
                    board.SetMovingChessAttr(m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, MovingChessAttr.CT_NormalUnit);
                    board.ReduceMovingChessResolverPack();
                    res = SpecialExchangeResult.SER_TwoStageEx;
                }
                else if (chess.IsHurricane() && otherChess.IsGas())
                {
                    // Mirror case with the hurricane at the first cell, which is the one reset.
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_ExchangePos.m_Row, m_ExchangePos.m_Col, true);
                    board.MarkMovingChessJoin(passPackIndex, passJoinIndex, m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, true);
                    otherChess.SetShowAttr(MovingChessShowAttr.MCShow_Gas2Special);
                    m_BoardController.MarkChess2AllHurricane(m_OtherExchangePos.m_Row, m_OtherExchangePos.m_Col, chess.GetMovingChessType());

                    TwoStageType = chess.GetMovingChessType();
                    AttrType = chess.GetAttr();
                    OtherAttrType = otherChess.GetAttr();
                    board.SetMovingChessAttr(m_ExchangePos.m_Row, m_ExchangePos.m_Col, MovingChessAttr.CT_NormalUnit);
                    board.ReduceMovingChessResolverPack();
                    res = SpecialExchangeResult.SER_TwoStageEx;
                }

                return res;
            }
        }

        /// <summary>
        /// Looks for one swap that would produce a match. It scans cells row by row and, for each
        /// cell, tries the cell below and then the cell to the right with CheckItemExchange, then
        /// the same two with CheckSpecialItemExchange. The first hit adds its two cells to
        /// activeItems and returns true. For an ordinary match, TargetList is replaced by the
        /// matching run. A null TargetList returns false at once.
        /// </summary>
        public bool FindActiveChess(ref List<BoardPos> activeItems, ref List<BoardPos> TargetList)
        {
            if (TargetList == null)
            {
                return false;
            }

            int row = m_Board.GetRow();
            int col = m_Board.GetCol();

            // Row-major order means the first hit found, nearest the top-left, is the one
            // returned.
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    // pos2 is rebuilt from pos1 before each try, because the checks can swap the
                    // two positions through ref.
                    BoardPos pos1 = new BoardPos(i, j);
                    BoardPos pos2 = new BoardPos(pos1.m_Row, pos1.m_Col);
                    pos2.m_Row++;
                    bool bCanExchange = CheckItemExchange(ref  pos1, ref  pos2, ref TargetList);
                    if (bCanExchange)
                    {
                        activeItems.Add(pos1);
                        activeItems.Add(pos2);
                        return true;
                    }

                    pos2.m_Col = pos1.m_Col;
                    pos2.m_Row = pos1.m_Row;
                    pos2.m_Col++;
                    bool bCanExchange1 = CheckItemExchange(ref pos1, ref pos2, ref TargetList);
                    if (bCanExchange1)
                    {
                        activeItems.Add(pos1);
                        activeItems.Add(pos2);
                        return true;
                    }

                    pos2.m_Col = pos1.m_Col;
                    pos2.m_Row = pos1.m_Row;
                    pos2.m_Row++;
                    // Special swaps are tried only after both ordinary directions have failed for
                    // this cell.
                    bool bCanExchange2 = CheckSpecialItemExchange(ref pos1, ref pos2);
                    if (bCanExchange2)
                    {
                        activeItems.Add(pos1);
                        activeItems.Add(pos2);
                        return true;
                    }


                    pos2.m_Col = pos1.m_Col;
                    pos2.m_Row = pos1.m_Row;
                    pos2.m_Col++;
                    bCanExchange2 = CheckSpecialItemExchange(ref pos1, ref pos2);
                    if (bCanExchange2)
                    {
                        activeItems.Add(pos1);
                        activeItems.Add(pos2);
                        return true;
                    }
                }
            }

            return false;
        }
        
        /// <summary>
        /// True when both tiles are special, or when one tile is gas, the other is not Collect1,
        /// and the other tile's cell can move. When the gas tile is at pos2, the positions are
        /// swapped so that pos1 names the gas cell.
        /// </summary>
        bool CheckSpecialItemExchange(ref BoardPos pos1, ref BoardPos pos2)
        {
            MovingChess chess1 = m_Board.GetMovingChess(pos1.m_Row, pos1.m_Col);
            MovingChess chess2 = m_Board.GetMovingChess(pos2.m_Row, pos2.m_Col);
            if (chess1 == null || chess2 == null)
            {
                return false;
            }

            if (chess1.IsSpecialChess() && chess2.IsSpecialChess())
            {
                return true;
            }

            // If chess1 is gas but its partner cannot move, the check on chess2 still runs.
            if (chess1.IsGas())
            {
                if (chess2.IsCollect1())
                {
                    return false;
                }
                if (m_Board.CanMove(chess2.GetCurGrid().m_Row, chess2.GetCurGrid().m_Col))
                {
                    return true;
                }
            }
            if (chess2.IsGas())
            {
                if (chess1.IsCollect1())
                {
                    return false;
                }
                if (m_Board.CanMove(chess1.GetCurGrid().m_Row, chess1.GetCurGrid().m_Col))
                {
                    // Swaps pos1 and pos2 using sums and differences. Example: pos1 (2, 3) and
                    // pos2 (3, 3) give a row sum of 5, then pos2.m_Row = 5 - 3 = 2, then
                    // pos1.m_Row = 5 - 2 = 3. The result is pos1 (3, 3) and pos2 (2, 3).
                    pos1.m_Row = pos1.m_Row + pos2.m_Row;
                    pos1.m_Col = pos1.m_Col + pos2.m_Col;
                    pos2.m_Row = pos1.m_Row - pos2.m_Row;
                    pos2.m_Col = pos1.m_Col - pos2.m_Col;
                    pos1.m_Row = pos1.m_Row - pos2.m_Row;
                    pos1.m_Col = pos1.m_Col - pos2.m_Col;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tests whether swapping two unjoined, movable tiles makes a line of three. Runs are
        /// counted at pos1 with chess2's type and at pos2 with chess1's type, that is, where each
        /// tile would land. On success, TargetList takes the matching run. The positions are
        /// ordered so pos1 is the cell of the tile that moves into the match and pos2 is the cell
        /// where the match forms.
        /// </summary>
        bool CheckItemExchange(ref BoardPos pos1, ref BoardPos pos2, ref List<BoardPos> TargetList)
        {
            MovingChess chess1 = m_Board.GetMovingChess(pos1.m_Row, pos1.m_Col);
            MovingChess chess2 = m_Board.GetMovingChess(pos2.m_Row, pos2.m_Col);

            // An empty cell on either side means no swap.
            if (chess1 == null || chess2 == null)
            {
                return false;
            }
            if(chess1.GetJoin() == 0 && chess2.GetJoin() == 0 && m_Board.CanMove(pos1.m_Row, pos1.m_Col) && m_Board.CanMove(pos2.m_Row, pos2.m_Col))
            {
                // The run counts are taken between the two TestExchangeChess calls on the same
                // pair, which bracket the trial swap.
                m_Board.TestExchangeChess(pos1, pos2);
                List<BoardPos> joinList1 = new List<BoardPos>();
                List<BoardPos> joinList2 = new List<BoardPos>();
                int con1 = m_BoardController.CheckRowJoin(pos1.m_Row, pos1.m_Col, chess2.GetMovingChessType(), ref joinList1);
                int con2 = m_BoardController.CheckColJoin(pos1.m_Row, pos1.m_Col, chess2.GetMovingChessType(), ref joinList2);

                List<BoardPos> joinList3 = new List<BoardPos>();
                List<BoardPos> joinList4 = new List<BoardPos>();
                int con3 = m_BoardController.CheckRowJoin(pos2.m_Row, pos2.m_Col, chess1.GetMovingChessType(), ref joinList3);
                int con4 = m_BoardController.CheckColJoin(pos2.m_Row, pos2.m_Col, chess1.GetMovingChessType(), ref joinList4);

                m_Board.TestExchangeChess(pos1, pos2);
                // Runs at pos1 are checked first, row before column. When several qualify, the
                // first in that order decides the list and the order of the positions.
                if (con1 >= 3)
                {
                    pos1.m_Row = pos1.m_Row + pos2.m_Row;
                    pos1.m_Col = pos1.m_Col + pos2.m_Col;
                    pos2.m_Row = pos1.m_Row - pos2.m_Row;
                    pos2.m_Col = pos1.m_Col - pos2.m_Col;
                    pos1.m_Row = pos1.m_Row - pos2.m_Row;
                    pos1.m_Col = pos1.m_Col - pos2.m_Col;

                    if (TargetList != null)
                    {
                        // Util.Swap hands the found list to the caller through the ref parameter.
                        Util.Swap(ref TargetList, ref joinList1);
                    }
                    return true;
                }
                else if (con2 >= 3)
                {
                    pos1.m_Row = pos1.m_Row + pos2.m_Row;
                    pos1.m_Col = pos1.m_Col + pos2.m_Col;
                    pos2.m_Row = pos1.m_Row - pos2.m_Row;
                    pos2.m_Col = pos1.m_Col - pos2.m_Col;
                    pos1.m_Row = pos1.m_Row - pos2.m_Row;
                    pos1.m_Col = pos1.m_Col - pos2.m_Col;
                    if (TargetList != null)
                    {
                        Util.Swap(ref TargetList, ref joinList2);
                    }
                    return true;
                }
                else if (con3 >= 3)
                {
                    if (TargetList != null)
                    {
                        Util.Swap(ref TargetList, ref joinList3);
                    }
                    return true;
                }
                else if (con4 >= 3)
                {
                    if (TargetList != null)
                    {
                        Util.Swap(ref TargetList, ref joinList4);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first cell stored by the last accepted Exchange.
        /// </summary>
        public BoardPos GetExchangePos()
        {
            return m_ExchangePos;
        }

        /// <summary>
        /// Returns the second cell of that pair.
        /// </summary>
        public BoardPos GetOtherExchangePos()
        {
            return m_OtherExchangePos;
        }
    }
}
