using System;
using System.Collections.Generic;
using UnityEngine;

namespace zoo
{
    /// <summary>
    /// Board geometry and position lists. Cells are one unit wide on the board's root: column c at
    /// x = c, row r at y = 7 - r, so row 0 is at the top of the 8 x 8 board and rows above it (new
    /// pieces waiting to drop) have y above 7.
    /// </summary>
    public static class BoardUtil
    {
        private const int TOP_Y = 7;

        public static Vector3 GetChessPos(int row, int col)
        {
            return new Vector3(col, TOP_Y - row, 0);
        }

        public static BoardPos GetBoardPos(Vector3 localPos)
        {
            return new BoardPos((int)Math.Round(TOP_Y - localPos.y), (int)Math.Round(localPos.x));
        }

        public static BoardPos GetBoardPos(GameObject go)
        {
            return GetBoardPos(go.transform.localPosition);
        }

        /// <summary>
        /// The cell at or above the object: the cell it is leaving while it falls.
        /// </summary>
        public static BoardPos GetCeilingBoardPos(GameObject go)
        {
            Vector3 pos = go.transform.localPosition;
            return new BoardPos((int)Math.Floor(TOP_Y - pos.y), (int)Math.Round(pos.x));
        }

        public static int CountItem(List<BoardPos> list, BoardPos pos)
        {
            return list.FindAll(p => p.Equals(pos)).Count;
        }

        public static void EraseItemFromVector(List<BoardPos> list, BoardPos pos)
        {
            list.RemoveAll(p => p.Equals(pos));
        }

        public static bool IsItemIn(BoardPos pos, List<BoardPos> list)
        {
            return list.Contains(pos);
        }

        public static bool IsAllinSameRow(List<BoardPos> list)
        {
            return list.TrueForAll(p => p.m_Row == list[0].m_Row);
        }

        public static bool IsAllinSameCol(List<BoardPos> list)
        {
            return list.TrueForAll(p => p.m_Col == list[0].m_Col);
        }

        public static bool IsAllinSameLine(List<BoardPos> list)
        {
            return IsAllinSameRow(list) || IsAllinSameCol(list);
        }

        /// <summary>
        /// The corner of an L or T shape: a position that shares its row with another item and its
        /// column with another; null when there is none.
        /// </summary>
        public static BoardPos FindCrossItem(List<BoardPos> list)
        {
            foreach (BoardPos pos in list)
            {
                bool sameRow = list.Exists(p => !p.Equals(pos) && p.m_Row == pos.m_Row);
                bool sameCol = list.Exists(p => !p.Equals(pos) && p.m_Col == pos.m_Col);
                if (sameRow && sameCol)
                {
                    return pos;
                }
            }
            return null;
        }
    }
}
