/*
 * Builds and answers queries about a board's static layer: the fixed piece types in each cell
 * (ice, deep ice, cages, boxes, drop points, collect points, wormhole ends) and the toy blocks
 * that span several cells. Cells are kept in one flat list indexed row * m_Col + col, using the
 * inherited m_Row and m_Col. Init turns each cell's stage attributes into types through
 * AddChessType, then caches which columns and rows hold a drop point, then loads the toys, so it
 * has to run before any query. ClearChessType marks matching pieces as crushed, and
 * GetStaticChessList later gathers them. ClearToy removes covered cells from toys and sends a toy
 * away once all its cells are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace zoo
{
    public class StaticLayer : BaseLayer
    {
        /// <summary>
        /// Holds one StaticChessData per cell in row-major order, with its capacity preset to
        /// ChessTypeDef.MaxChessCount.
        /// </summary>
        private readonly List<StaticChessData> m_StaticDataList = new List<StaticChessData>( ChessTypeDef.MaxChessCount );
        /// <summary>
        /// Init sizes and fills one entry per column, and HasColDropPoint reads them.
        /// </summary>
        private bool[] mIsColHasDropPoint = new bool[8];
        /// <summary>
        /// Init sizes and fills one entry per row.
        /// </summary>
        private bool[] mIsRowHasDropPoint = new bool[8];

        /// <summary>
        /// Each entry pairs a toy's GameObject with the list of cells it still covers.
        /// </summary>
        public List<ToyBlockInfo> m_ToyBlockInfoList = new List<ToyBlockInfo>();

        /// <summary>
        /// Gets a position for every ice or deep ice added, repeats included; ClearChessType does
        /// not take entries out.
        /// </summary>
        public List<BoardPos> m_IceBlockList = new List<BoardPos>();

        public GameObject m_bigbeartest;

        /// <summary>
        /// Set to true when a wormhole entrance attribute is read in Init; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool HasWormHole
        {
            get;
            private set;
        }

        public bool Init(BoardData boardData )
        {
            // Every cell entry has to exist before the attribute pass, because AddChessType
            // indexes into this list.
            for (int row = 0; row < m_Row; row++) {
                for (int col = 0; col < m_Col; col++) {
                    StaticChessData staticChessData = new StaticChessData();
                    m_StaticDataList.Add( staticChessData );
                }    
            }

            for ( int row = 0; row < m_Row; ++row ) 
            {
                for ( int col = 0; col < m_Col; ++col ) 
                {
                    // Board data is read at the same row-major index, so m_ChessDataList needs at
                    // least m_Row * m_Col entries.
                    List<StageChessAttr> attrList = boardData.m_ChessDataList[row * m_Col + col].ChessAttrAry;
                    for ( int iAttr = 0; iAttr < attrList.Count; iAttr ++ ) 
                    {
                        StageChessAttr attr = attrList[iAttr];
                        if ( attr.chesstype == StageChessType.Chess_Ice ) 
                        {
                            // val1 chooses the ice kind: 1 is ice and 2 is deep ice; any other
                            // value adds nothing.
                            if ( attr.val1 == 1 ) 
                            {
                                AddChessType( row, col, StaticChessType.SCT_ICE);

                            }
                            else if(attr.val1 == 2)
                            {
                                // Deep Ice
                                AddChessType( row, col, StaticChessType.SCT_DEEPICE);
                            }
                        }

                        else if ( attr.chesstype == StageChessType.Chess_Cage ) 
                        {
                            AddChessType( row, col, StaticChessType.SCT_CAGE );
                        }
				        else if( attr.chesstype == StageChessType.Chess_Box)
				        {
                            // val1 0 adds a plain box and 1 adds a second-blood box; any other
                            // value adds nothing.
                            if(attr.val1 == 0)
					        {
						        AddChessType(row , col , StaticChessType.SCT_BOX );
					        }
                            else if (attr.val1 == 1)
					        {
						        AddChessType( row , col , StaticChessType.SCT_SECOND_BLOOD_BOX );
					        };
				        }
                        else if ( attr.chesstype == StageChessType.Chess_DropPoint ) 
                        {
                            AddChessType( row, col, StaticChessType.SCT_DROP_POINT );
                        }
				        else if( attr.chesstype == StageChessType.Chess_WormHole)
				        {
					        // val1 1 marks an entrance and val1 2 an exit; each stores one less
					        // than val2 and val3 as attach data, and only the first attribute of
					        // that kind in a cell is kept.
					        if(attr.val1 == 1)
					        {
						        HasWormHole = true;
						        AddChessType( row , col , StaticChessType.SCT_WormHoleIn );
						        if(!m_StaticDataList[row*m_Col+col].attachmap.ContainsKey(StaticChessType.SCT_WormHoleIn))
						        {
							        StaticChessAttachData attachdata = new StaticChessAttachData();
							        attachdata.val1 = attr.val2 - 1;
							        attachdata.val2 = attr.val3 - 1;
							        m_StaticDataList[row*m_Col+col].attachmap[StaticChessType.SCT_WormHoleIn] = attachdata;
						        }
					        }
					        else if(attr.val1 == 2)
					        {
						        AddChessType( row , col , StaticChessType.SCT_WormHoleOut );
						        if(!m_StaticDataList[row*m_Col+col].attachmap.ContainsKey(StaticChessType.SCT_WormHoleOut))
						        {
							        StaticChessAttachData attachdata = new StaticChessAttachData();
							        attachdata.val1 = attr.val2 - 1;
							        attachdata.val2 = attr.val3 - 1;
							        m_StaticDataList[row*m_Col+col].attachmap[StaticChessType.SCT_WormHoleOut] = attachdata;
						        }
					        }
					
				        }
                        else if ( attr.chesstype == StageChessType.Chess_CollectPoint ) 
                        {
                            AddChessType( row, col, StaticChessType.SCT_COLLECT_POINT );
                        }
                        else if ( attr.chesstype == StageChessType.Chess_Conveyer)
                        {
                        }
                    }
                }
            }

            // These caches are sized to the real board, replacing the default eight-entry arrays,
            // and must be built after the attribute pass because they read the finished type
            // lists.
            mIsColHasDropPoint = new bool[m_Col];
            for (int col = 0; col < m_Col; col++)
            {
                mIsColHasDropPoint[col] = IsColHasDropPoint(col);
            }

            mIsRowHasDropPoint = new bool[m_Row];
            for (int row = 0; row < m_Row; row++)
            {
                mIsRowHasDropPoint[row] = IsRowHasDropPoint(row);
            }

            AddToy(boardData);

            return true;
        }

        public void AddToy(BoardData boarddata)
        {
            // The parent is looked up by name and is used only at the end of each toy's setup.
            GameObject staticParentGo = GameObject.Find(zooConst.StaticChessRoot);
            foreach (var toynodeinfo in boarddata.m_ToyInfoList)
            {
                ToyBlockInfo toyInfo = new ToyBlockInfo();
                // The prefab path gets the slice id appended when it is nonzero, so SliceId 3
                // loads "Game/toy3" and 0 loads "Game/toy"; a toy whose prefab is missing is
                // skipped.
                string path="Game/toy";
                if(toynodeinfo.SliceId != 0)
                {
                    path = path + toynodeinfo.SliceId.ToString();
                }
                GameObject prefabGo = Resources.Load<GameObject>(path);
                if( prefabGo == null)
                {
                    continue;
                }
                toyInfo.m_Toy = GameObject.Instantiate(prefabGo);
                Animator toyAnim = toyInfo.m_Toy.GetComponentInChildren<Animator>();
                if(toyAnim != null)
                {
                    // The animator stays off until ClearToy turns it back on when the toy is
                    // collected.
                    toyAnim.enabled = false;
                }
                // Records every cell under the toy's Width × Height footprint; for example,
                // InitRow 2, InitCol 1, Width 2, Height 1 covers (2,1) and (2,2). With -1 for the
                // start position no cells are recorded, so ClearToy can never complete that toy.
                if (toynodeinfo.InitCol != -1 && toynodeinfo.InitRow != -1)
                {
                    for (int colOffset = 0; colOffset < toynodeinfo.Width; colOffset++)
                    {
                        for (int rowOffset = 0; rowOffset < toynodeinfo.Height; rowOffset++)
                        {
                            ToyInfo tInfo = new ToyInfo();
                            tInfo.m_Col = toynodeinfo.InitCol + colOffset;
                            tInfo.m_Row = toynodeinfo.InitRow + rowOffset;
                            toyInfo.m_ToyInfoList.Add(tInfo);
                        }
                    }
                }

                Vector3 pos = BoardUtil.GetChessPos(toynodeinfo.InitRow, toynodeinfo.InitCol);
                pos.z = 0.2f;
                toyInfo.m_Toy.transform.localPosition = pos;
                // Only the slice-0 prefab is turned 90 degrees, and only when the toy is wider
                // than it is tall.
                if(toynodeinfo.SliceId==0 && toynodeinfo.Width>toynodeinfo.Height)
                {
                    toyInfo.m_Toy.transform.localRotation = Quaternion.Euler(0,0,90);
                }
                toyInfo.m_Toy.transform.parent = staticParentGo.transform;
                m_ToyBlockInfoList.Add(toyInfo);
            }
        }
        /// <summary>
        /// Positions outside the board are ignored without any error.
        /// </summary>
        public void AddChessType( int row, int col, StaticChessType type ) 
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return;

            int index = row * m_Col + col;
            m_StaticDataList[index].typelist.Add( type );

            // This relies on the enum order: only types from SCT_ICE to SCT_COLLECT_POINT get a
            // StaticChess object, which ClearChessType and GetStaticChessList later work with.
            if (type >= StaticChessType.SCT_ICE && type <= StaticChessType.SCT_COLLECT_POINT)
            {
                StaticChess chess = new StaticChess();
                chess.Init( row, col, type );
                m_StaticDataList[index].staticChessList.Add( chess );
            }

            if( StaticChessType.SCT_ICE == type ||  StaticChessType.SCT_DEEPICE == type ) 
            {
                BoardPos ice = new BoardPos(row, col);
                m_IceBlockList.Add(ice);
            }
        }

        /// <summary>
        /// For a valid cell this returns the stored list itself, so changes made by callers change
        /// the layer; out of range, or before Init has filled the list, it returns a new empty
        /// list.
        /// </summary>
        public List<StaticChessType> GetChessType( int row, int col ) 
        {
            if ( m_StaticDataList.Count > 0 && row < m_Row && col < m_Col && row >= 0 && col >= 0) 
            {
                return m_StaticDataList[row * m_Col + col].typelist;
            }
            else
            {
                return new List<StaticChessType>();
            }
        }

        public bool IsChessDropPoint(int row, int col)
        {
            return GetChessType(row, col).Contains(StaticChessType.SCT_DROP_POINT);
        }

        //是否有投放点
        public bool HasColDropPoint( int col ) 
        {
            return mIsColHasDropPoint[col];
        }

        /// <summary>
        /// Scans the column from row 0 down and returns 0 when no drop point is found, which looks
        /// the same as a drop point in row 0.
        /// </summary>
        public int GetFirstRowHasDropPoint( int col ) 
        {
            for ( int row = 0; row < m_Row; row ++ ) 
            {
                if (IsChessDropPoint( row, col))
                {
                    return row;
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses the row cache and, like the per-column version, returns 0 when no row has a drop
        /// point.
        /// </summary>
        public int GetFirstRowHasDropPoint()
        {
            for ( int row = 0; row < m_Row; ++ row ) 
            {
                if (mIsRowHasDropPoint[row])
                {
                    return row;
                }
            }
            return 0;
        }

        /// <summary>
        /// Scans from the bottom row upward, with the same 0 result when no row has a drop point.
        /// </summary>
        public int GetLastRowHasDropPoint()
        {
            for (int row = m_Row - 1; row >= 0; row--)
            {
                if (mIsRowHasDropPoint[row])
                {
                    return row;
                }
            }
            return 0;
        }

        /// <summary>
        /// Searches rightward from startCol, including it, and then leftward. With drop points only
        /// in columns 1 and 5, a startCol of 3 gives 5, and a startCol of 6 gives 5 from the
        /// leftward pass. If neither pass finds a column, startCol comes back unchanged; a startCol
        /// of m_Col or more throws in the leftward pass.
        /// </summary>
        public int GetClosedColHasDropPoint( int startCol )
        {
            for ( int col = startCol; col < m_Col; ++ col ) 
            {
                if( HasColDropPoint(col) )
                {
                    return col;
                }
            }

            for(int col = startCol; col >= 0; --col)
            {
                if (HasColDropPoint(col))
                {
                    return col;
                }

            }
            return startCol;
        }

        /// <summary>
        /// Used only by Init to fill the column cache.
        /// </summary>
        private bool IsColHasDropPoint(int col)
        {
            for (int row = 0; row < m_Row; row++)
            {
                if (IsChessDropPoint(row, col))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Used only by Init to fill the row cache.
        /// </summary>
        private bool IsRowHasDropPoint(int row)
        {
            for (int col = 0; col < m_Col; col++)
            {
                if (IsChessDropPoint(row, col))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like the other cell tests below, this returns false for a position outside the board
        /// instead of throwing.
        /// </summary>
        public bool IsChessCollectPoint(int row , int col)
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;

            return GetChessType(row,col).Contains(StaticChessType.SCT_COLLECT_POINT);
        }

        public bool IsChessWormHoleIn(int row , int col)
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;

            return GetChessType(row,col).Contains(StaticChessType.SCT_WormHoleIn);
        }

        public bool IsChessWormHoleOut(int row , int col)
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;

            return GetChessType(row,col).Contains(StaticChessType.SCT_WormHoleOut);
        }

        public bool IsChessCage( int row, int col ) 
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;

            return GetChessType(row,col).Contains(StaticChessType.SCT_CAGE);
        }
        public bool IsChessBox( int row, int col ) 
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;

            return GetChessType(row,col).Contains(StaticChessType.SCT_BOX);
        }
		
        public bool IsSecondBloodChessBox( int row, int col ) 
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;
            return GetChessType(row,col).Contains(StaticChessType.SCT_SECOND_BLOOD_BOX);
        }

        /// <summary>
        /// Counts plain boxes and cages only; a second-blood box does not count.
        /// </summary>
        public bool IsChessBoxOrCage( int row, int col ) 
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;
            bool isBox = IsChessBox( row, col );
            bool isCage = IsChessCage( row, col );

            return isBox || isCage;
        }

        public bool IsChessIce( int row, int col ) 
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return false;
            return GetChessType(row,col).Contains(StaticChessType.SCT_ICE);
        }

        public bool IsChessDeepIce(int row, int col)
        {
            if (row >= m_Row || row < 0 || col >= m_Col || col < 0)
                return false;
            return GetChessType(row, col).Contains(StaticChessType.SCT_DEEPICE);
        }

        /// <summary>
        /// Returns null outside the board or when the cell has no attach data for the type; in this
        /// class only wormhole ends store attach data.
        /// </summary>
        public StaticChessAttachData GetChessAttachData( int row, int col, StaticChessType type )
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return null;

            int index = row * m_Col + col;

            if ( m_StaticDataList[ index ].attachmap.ContainsKey( type ) ) 
            {
                return m_StaticDataList[ index ].attachmap[ type ];
            }
            return null;
        }

        /// <summary>
        /// If the cell holds the type, every StaticChess of that type in the cell is tagged with
        /// JoinPackId and set to crushed, for types from SCT_ICE to SCT_WormHoleOut. Then one
        /// occurrence of the type is removed from the type list. The crushed objects stay in the
        /// cell, which is how GetStaticChessList finds them. If a type was added twice, both
        /// objects are crushed but one entry stays in the type list.
        /// </summary>
        public void ClearChessType( int JoinPackId, int row, int col, StaticChessType type) 
        {
            if( row >= m_Row || row < 0 || col >= m_Col || col < 0 )
                return;

            int index = row * m_Col + col;

            if(m_StaticDataList[index].typelist.Contains(type))
            {
                if ( type >= StaticChessType.SCT_ICE && type <= StaticChessType.SCT_WormHoleOut ) 
                {
                    foreach ( StaticChess chess in m_StaticDataList[index].staticChessList) 
                    {
                        if ( chess.ChessType == type ) 
                        {
                            chess.JoinPack = JoinPackId;
                            chess.SetState( type, ChessState.CS_Crush );
                        }
                    }
                }
                m_StaticDataList[index].typelist.Remove(type);
            }
        }

        /// <summary>
        /// Walks every cell each call. Crushed pieces are not taken out here, so later calls return
        /// them again.
        /// </summary>
        public List<StaticChess> GetStaticChessList( MovingChess chess ) 
        {
            List<StaticChess> chessList =new List<StaticChess>();
            foreach (StaticChessData data in m_StaticDataList) 
            {
                foreach ( StaticChess staticChess in data.staticChessList) 
                {
                    if ( staticChess.CurrentState == ChessState.CS_Crush) 
                    {
                        if ((staticChess.ChessType == StaticChessType.SCT_ICE || staticChess.ChessType == StaticChessType.SCT_DEEPICE)) 
                        {
                            // Ice is taken only under the moving piece's own cell; crushed boxes
                            // and cages are taken wherever they are.
                            if (staticChess.Row == chess.GetCurGrid().m_Row && staticChess.Col == chess.GetCurGrid().m_Col) 
                            {
                                chessList.Add( staticChess );
                                continue;
                            }
                        } 
                        // Crushed ice away from the moving piece's cell reaches here and is left
                        // out.
                        if ( staticChess.ChessType != StaticChessType.SCT_ICE && staticChess.ChessType != StaticChessType.SCT_DEEPICE ) 
                        {
                            chessList.Add( staticChess );
                        }
                    }
                }
            }
            return chessList;
        }

        public void ClearToy(int row,int col)
        {
            // Takes the given cell off each toy that covers it. A toy that still has cells left
            // does not stop the search, so other toys covering the same cell also lose it; the
            // method returns as soon as one toy has no cells left.
            for (int index=0;index<m_ToyBlockInfoList.Count;index++)
            {
                for (int subindex = 0; subindex < m_ToyBlockInfoList[index].m_ToyInfoList.Count;subindex++)
                {
                    if (m_ToyBlockInfoList[index].m_ToyInfoList[subindex].m_Row != row || m_ToyBlockInfoList[index].m_ToyInfoList[subindex].m_Col != col)
                        continue;
                    m_ToyBlockInfoList[index].m_ToyInfoList.RemoveAt(subindex);
                    if(m_ToyBlockInfoList[index].m_ToyInfoList.Count == 0)
                    {
                        GameObject toy=m_ToyBlockInfoList[index].m_Toy;
                        Vector3 localpos = toy.transform.localPosition;
                        // Brings the finished toy forward to z -0.2, in front of the 0.2 it was
                        // placed at, and tweens its rotation back to zero over 0.3 s.
                        localpos.z = -0.2f;
                        toy.transform.localPosition = localpos;
                        LeanTween.rotateLocal(toy, new Vector3(0,0,0), 0.3f);
                        m_ToyBlockInfoList[index].m_Toy.transform.localPosition = localpos;
                        ZooUtils.UpToEffectLayer(toy);
                        GameObject EndPos = GameObject.Find("StageConditionCenter");
                        // The destination is the position of the object named
                        // "StageConditionCenter", converted through ZooUtils.ToGamePos, with its
                        // own z kept.
                        Vector3 toypos = ZooUtils.ToGamePos( EndPos.transform.position );
                        toypos.z = EndPos.transform.position.z;
                        // After a 0.5 s delay the toy moves there over 1.5 s and is destroyed when
                        // the move ends.
                        LeanTween.move(toy, toypos, 1.5f).setDelay(0.5f).setEase(LeanTweenType.easeOutBack).setOnComplete(() =>
                        {
                            GameObject.DestroyImmediate(toy);
                        });
                        Animator toyAnim = toy.GetComponentInChildren<Animator>();
                        if (toyAnim != null)
                        {
                            toyAnim.enabled = true;
                        }
                        // The block is dropped from the list at once, while the toy GameObject
                        // lives on until its tween completes.
                        m_ToyBlockInfoList[index].m_Toy = null;
                        m_ToyBlockInfoList.RemoveAt(index);
                        // Fires the ConditionChanged event for a toy collection before returning.
                        zooGame.Instance.EventManager.ConditionChanged.Fire(2, CollectAnimType.CAT_Toy,1);
                        return;
                    }
                }
                
            }
        }
    }
}
