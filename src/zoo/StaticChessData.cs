/*
 * Models non-moving board pieces. StaticChess keeps a piece's cell, type and state. Its Init
 * creates the scene object on the first call and only registers another visual marker on later
 * calls, so one object can carry several types. InitChessRes must run before any object is
 * created, because new objects are parented to the root it finds. Crush hides the object, marks it
 * dead and shows a pooled ice or box effect that is recycled after a delay. The remaining classes
 * are plain data holders for static layers and toy blocks.
 */
using System.Collections.Generic;
using UnityEngine;
using zoo;

namespace zoo {
    public class StaticChess {

        private  int m_Row;
        private  int m_Col;
        private ChessState m_CurrentState = ChessState.CS_Active;
        /// <summary>
        /// Shared by every instance. It is null until InitChessRes runs, and InstanceChessObject
        /// reads its transform.
        /// </summary>
        private  static GameObject sStaticRoot;
        private GameObject m_ChessObject;
        private StaticChessType m_type;

        /// <summary>
        /// Holds one marker per type registered on this object; SetState removes matching entries.
        /// </summary>
        private readonly List<StaticChessVisual> m_ChessVisualList = new List<StaticChessVisual>();

        public ChessState CurrentState {
            get {
                return m_CurrentState;
            }
        }

        public StaticChessType ChessType {
            get {
                return m_type;
            }
        }

        public int JoinPack {
            get;
            set;
        }

        public int Row {
            get {
                return m_Row;
            }
        }

        public int Col {
            get {
                return m_Col;
            }
        }

        /// <summary>
        /// Row, column and type are overwritten on every call, so Row, Col and ChessType reflect
        /// the latest Init.
        /// </summary>
        public void Init(int row, int col, StaticChessType type) {
            this.m_Row = row;
            this.m_Col = col;
            this.m_type = type;
            //实例化棋子对象
            if(m_ChessObject == null)
                InstanceChessObject(row, col, type);
            else
                AddChessComp(row, col, type);
        }

        public static void InitChessRes() {
            StaticChess.sStaticRoot = GameObject.Find(zooConst.StaticChessRoot);
        }

        public void AddChessComp(int row, int col, StaticChessType type){
            // GetComponentInChildren returns the first marker found. If that marker is already
            // registered, a new one is added to the root object, so each later Init grows the list
            // by one. If the object has no marker at all, nothing is registered.
            StaticChessVisual comp = m_ChessObject.GetComponentInChildren<StaticChessVisual>();
            if (comp != null && m_ChessVisualList.Contains(comp))
                comp = m_ChessObject.AddComponent<StaticChessVisual>();
            if (comp != null) {
                m_ChessVisualList.Add(comp);
                comp.ChessTypeDebug = type;
                comp.CurColDebug = col;
                comp.CurRowDebug = row;
            }
        }

        //实例化棋子对象
        private void InstanceChessObject(int row, int col, StaticChessType type) {
            m_ChessObject = zooGame.Instance.GetStaticInstance(type);
            Vector3 chesspos = BoardUtil.GetChessPos(row, col);
            // Ice and box override z with their sorting-order constants; other types keep the z
            // returned by GetChessPos.
            if (type == StaticChessType.SCT_ICE)
            {
                chesspos.z = zooConst.SortingOrders.Ice;
            }
            else if (type == StaticChessType.SCT_BOX)
            {
                chesspos.z = zooConst.SortingOrders.Box;
            }
            if (m_ChessObject != null) {
                m_ChessObject.transform.localPosition = chesspos;
                m_ChessObject.transform.parent = sStaticRoot.transform;
                // Collect points and both wormhole ends are excluded from ReverseIfNeed.
                if (type != StaticChessType.SCT_COLLECT_POINT
                    && type != StaticChessType.SCT_WormHoleIn
                    && type != StaticChessType.SCT_WormHoleOut)
                {
                    ZooUtils.ReverseIfNeed(m_ChessObject);
                }
                AddChessComp(row, col, type);
            }
        }

        /// <summary>
        /// Only the first marker of the given type is removed, and the state changes only if one
        /// matched. Breaking right after Remove stops the foreach from continuing over the modified
        /// list.
        /// </summary>
        public void SetState(StaticChessType type, ChessState state) {
            foreach (StaticChessVisual comp in m_ChessVisualList) {
                if (comp.ChessTypeDebug == type) {
                    this.m_CurrentState = state;
                    m_ChessVisualList.Remove(comp);
                    break;
                }
            }
        }

        public void Crush() {
            // The UnityEngine.Object truth test is false for null or destroyed objects, so without
            // an object nothing happens.
            if(m_ChessObject){
                m_CurrentState = ChessState.CS_Dead;
                m_ChessObject.SetActive(false);

                GameObject crushEffect = null;
                if(ChessType == StaticChessType.SCT_ICE)
                {
                    crushEffect = zooGame.Instance.PoolManager.CreateIceCrush();
                }
                else if(ChessType == StaticChessType.SCT_BOX)
                {
                    crushEffect = zooGame.Instance.PoolManager.CreateBoxCrush();
                }

                // Only ice and box produce an effect. It is placed at the piece's world position
                // and recycled after StaticChessCrushTime through Loom's main-thread queue.
                if(crushEffect != null) {
                    crushEffect.transform.position = m_ChessObject.transform.position;
                    Loom.QueueOnMainThread(()=>{
                        crushEffect.Recycle();
                    },zooConst.LaterTimes.StaticChessCrushTime);
                }
            }
        }
    }

    public class StaticChessVisual : MonoBehaviour
    {
        public StaticChessType ChessTypeDebug;
        public int CurRowDebug;
        public int CurColDebug;
    }

    /// <summary>
    /// Two integer values that attachmap can store for each static type.
    /// </summary>
    public class StaticChessAttachData {
        public int val1;
        public int val2;
    }

    public class StaticChessData
    {
        /// <summary>
        /// Three parallel collections: the listed types, optional extra values per type, and the
        /// created StaticChess pieces.
        /// </summary>
        public List<StaticChessType> typelist = new List<StaticChessType>();
        public Dictionary<StaticChessType, StaticChessAttachData> attachmap = new Dictionary<StaticChessType, StaticChessAttachData>();

        public List<StaticChess> staticChessList = new List<StaticChess>();
    }

    public class ToyInfo
    {
        public int m_Row, m_Col;
        public bool bJoin;
    }

    /// <summary>
    /// Groups the cells in m_ToyInfoList under one toy object; each cell carries its own bJoin
    /// flag.
    /// </summary>
    public class ToyBlockInfo
    {
        public GameObject m_Toy;
        public List<ToyInfo> m_ToyInfoList = new List<ToyInfo>();
    }
}
