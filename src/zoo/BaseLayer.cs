/*
 * Holds the row and column counts for board layers and a record for one resolved cell. BaseLayer
 * keeps the dimensions, a resolve-pack counter and a playable-cell grid that subclasses fill. Its
 * resolve methods are empty defaults that subclasses may override. ResolveData carries a cell
 * position with a compute type and chess type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace zoo
{
    public class ResolveData
    {
        public int m_Row;
        public int m_Col;
        public ComputeType m_Type;
        public MovingChessType m_ChessType; // 附带属性
    }

    public class BaseLayer
    {
        protected int m_Row;
        protected int m_Col;
        protected int m_CurPackIndex;

        /// <summary>
        /// Indexed [row, col]; stays null until a subclass allocates it.
        /// </summary>
        protected bool [,] mChessBoard;

        public virtual int GetRow() 
        {
            return m_Row;
        }

        public virtual int GetCol()
        {
            return m_Col;
        }

        public virtual void SetRow(int row)
        {
            m_Row = row;
        }

        public virtual void SetCol(int col)
        {
            m_Col = col;
        }

        /// <summary>
        /// The base version returns 0 whatever m_CurPackIndex holds.
        /// </summary>
        public virtual int GetResolvePackIndex() 
        {
            return 0;
        }

        /// <summary>
        /// Steps the counter down toward 0 and returns false once it is 0, so callers can loop
        /// until false.
        /// </summary>
        public virtual bool ReduceResolvePackIndex() 
        {
            if (m_CurPackIndex > 0)
            {
                m_CurPackIndex--;
                return true;
            }
            return false;
        }

        public virtual void AdditionResolveDatas(int ipack, int iRow, int iCol, MovingChessType type, MovingChessAttr attr) { }

        public virtual Dictionary<int, List<ResolveData>> GetResolveDatas() 
        {
            return null;
        }

        public virtual void ClearResolvePacks()
        {
            m_CurPackIndex = 0;
        }
    }
}
