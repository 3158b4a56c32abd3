/*
 * Builds the board background from level data: a grid tile for each playable cell, plus border,
 * corner and inner pieces that outline the playable shape, all parented under the board grid root.
 * Init records a background type for each cell. InitChessData then fills the inherited mChessBoard
 * occupancy array. GenerateBackGroundBoard places objects in two passes that share an array of
 * grid codes. Loops use the inherited m_Row and m_Col, so SetRow and SetCol must match boardData
 * before Init. GetChessType later reads the recorded types by row and column.
 */
using UnityEngine;
using System.Collections.Generic;

namespace zoo
{
    public class BackGroundLayer : BaseLayer
    {
        /// <summary>
        /// Scene object found in Init; it supplies every prefab cloned here.
        /// </summary>
        private GameScene mGameScene;
        /// <summary>
        /// Parent of every background object created here, found by the name in
        /// zooConst.BoardGridRoot.
        /// </summary>
        private GameObject mBoardGridRoot;
        /// <summary>
        /// Background type for each cell in row-major order, at index row * m_Col + col.
        /// </summary>
        private List<BackGroundItemType> mBackGroundDataList = new List<BackGroundItemType>();

        public  void Init(BoardData boardData)
        {
            mGameScene = GameObject.FindObjectOfType<GameScene>();
            mBoardGridRoot = GameObject.Find(zooConst.BoardGridRoot);

            // The list is sized from boardData but indexed with m_Col, so the two sizes must
            // agree.
            for(int i = 0;i < boardData.m_Row;i++)
            {
                for(int j = 0;j< boardData.m_Col;j++)
                {
                    mBackGroundDataList.Add(BackGroundItemType.BGIT_NONE);
                }
            }
            //initlize chess board
            InitChessData(boardData);

            GenerateBackGroundBoard();
        }

        /// <summary>
        /// A cell's occupancy comes from its last attribute: playable unless that attribute is
        /// Chess_Blank. A cell with no attributes stays false, the array default. Any Chess_Blank
        /// attribute marks the cell BGIT_BLANK in the list, even when a later attribute makes
        /// mChessBoard true.
        /// </summary>
        private void InitChessData(BoardData boardData)
        {
            mChessBoard = new bool[m_Row ,m_Col];
            for(int i = 0;i < m_Row;i++)
            {
                for(int j = 0;j<m_Col;j++)
                {
                    // Chess data is laid out row-major with m_Col columns.
                    List<StageChessAttr> attrAry = boardData.m_ChessDataList[i * m_Col + j].ChessAttrAry;
                    for(int k = 0;k < attrAry.Count ;k++)
                    {
                        StageChessAttr stageAttr = attrAry[k];
                        if(stageAttr.chesstype == StageChessType.Chess_Blank)
                        {
                            mChessBoard[i, j] = false;
                            mBackGroundDataList[i *m_Col + j] = BackGroundItemType.BGIT_BLANK;
                        }
                        else
                        {
                            mChessBoard[i, j] = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grid codes: 0 is an empty cell with no inner piece, 1 a playable tile, 2, 3 and 4 empty
        /// cells given an inner piece for two, three or four playable neighbours. Borders are drawn
        /// only toward code 0, so every code must be set before any border is placed.
        /// </summary>
        private void GenerateBackGroundBoard()
        {
            int[,] grids = new int[m_Row, m_Col];
            for(int row = 0; row < m_Row ;row++)
            {
                for(int col = 0; col < m_Col ;col++)
                {
                    if(!mChessBoard[row, col])
                    {
                        // Empty cells get an inner piece chosen from their playable neighbours and
                        // may change their code from 0.
                        AddInnerConners(row, col, grids);
                    }
                    else
                    {
                        GameObject boardGridPrefab = mGameScene.BoardGridPrefab;
                        GameObject newGridObj = GameObject.Instantiate(boardGridPrefab);
                        newGridObj.transform.parent = mBoardGridRoot.transform;
                        // Tiles use BoardUtil.GetChessPos so they line up with chess at the same
                        // row and column.
                        newGridObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                        grids[row, col] = 1;
                    }
                }
            }

            // Runs as a separate pass because AddInnerSingle reads the codes of cells below and to
            // the right, which the first pass sets later in its scan.
            for (int row = 0; row < m_Row; row++)
            {
                for (int col = 0; col < m_Col; col++)
                {
                    AddInnerSingle(row, col, grids);
                }
            }
        }

        /// <summary>
        /// For a playable cell, adds a straight border on each side whose neighbour is off the
        /// board or has code 0. Each border sits on that neighbour's cell position, rotated to face
        /// it. Corners follow. For an empty cell every flag is false, so nothing is placed.
        /// Example: a tile at (0,0) gets left and top borders at (0,-1) and (-1,0) and a corner at
        /// (-1,-1) rotated 180.
        /// </summary>
        private void AddInnerSingle(int row, int col,int[,] grids)
        {
            // Short-circuiting means an edge cell never reads grids outside the array: at col 0
            // the first test or the occupancy check settles the result before grids[row, -1] is
            // reached.
            bool left = (col == 0 && mChessBoard[row, col]) || (mChessBoard[row, col] && grids[row, col - 1] == 0);//chess dont have left neighbour add left boarder
            bool right = (col == m_Col - 1 && mChessBoard[row, col]) || (mChessBoard[row, col] && grids[row, col + 1] == 0);//chess dont have right neighbour add right boarder
            bool top = (row == 0 && mChessBoard[row, col]) || (mChessBoard[row, col] && grids[row -1, col] == 0 );//chess dont have top neighbour add top boarder
            bool bottom = (row == m_Row - 1 && mChessBoard[row, col]) || (mChessBoard[row,col] && grids[row + 1, col] == 0);//chess dont have bottom neighbour add bottom boarder


            if (left)
            {
                GameObject leftBorder = CreateSingleBoarder();
                leftBorder.transform.localRotation = Quaternion.Euler(0, 0, 90);
                leftBorder.transform.localPosition = BoardUtil.GetChessPos(row, col - 1);
            }
            if(right)
            {
                GameObject rightBorder = CreateSingleBoarder();
                rightBorder.transform.localRotation = Quaternion.Euler(0, 0, -90);
                rightBorder.transform.localPosition = BoardUtil.GetChessPos(row, col + 1);
            }

            if(top)
            {
                GameObject topBorder = CreateSingleBoarder();
                topBorder.transform.localRotation = Quaternion.Euler(0, 0, 0);
                topBorder.transform.localPosition = BoardUtil.GetChessPos(row - 1, col);
            }
            if(bottom)
            {
                GameObject bottomBorder = CreateSingleBoarder();
                bottomBorder.transform.localRotation = Quaternion.Euler(0, 0, 180);
                bottomBorder.transform.localPosition = BoardUtil.GetChessPos(row + 1, col);
            }

            // A corner is added when both neighbouring borders exist. It is also added when only
            // one exists and the cell beyond the other side has no tile. That check reads
            // occupancy, not grid codes.
            if((top && left) || (left && !mChessBoard[row - 1,col] || (top && !mChessBoard[row,col - 1])))
            {
                GameObject lefttop = CreateCorner();
                lefttop.transform.localRotation = Quaternion.Euler(0, 0, 180);
                lefttop.transform.localPosition = BoardUtil.GetChessPos(row - 1, col - 1);
            }

            if((bottom && left) || (left && !mChessBoard[row + 1,col] || (bottom && !mChessBoard[row, col - 1])))
            {
                GameObject leftbottom = CreateCorner();
                leftbottom.transform.localRotation = Quaternion.Euler(0, 0, -90);
                leftbottom.transform.localPosition = BoardUtil.GetChessPos(row + 1, col - 1);
            }

            if((top && right) || (right && mChessBoard[row - 1, col]== false || (top && mChessBoard[row, col + 1] == false)))
            {
                GameObject righttop = CreateCorner();
                righttop.transform.localRotation = Quaternion.Euler(0, 0, 90);
                righttop.transform.localPosition = BoardUtil.GetChessPos(row - 1, col + 1);
            }

            if((bottom && right) || (right && mChessBoard[row + 1, col] == false || (bottom && mChessBoard[row, col + 1] == false)))
            {
                GameObject rightbottom = CreateCorner();
                rightbottom.transform.localRotation = Quaternion.Euler(0, 0, 0);
                rightbottom.transform.localPosition = BoardUtil.GetChessPos(row + 1, col + 1);
            }
        }


        /// <summary>
        /// For an empty cell, finds which of its four neighbours are playable; off-board sides
        /// count as not playable. Two adjacent sides give Inner1, three give Inner2 and four give
        /// Inner3, each rotated to match. Any other pattern (none, one, or two opposite sides)
        /// places nothing and leaves code 0. The tests exclude each other, so at most one piece is
        /// placed per cell. Example: empty (2,3) with tiles only above and left gets Inner1 at 90
        /// degrees and code 2, so tiles (1,3) and (2,2) draw no border toward it.
        /// </summary>
        private void AddInnerConners(int row, int col,int[,] grids)
        {
            bool top = row != 0 && mChessBoard[row - 1, col] == true;
            bool left = col != 0 && mChessBoard[row, col - 1] == true;
            bool right = col != (m_Col - 1) && mChessBoard[row, col + 1] == true;
            bool bottom = row != (m_Row - 1) && mChessBoard[row + 1, col] == true;

            if(top && left && !right && !bottom)
            {
                GameObject newObj = CreateInner1Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 90);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);

                grids[row, col] = 2;
            }

            if(top && !left && right && !bottom)
            {
                GameObject newObj = CreateInner1Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                 
                grids[row, col] = 2;
            }

            if (!top && right && !left && bottom)
            {
                GameObject newObj = CreateInner1Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, -90);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                
                grids[row, col] = 2;
            }

            if (!top && !right && left && bottom)
            {
                GameObject newObj = CreateInner1Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 180);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                
                grids[row, col] = 2;
            }

            if(top && right && left && bottom)
            {
                GameObject newObj = CreateInner3Boarder();
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                
                grids[row, col] = 4;
            }

            if(top && left && !right && bottom)
            {
                GameObject newObj = CreateInner2Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 180);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                grids[row, col] = 3;
            }

            if(top && !left && right && bottom)
            {
                GameObject newObj = CreateInner2Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                grids[row, col] = 3;
            }

            if(top && left && right && !bottom)
            {
                GameObject newObj = CreateInner2Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 90);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                grids[row, col] = 3;
            }

            if(!top && left && right && bottom)
            {
                GameObject newObj = CreateInner2Boarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, -90);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col);
                grids[row, col] = 3;
            }

        }
        /// <summary>
        /// Places a straight border on each side of a cell that lacks a playable neighbour,
        /// ignoring grid codes. The top border keeps the clone's own rotation.
        /// </summary>
        private void AddSingleBoarders(int row, int col)
        {
            bool top = row != 0 && mChessBoard[row - 1, col] == true;
            bool left = col != 0 && mChessBoard[row, col - 1] == true;
            bool right = col != (m_Col - 1) && mChessBoard[row, col + 1] == true;
            bool bottom = row != (m_Row - 1) && mChessBoard[row + 1, col] == true;


            if (!top)
            {
                GameObject newObj = CreateSingleBoarder();
                newObj.transform.localPosition = BoardUtil.GetChessPos(row - 1, col);
            }
            if (!left)
            {
                GameObject newObj = CreateSingleBoarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 90);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col - 1);
            }
            if (!right)
            {
                GameObject newObj = CreateSingleBoarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, -90);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row, col + 1); 
            }

            if (!bottom)
            {
                GameObject newObj = CreateSingleBoarder();
                newObj.transform.localRotation = Quaternion.Euler(0, 0, 180);
                newObj.transform.localPosition = BoardUtil.GetChessPos(row + 1, col);
            }
        }

        /// <summary>
        /// Each Create helper clones one prefab from the scene and parents it under the grid root.
        /// Callers set local rotation and position afterwards, so both are relative to that root.
        /// </summary>
        private GameObject CreateInner1Boarder()
        {
            GameObject prefab = mGameScene.Inner1Prefab;
            GameObject newObj = GameObject.Instantiate(prefab);
            newObj.transform.parent = mBoardGridRoot.transform;
            return newObj;
        }

        private GameObject CreateInner2Boarder()
        {
            GameObject prefab = mGameScene.Inner2Prefab;
            GameObject newObj = GameObject.Instantiate(prefab);
            newObj.transform.parent = mBoardGridRoot.transform;
            return newObj;
        }

        private GameObject CreateInner3Boarder()
        {
            GameObject prefab = mGameScene.Inner3Prefab;
            GameObject newObj = GameObject.Instantiate(prefab);
            newObj.transform.parent = mBoardGridRoot.transform;
            return newObj;
        }

        private GameObject CreateSingleBoarder()
        {
            GameObject prefab = mGameScene.SinglePrefab;
            GameObject newObj = GameObject.Instantiate(prefab);
            newObj.transform.parent = mBoardGridRoot.transform;
            return newObj;
        }

        private GameObject CreateCorner()
        {
            GameObject prefab = mGameScene.CornerPrefab;
            GameObject newObj = GameObject.Instantiate(prefab);
            newObj.transform.parent = mBoardGridRoot.transform;
            return newObj;
        }


        /// <summary>
        /// Returns SinglePrefab when two adjacent sides lack playable neighbours, checked in the
        /// order top-left, top-right, bottom-left, bottom-right; otherwise it returns
        /// BoardGridPrefab. The rotation is written onto the prefab itself, so it carries into
        /// every later clone of that prefab.
        /// </summary>
        private GameObject GetGridPrefab(int i, int j)
        {
            GameObject prefab = mGameScene.BoardGridPrefab;

            bool TopTest = (i != 0) && mChessBoard[i - 1, j];
            bool LeftTest = (j != 0) && mChessBoard[i, j - 1];
            bool RightTest = (j != (m_Col - 1)) && mChessBoard[i, j + 1];
            bool BottomTest = (i != (m_Row - 1)) && mChessBoard[i + 1, j];

            if (TopTest == false && LeftTest == false)
            {
                prefab = mGameScene.SinglePrefab;
                prefab.transform.localRotation = Quaternion.Euler(0,0, 0);
            }
            else if (TopTest == false && RightTest == false)
            {
                prefab = mGameScene.SinglePrefab;
                prefab.transform.localRotation = Quaternion.Euler(0,0,270);
            }
            else if (BottomTest == false && LeftTest == false)
            {
                prefab = mGameScene.SinglePrefab;
                prefab.transform.localRotation = Quaternion.Euler(0,0, 90);

            }
            else if (BottomTest == false && RightTest == false)
            {

                prefab = mGameScene.SinglePrefab;
                prefab.transform.localRotation = Quaternion.Euler(0, 0, 180);
            }
            return prefab;
        }
        
        /// <summary>
        /// For each pair of adjacent playable neighbours, adds a corner offset 0.47 diagonally from
        /// the cell centre toward that pair, with z from zooConst.SortingOrders.BoardGrid. Example:
        /// top and left give (x - 0.47, y + 0.47) rotated 180.
        /// </summary>
        private void InstanceInnerCorners(int i, int j)
        {
            bool TopTest = (i != 0) && mChessBoard[i - 1, j];
            bool LeftTest = (j != 0) && mChessBoard[i, j - 1];
            bool RightTest = (j != (m_Col - 1)) && mChessBoard[i, j + 1];
            bool BottomTest = (i != (m_Row - 1)) && mChessBoard[i + 1, j];

            Vector3 pos = BoardUtil.GetChessPos(i, j);
            
            if (TopTest && LeftTest)
            {
                InstanceInnerCorner(Quaternion.Euler(0, 0, 180), new Vector3(pos.x - 0.47f, pos.y + 0.47f, zooConst.SortingOrders.BoardGrid));
            }

            if (TopTest && RightTest)
            {
                InstanceInnerCorner(Quaternion.Euler(0, 0, 90), new Vector3(pos.x + 0.47f, pos.y + 0.47f, zooConst.SortingOrders.BoardGrid));
            }

            if (BottomTest && LeftTest)
            {
                InstanceInnerCorner(Quaternion.Euler(0, 0, 270), new Vector3(pos.x - 0.47f, pos.y - 0.47f, zooConst.SortingOrders.BoardGrid));
            }

            if (BottomTest && RightTest)
            {
                InstanceInnerCorner(Quaternion.Euler(0, 0, 0), new Vector3(pos.x + 0.47f, pos.y - 0.47f, zooConst.SortingOrders.BoardGrid));
            }
        }

        private void InstanceInnerCorner(Quaternion localRotation, Vector3 localPosition)
        {
            GameObject prefab = mGameScene.CornerPrefab;
            // The rotation is set on the shared prefab before cloning, so the clone starts with
            // it.
            prefab.transform.localRotation = localRotation;
            GameObject newBackgroundObj = GameObject.Instantiate(mGameScene.CornerPrefab);
            mGameScene.CornerPrefab.transform.localPosition = localPosition;
            newBackgroundObj.transform.parent = mBoardGridRoot.transform;
        }

        /// <summary>
        /// Returns BGIT_NONE for out-of-range coordinates and before Init has filled the list.
        /// </summary>
        public BackGroundItemType GetChessType(int row, int col)
        {
            if(mBackGroundDataList.Count > 0 && row < m_Row && row >= 0 && col < m_Col && col >= 0)
            {
                return mBackGroundDataList[row * m_Col + col];
            }

            return BackGroundItemType.BGIT_NONE;
        }
    }
}
