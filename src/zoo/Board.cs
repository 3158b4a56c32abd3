/*
 * Keeps one match-three board for a stage: a background layer, a static layer of obstacles (ice,
 * deep ice, boxes, second-blood boxes, cages, collect points) and a moving layer of pieces, all
 * sized from the loaded stage data. Init loads the stage file first and then builds the three
 * layers from it, so the layers always see the loaded row and column counts. Join marking on the
 * moving layer also clears obstacles on the static layer and fires condition-changed events with a
 * count of 1. Reshuffling snapshots the moving layer, rebuilds it with random pieces, and then
 * puts the saved special pieces back at random eligible cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace zoo
{
    public class Board
    {
        /// <summary>
        /// Shared board, created lazily by GetInstance; Init overwrites it with whichever board was
        /// initialised last.
        /// </summary>
        static Board s_Instance;
        readonly BoardData m_BoardData;             //棋盘数据
        readonly BackGroundLayer m_BackGroundLayer; //背景层
        readonly StaticLayer m_StaticLayer;         //静态层
        readonly MovingLayer m_MovingLayer;         //动态可移动层
        
        SpecialChessInfo m_PassConditionOp;
        /// <summary>
        /// Special pieces (shock waves, hurricane, gas) gathered during a reshuffle and waiting to
        /// be placed again; cleared at the start of each Init and each reshuffle.
        /// </summary>
        readonly List<SpecialChessInfo> m_SpecialChessList;

        bool m_bBack;           //进入非战斗状态 如战前界面
        bool m_bTest;

        public Board()
        {
            m_BoardData = new BoardData();
            m_BackGroundLayer = new BackGroundLayer();
            m_StaticLayer = new StaticLayer();
            m_MovingLayer = new MovingLayer();
            m_SpecialChessList = new List<SpecialChessInfo>();
        }

        /// <summary>
        /// Builds a Board on first access only if Init has not already stored one, so callers get
        /// the initialised instance after Init runs.
        /// </summary>
        public static Board GetInstance { get { return s_Instance ?? (s_Instance = new Board()); }}

        /// <summary>
        /// Order matters: LoadFile must run before the layer inits, because each layer takes its
        /// size from m_BoardData.m_Row and m_Col. The result is always true.
        /// </summary>
        public bool Init(int StageIdx)
        {
            s_Instance = this;
            m_bBack = false;
            m_SpecialChessList.Clear();
            
            m_BoardData.LoadFile(StageIdx);
            InitBackGroudLayer();
            InitStaticLayer();
            InitMovingLayer();
            return true;
        }

        public StageConditionData GetStageConditionData()
        {
            return m_BoardData.ToStageConditionData();
        }

        public int GetRow()
        {
            return m_MovingLayer.GetRow();
        }

        public int GetCol()
        {
            return m_MovingLayer.GetCol();
        }

        public MovingLayer GetMovingLayer()
        {
            return m_MovingLayer;
        }

        public StaticLayer GetStaticLayer()
        {
            return m_StaticLayer;
        }

        public BoardData GetBoardData()
        {
            return m_BoardData;
        }

        public int GetMovingChessResolverPack()
        {
            return m_MovingLayer.GetResolvePackIndex();
        }

        public int GetMovingChessCurJoinIndex()
        {
            return m_MovingLayer.GetCurJoinIndex();
        }

        public bool ReduceMovingChessResolverPack()
        {
            return m_MovingLayer.ReduceResolvePackIndex();
        }

        /// <summary>
        /// Marks the cell as joined in pack JoinPackId. If the mark succeeds and bCrush is set, a
        /// cage takes priority: it is cleared, the four neighbouring boxes are hit, and the result
        /// is false. Without a cage, the neighbouring boxes are hit and then deep ice is cleared,
        /// or plain ice only if there was no deep ice. If the mark fails but bCrush is set, the box
        /// on the cell itself is hit. With bCrush false, only the mark is made.
        /// </summary>
        public bool MarkMovingChessJoin(int PackId, int JoinPackId, int row, int col, bool bCrush = true)
        {
            var bRet = m_MovingLayer.MarkGridChessJoin(PackId, JoinPackId, row, col, bCrush);
            if (bRet && bCrush)
            {
                bool isClearCage = ClearCage(PackId, JoinPackId, row, col);
                // Neighbouring boxes are hit whether or not a cage was cleared, so this runs
                // before the cage result is used to return.
                ClearBoxAround(JoinPackId, row, col);

                if(!isClearCage)
                {
                    bool isClearDeepIce=ClearDeepIce(JoinPackId, row, col);
                    if(!isClearDeepIce)
                    {
                        ClearIce(JoinPackId, row, col);
                    }                  
                }
                else
                {
                    return false;
                }                               
            }
            else if (bCrush && !ClearSecondBloodBox(JoinPackId, row, col))
            {
                ClearBox(JoinPackId, row, col);
            }
            return bRet;
        }

        /// <summary>
        /// A piece can move only if the cell has data, its type is not MCT_None, and no box, cage
        /// or second-blood box sits on it in the static layer.
        /// </summary>
        public bool CanMove(int row, int col)
        {
            var chessData = m_MovingLayer.GetChessData(row, col);
            if (chessData == null)
            {
                return false;
            }

            if (chessData.type == MovingChessType.MCT_None)
            {
                return false;
            }

            if (m_StaticLayer.IsChessBoxOrCage(row, col))
            {
                return false;
            }

            if (m_StaticLayer.IsSecondBloodChessBox(row, col))
            {
                return false;
            }
            return true;
        }

        public MovingChess GetMovingChess(int row, int col)
        {
            return m_MovingLayer.GetChess(row, col);
        }

        /// <summary>
        /// After a piece is placed, a collect-type piece that lands on a collect point is marked as
        /// joined. If the cell still holds a collect piece after that mark, a collect condition
        /// event fires and the piece is queued for resolution under the current resolve pack index.
        /// </summary>
        public void SetMovingChess(int row, int col, MovingChess movingchess, bool bChangeDist=true)
        {
            m_MovingLayer.SetChess(row, col, movingchess, bChangeDist);
            if (movingchess != null)
            {
                if (movingchess.IsCollect1())
                {
                    if (m_StaticLayer.IsChessCollectPoint(row, col))
                    {
                        m_MovingLayer.MarkCollectJoin(row, col);
                        // The cell is read again here, not the movingchess argument, because
                        // MarkCollectJoin may have changed what the cell holds.
                        if (m_MovingLayer.GetChess(row, col).IsCollect1())
                        {
                            zooGame.Instance.EventManager.ConditionChanged.Fire(1, MovingChessType.MCT_COLLECT1, 1);
                            // 被消除的棋子加入爆炸队列
                            var packId = m_MovingLayer.GetResolvePackIndex();
                            m_MovingLayer.AdditionResolveDatas(
                                packId, row, col, MovingChessType.MCT_COLLECT1, MovingChessAttr.CT_COLLECT1);
                        } // end if
                    } // end if
                } // end if
            } // end if
        }

        public MovingChessType GetMovingChessType(int row, int col)
        {
            var chessData = m_MovingLayer.GetChessData(row, col);
            if (chessData == null)
            {
                return MovingChessType.MCT_None;
            }
            return chessData.type;
        }

        /// <summary>
        /// Only the type changes; the cell's current attribute is read first and passed through, or
        /// CT_None if the cell has no data.
        /// </summary>
        public void SetMovingChessType(int row, int col , MovingChessType type)
        {
            var attr = GetMovingChessAttr(row, col);
            m_MovingLayer.SetChessType(row, col, type, attr);
        }

        public MovingChessAttr GetMovingChessAttr(int row, int col)
        {
            var chessData = m_MovingLayer.GetChessData(row, col);
            if (chessData == null)
            {
                return MovingChessAttr.CT_None;
            }
            return chessData.attr;
        }

        public void SetMovingChessAttr(int row, int col, MovingChessAttr attr)
        {
            m_MovingLayer.SetChessAttr(row, col, attr);
        }

        public void BringUpStaticChessUpChessMask(int row, int col)
        {
        }

        public void ResetStaticChessDepthNormal(int row, int col)
        {
        }

        // 该棋子是否已经重排过
        public bool GetMovingChessArrangeFlag(int row, int col)
        {
            return m_MovingLayer.GetChessArrangeFlag(row, col);
        }

        public bool IsChessPosEmpty(int row, int col)
        {
            return MovingChessType.MCT_EMPTY == GetMovingChessType(row, col);
        }

        /// <summary>
        /// Fills allChess through the moving layer and returns that layer's count.
        /// </summary>
        public int GetAllNonJoinMovingChess(ref List<BoardPos> allChess)
        {
            return m_MovingLayer.GetAllNonJoinMovingLayerItems(ref allChess);
        }

        public void ApplyAddGasProp()
        {
        }

        public void ApplyAddWaveProp()
        {
        }
        
        /// <summary>
        /// The layer is sized with the column and row counts before its Init runs.
        /// </summary>
        public void InitBackGroudLayer()
        {
            m_BackGroundLayer.SetCol(m_BoardData.m_Col);
            m_BackGroundLayer.SetRow(m_BoardData.m_Row);
            m_BackGroundLayer.Init(m_BoardData);
        }

        public void InitStaticLayer()
        {
            m_StaticLayer.SetCol(m_BoardData.m_Col);
            m_StaticLayer.SetRow(m_BoardData.m_Row);
            m_StaticLayer.Init(m_BoardData);
        }

        public void ResetStaticLayer()
        {
        }

        public void InitMovingLayer()
        {
            m_MovingLayer.SetCol(m_BoardData.m_Col);
            m_MovingLayer.SetRow(m_BoardData.m_Row);
            m_MovingLayer.Init(m_BoardData);
        }

        /// <summary>
        /// Reshuffles the board. Occupied cells become MCT_RANDOM with the normal attribute.
        /// Collect pieces and caged pieces keep their type and attribute and get an arrange flag of
        /// false. Empty and none cells keep their kind. Special attributes are collected and then
        /// placed again by SetSpecialChess.
        /// </summary>
        public void ReArrangeMovingLayer()
        {
            m_SpecialChessList.Clear();        
            
            var destDataItems = new List<MovingChessData>();
            // The snapshot must be taken before Release and Construct, because it is the only
            // record of the old pieces. It is indexed in row-major order, i * colCount + j.
            m_MovingLayer.GetMovingChessDataVec(ref destDataItems);
            m_MovingLayer.Release();
            m_MovingLayer.Construct();
            
            int rowCount = m_BoardData.m_Row;
            int colCount = m_BoardData.m_Col;
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    bool bSpecial = false;
                    bool bIsCage = false;
                    var destChess = destDataItems[i * colCount + j];

                    // Null snapshot entries are skipped, so those cells stay as Construct left
                    // them.
                    if (destChess != null)
                    {
                        MovingChessType destType = destChess.type;
                        MovingChessAttr destAttr = destChess.attr;
                        if (destAttr == MovingChessAttr.CT_SpecialVerticalShockWave ||
                            destAttr == MovingChessAttr.CT_SpecialHorizontalShockWave ||
                            destAttr == MovingChessAttr.CT_SpecialHurricane ||
                            destAttr == MovingChessAttr.CT_SpecialGas)
                        {
                            var specialChessInfo = new SpecialChessInfo();
                            specialChessInfo.attr = destAttr;
                            specialChessInfo.type = destChess.type;
                            m_SpecialChessList.Add(specialChessInfo);
                            bSpecial = true;
                        }    // end if

                        if (destType != MovingChessType.MCT_None &&
                            destType != MovingChessType.MCT_EMPTY)
                        {
                            bool bRandom = true;
                            if (destType == MovingChessType.MCT_COLLECT1 || destType == MovingChessType.MCT_COLLECT2)
                            {
                                m_MovingLayer.SetChessArrangeFlag(i, j, false);
                                bRandom = false;
                            }    // end if

                            if (m_StaticLayer.IsChessCage(i, j))
                            {
                                m_MovingLayer.SetChessArrangeFlag(i, j, false);
                                bRandom = false;
                                bIsCage = true;
                            }   // end if
                            if (bRandom == true)
                            {
                                m_MovingLayer.SetChessType(i, j, MovingChessType.MCT_RANDOM, MovingChessAttr.CT_NormalUnit);
                            }
                            else
                            {
                                m_MovingLayer.SetChessType(i, j, destType, destAttr);
                                // A caged special stays in place, so the entry added for it in
                                // this same iteration, which is the last one in the list, is
                                // removed to keep it from being placed twice.
                                if (bIsCage && bSpecial && m_SpecialChessList.Count > 0)
                                {
                                    m_SpecialChessList.RemoveAt(m_SpecialChessList.Count - 1);
                                }
                            } // end if
                        }
                        else if (destType == MovingChessType.MCT_EMPTY)
                        {
                            m_MovingLayer.SetChessType(i, j, MovingChessType.MCT_EMPTY, MovingChessAttr.CT_NormalUnit);
                        }
                        else
                        {
                            m_MovingLayer.SetChessType(i, j, MovingChessType.MCT_None, MovingChessAttr.CT_NormalUnit);
                        }   // end if
                    }   // end if
                }   // end for
            }   // end for
            // Specials are placed only after every cell has its new type, so the random fill does
            // not overwrite them.
            SetSpecialChess(ref destDataItems);
        }

        /// <summary>
        /// For each pending special, tries up to 1000 random cells. Eligibility is judged on the
        /// pre-shuffle snapshot: the old type is not none, empty or collect; the old attribute is
        /// not special; and the static layer has no cage, box or second-blood box there. For
        /// example, on a 9x9 board, random values 13 and 22 pick row 4 and column 4, which is
        /// snapshot index 40. If all 1000 tries fail, that special is dropped.
        /// </summary>
        public void SetSpecialChess(ref List<MovingChessData> data)
        {
            int size = m_SpecialChessList.Count;
            for (int i = 0; i < size; i++)
            {
                for (int k = 0; k < 1000; k++)
                {
                    int row = ZooUtils.Random() % m_BoardData.m_Row;
                    int col = ZooUtils.Random() % m_BoardData.m_Col;
                    var info = data[row * m_BoardData.m_Col + col];
                    if (info != null)
                    {
                        MovingChessType type = info.type;
                        MovingChessAttr attr = info.attr;
                        if (type != MovingChessType.MCT_None &&
                            type != MovingChessType.MCT_EMPTY &&
                            type != MovingChessType.MCT_COLLECT1 &&
                            type != MovingChessType.MCT_COLLECT2 &&
                            attr != MovingChessAttr.CT_SpecialVerticalShockWave &&
                            attr != MovingChessAttr.CT_SpecialHorizontalShockWave &&
                            attr != MovingChessAttr.CT_SpecialHurricane &&
                            attr != MovingChessAttr.CT_SpecialGas &&
                            !m_StaticLayer.IsChessCage(row, col) &&
                            !m_StaticLayer.IsChessBox(row, col) &&
                            !m_StaticLayer.IsSecondBloodChessBox(row, col))
                        {
                            var prop = m_SpecialChessList[i];
                            m_MovingLayer.SetChessType(row, col, prop.type, prop.attr);
                            // The snapshot entry is updated too, so a later special in the list
                            // treats this cell as already special and does not pick it.
                            info.attr = prop.attr;
                            info.type = prop.type;
                            break;
                        }   // end if
                    }   // end if
                }   // end for
            }   // end for
        }

        public void ApplyAddSpecialItemProp(MovingChessAttr specialAttr)
        {
        }

        /// <summary>
        /// Checks the background cell directly below (iRow + 1) for BGIT_BLANK.
        /// </summary>
        public bool IsbottomGrid(int iRow, int iCol)
        {
            return m_BackGroundLayer.GetChessType(iRow + 1, iCol) == BackGroundItemType.BGIT_BLANK;
        }

        public void SetMovingChessDepth(int row, int col)
        {
        }

        public void ReSetMovingChessDepth(int row, int col)
        {
        }

        /// <summary>
        /// Swaps the two piece objects without changing distance, because false is passed as the
        /// last argument. It does not check CanMove, and calling it again with the same positions
        /// swaps them back. It returns false and changes nothing if either cell has no piece.
        /// </summary>
        public bool TestExchangeChess(BoardPos pos1, BoardPos pos2)
        {
            var chess1 = GetMovingChess(pos1.m_Row, pos1.m_Col);
            var chess2 = GetMovingChess(pos2.m_Row, pos2.m_Col);
            if (chess1 == null || chess2 == null)
            {
                return false;
            }
            m_MovingLayer.SetChess(pos1.m_Row, pos1.m_Col, chess2, false);
            m_MovingLayer.SetChess(pos2.m_Row, pos2.m_Col, chess1, false);
            return true;
        }

        public void ReleaseDeadStaticChess()
        {
        }

        /// <summary>
        /// Unlike ClearDeepIce, clearing plain ice also clears the toy on that cell.
        /// </summary>
        public bool ClearIce(int joinPackId, int row, int col)
        {
            if (m_StaticLayer.IsChessIce(row, col))
            {
                m_StaticLayer.ClearChessType(joinPackId, row, col, StaticChessType.SCT_ICE);
                zooGame.Instance.EventManager.ConditionChanged.Fire(0, StaticChessType.SCT_ICE, 1);
                m_StaticLayer.ClearToy(row, col);
                return true;
            }   // end if
            return false;
        }

        public bool ClearDeepIce(int JoinPackId, int row, int col)
        {
            if (m_StaticLayer.IsChessDeepIce(row, col))
            {
                m_StaticLayer.ClearChessType(JoinPackId, row, col, StaticChessType.SCT_DEEPICE);
                zooGame.Instance.EventManager.ConditionChanged.Fire(0, StaticChessType.SCT_DEEPICE, 1);
                return true;
            }   // end if
            return false;
        }

        public int ClearBoxAround(int JoinPackId, int row, int col)
        {
            int result = 0;
            if (!ClearSecondBloodBox(JoinPackId, row - 1, col) && ClearBox(JoinPackId, row - 1, col))
            {
                ++result;
            }

            if (!ClearSecondBloodBox(JoinPackId, row + 1, col) && ClearBox(JoinPackId, row + 1, col))
            {
                ++result;
            }

            if (!ClearSecondBloodBox(JoinPackId, row, col - 1) && ClearBox(JoinPackId, row, col - 1))
            {
                ++result;
            }

            if (!ClearSecondBloodBox(JoinPackId, row, col + 1) && ClearBox(JoinPackId, row, col + 1))
            {
                ++result;
            }
            return result;
        }

        /// <summary>
        /// Turns a second-blood box into a plain box by adding SCT_BOX before removing the
        /// second-blood type, so it takes one more hit to remove completely.
        /// </summary>
        public bool ClearSecondBloodBox(int JoinPackId, int row, int col)
        {
            if (m_StaticLayer.IsSecondBloodChessBox(row, col))
            {
                m_StaticLayer.AddChessType(row, col, StaticChessType.SCT_BOX);
                m_StaticLayer.ClearChessType(JoinPackId, row, col, StaticChessType.SCT_SECOND_BLOOD_BOX);
                zooGame.Instance.EventManager.ConditionChanged.Fire(0, StaticChessType.SCT_SECOND_BLOOD_BOX, 1);
                return true;
            }   // end if
            return false;
        }

        /// <summary>
        /// Removing a box also leaves an empty cell in the moving layer, with the attribute
        /// CT_None.
        /// </summary>
        public bool ClearBox(int JoinPackId, int row, int col)
        {
            if (m_StaticLayer.IsChessBox(row, col))
            {
                m_StaticLayer.ClearChessType(JoinPackId, row, col, StaticChessType.SCT_BOX);
                m_MovingLayer.SetChessType(row, col, MovingChessType.MCT_EMPTY, MovingChessAttr.CT_None);
                zooGame.Instance.EventManager.ConditionChanged.Fire(0, StaticChessType.SCT_BOX, 1);
                return true;
            }   // end if
            return false;
        }

        /// <summary>
        /// Clears the cage and marks the freed piece as joined with crush off, calling the moving
        /// layer directly so that MarkMovingChessJoin's obstacle clearing does not run again.
        /// </summary>
        public bool ClearCage(int PackId, int JoinPackId, int row, int col)
        {
            if (m_StaticLayer.IsChessCage(row, col))
            {
                m_StaticLayer.ClearChessType(JoinPackId, row, col, StaticChessType.SCT_CAGE);
                m_MovingLayer.MarkGridChessJoin(PackId, JoinPackId, row, col, false);
                zooGame.Instance.EventManager.ConditionChanged.Fire(0, StaticChessType.SCT_CAGE, 1);
                return true;
            }   // end if
            return false;
        }

        public string GetGuideScript()
        {
            return m_BoardData.m_GuideScript;
        }
    }

    /// <summary>
    /// Plain holder for a row, a column and a piece type.
    /// </summary>
    public class GasDelayData
    {
        public int m_Row;
        public int m_Col;
        public MovingChessType m_Type;
    }
}
