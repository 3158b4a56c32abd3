/*
 * Drives the on-screen side of one board piece: materials for select, swap and crush, Animator
 * states, and drop movement along a path of board cells. PathAnimation rewrites the drop path
 * around wormholes, turns it into world points and hands them to MoveTo. Update then moves the
 * parent object leg by leg at rising speed, and clips the mesh UVs and vertices so the piece seems
 * to come out of a drop point or wormhole exit, or sink into a wormhole entry. Crush, CrushDelay,
 * RearrangeHide and the gas methods schedule delayed work through Loom, LeanTween or a coroutine,
 * and those paths lead to RecycleThis, which destroys special pieces and pools the rest. Init must
 * run first, because it caches the renderer, filter, animator and collider. MovingChess must be
 * set before most calls, since many methods read it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace zoo
{
    public class Chess : MonoBehaviour
    {
        private const float TOTAL_DROP_TIME = 0.35f; // 坠落总时间
        private const string SpecialChessName = "SpecialChess";
        /// <summary>
        /// Child name given to the buff in DisplaySpecial, so that RecyleSpecialBuff can find the
        /// buff again with FindChild.
        /// </summary>
        private const string SpecialBuffName = "SpecialChessBuff";
        /// <summary>
        /// ToSwap sets Swapping and ToNormal clears it; CanSwap allows a swap only while the status
        /// is Normal.
        /// </summary>
        public enum ChessStatus
        {
            Normal,
            Swapping
        }

        /// <summary>
        /// UpdateChessPos invokes this once the drop movement ends, passing the last cell of the
        /// path given to PathAnimation.
        /// </summary>
        public delegate void DropPathComplete(BoardPos boardPos);
        /// <summary>
        /// UpdateChessMat switches among these, but it leaves shockwave and hurricane pieces alone;
        /// their ShockwaveMat or HurricanMat is forced in DisplaySpecial and then kept.
        /// </summary>
        public Material NormalMat;
        public Material SelectMat;
        public Material CrushMat;
        public Material SwappingMat;
        public Material HurricanMat;
        public Material ShockwaveMat;

        private DropPathComplete mOnEachEachDropPathComplete;
        /// <summary>
        /// Stored by PathAnimation and invoked from the completion lambda in UpdateChessPos.
        /// </summary>
        private DropPathComplete mDropPathComplete;

        /// <summary>
        /// Final cell of the incoming drop path; wormhole expansion keeps the same last element, so
        /// this is still the real destination.
        /// </summary>
        private BoardPos mLastBoardPos;
        /// <summary>
        /// The same list object the caller passed to PathAnimation; it is cleared when the drop
        /// completes.
        /// </summary>
        private List<BoardPos> mDropPath;

        private MeshRenderer mMeshRenderer;
        private MeshFilter mMeshFilter;
        private GameObject mChessObject; // The parent of this comp
        private bool mIsSpecial; // 是否是显示的Special类型
        private GameObject mCrushEffect;
        private GameObject mHintEffect;
        /// <summary>
        /// Number of pieces this gas piece still waits on. GasIsWaiting copies it from MovingChess
        /// and DeduceWaitingCrush lowers it; reaching zero starts GasIsCrushing.
        /// </summary>
        private int mGasWaitingNum;
        private bool mIsRecyled;
        private BoxCollider mCollider;
        private Quaternion mDefaultRotation;
        /// <summary>
        /// Pooled waiting effect shown while a gas piece waits; GasIsCrushing recycles it.
        /// </summary>
        private GameObject mGasWaiting;
        private MovingChess mMovingChess;
        private ChessStatus mStatus = ChessStatus.Normal;
        /// <summary>
        /// Set only when a special piece is destroyed in RecycleThis; once it is true,
        /// GasIsCrushing does nothing.
        /// </summary>
        public bool IsCrushed { get; private set; }
        private Animator mAnimator;
        /// <summary>
        /// First child of this object, cached in Init only for gas pieces; GasIsWaiting hides it.
        /// </summary>
        private GameObject mRenderObject;

        public int JoinDebug;
        public MovingChessAttr AttrDebug;
        public MovingChessType ChessTypeDebug;
        public int CurRowDebug;
        public int CurColDebug;
        public ChessState StateDebug;
        public bool DelayCrushDebug;

        /// <summary>
        /// The object that Update moves; UpdateChessPos passes the parent chess object here through
        /// MoveTo.
        /// </summary>
        public GameObject mTargetObject;
        /// <summary>
        /// Set once per MoveTo and not reset per leg, so speed keeps growing across all legs of one
        /// drop.
        /// </summary>
        private float mStartTime;
        private bool mIsRunning;
        private int mPathIndex;
        private Action mOnComplete;
        /// <summary>
        /// Scratch buffers sized to the mesh in MoveTo; the UV and vertex writers fill indices 0 to
        /// 3, so the mesh needs at least four vertices.
        /// </summary>
        private Vector2[] mNewUvs;
        private Vector3[] mNewVerticles;
        /// <summary>
        /// True after UpdateMeshUvs has changed the mesh; ResetUVs restores the full quad only
        /// while this is set.
        /// </summary>
        private bool mUvChanged;
        /// <summary>
        /// Orientation of the last clip, which ResetUVs reuses when it restores the full quad.
        /// </summary>
        private bool mReverse;
        /// <summary>
        /// Greater than zero for a piece entering the board; this enables the initial collapse and
        /// the drop point row limit in CalcMeshUv.
        /// </summary>
        private int mDropIndex;
        /// <summary>
        /// Set by CalcMeshUv while the piece sinks into a wormhole entry; the next leg change in
        /// Update then jumps over one path point.
        /// </summary>
        private bool mPassWormHole;
        private GameObject mSpecialBuff;
        private Vector3 mTargetPos = Vector3.zero;
        private Vector3 mStartPos = Vector3.zero;
        /// <summary>
        /// Start speed and acceleration in units per second. MoveTo lowers them to 2 and 10 when
        /// zooGame.Reverse is set, and nothing in this class sets them back.
        /// </summary>
        private float mStartSpeed = 10f;
        private float mAccSpeed = 12f;
        private readonly List<Vector3> mPathList = new List<Vector3>();
        /// <summary>
        /// Row of the drop point nearest the path's end, found by HandleNewDropChess; stays -1
        /// until one is found.
        /// </summary>
        private int mLastDropPointRow = -1;

        /// <summary>
        /// Read from the logical grid cell of MovingChess, not from the transform, so during a drop
        /// it can differ from where the piece is drawn.
        /// </summary>
        public int Row {
            get {
                return this.MovingChess.GetCurGrid().m_Row; 
            }
        }
        public int Col {
            get {
                return this.MovingChess.GetCurGrid().m_Col;
            }
        }
        public MovingChess MovingChess {
            get { return mMovingChess; }
            // The value must not be null. For a gas piece the setter plays the gas animation at
            // once, which needs the animator that Init caches.
            set {
                mMovingChess = value;

                if (mMovingChess.IsGas()) {
                    PlayGasAnim();
                }
            }
        }

        void Start()
        {
            Init();
        }

        /// <summary>
        /// Caches the child components and resets the local transform. The parent must exist,
        /// because mChessObject and mDefaultRotation are read from it.
        /// </summary>
        public void Init()
        {
            mAnimator = GetComponentInChildren<Animator>();
            // The animator stays off until PlayAnim or PlayGasAnim enables it.
            mAnimator.enabled = false;
            mMeshRenderer = GetComponentInChildren<MeshRenderer>();
            mMeshFilter = GetComponentInChildren<MeshFilter>();
            transform.localScale = new Vector3(1, 1, 1);
            transform.localPosition = Vector3.zero;
            mChessObject = this.transform.parent.gameObject;
            mIsRecyled = false;
            mCollider = GetComponent<BoxCollider>();
            mDefaultRotation = transform.parent.localRotation;

            if (MovingChess != null && MovingChess.IsGas()) {
                mAnimator.enabled = true;
                mRenderObject = this.transform.GetChild(0).gameObject;
            }
        }

        public Material CurrentMaterial {
            get { return mMeshRenderer.material; }
        }

        /// <summary>
        /// Every piece plays the select sound, but collect-type pieces return early and keep their
        /// material and animation.
        /// </summary>
        public void Choose()
        {
            zooGame.Instance.EventManager.SoundEvents.PlaySound.Fire(VoiceType.A_select);
            if (MovingChess.IsCollect1()) {
                return;
            }
            UpdateChessMat(SelectMat);
            PlayAnim(zooConst.AnimNames.ChessSwap);      
        }

        public void UnChoose()
        {
            UpdateChessMat(NormalMat);
        }

        /// <summary>
        /// Skips shockwave and hurricane pieces, so select, crush and normal materials never
        /// replace the special material set in DisplaySpecial.
        /// </summary>
        private void UpdateChessMat(Material mat)
        {
            if (mMeshRenderer == null) {
                return;
            }
            if (MovingChess.IsShockWave() || MovingChess.IsHurricane()) {
                return;
            }
            mMeshRenderer.material = mat;
        }

        /// <summary>
        /// Ignores the piece type; DisplaySpecial uses it to apply ShockwaveMat and HurricanMat.
        /// </summary>
        private void UpdateChessMatForce(Material mat) {
            if (mMeshRenderer == null) {
                return;
            }
            mMeshRenderer.material = mat;
        }

        public void ToSwap()
        {
            mStatus = ChessStatus.Swapping;
            UpdateChessMat(SelectMat);
        }

        /// <summary>
        /// Gas pieces accept only the crush state, and other requests return without effect. The
        /// state plays from time zero on layer 0.
        /// </summary>
        private void PlayAnim(string animName)
        {
            if (MovingChess.IsGas() && (animName != zooConst.AnimNames.ChessCrush)) {
                return;
            }
            mAnimator.enabled = true;
            mAnimator.Play(animName, 0, 0);
        }

        public void ToNormal()
        {
            mStatus = ChessStatus.Normal;
            UpdateChessMat(NormalMat);
        }

        public bool CanSwap()
        {
            return mStatus == ChessStatus.Normal;
        }

        public void AnimComplete()
        {
            
        }

        /// <summary>
        /// Special pieces are flagged as crushed and their parent is destroyed at once. Other
        /// pieces get the animator turned off, the buff removed, the renderer on and the normal
        /// material set before ObjectPool takes the parent, so a reused object starts in its plain
        /// look.
        /// </summary>
        public void RecycleThis()
        {   
            if (MovingChess.IsSpecialChess()) {
                IsCrushed = true;
                DestroyImmediate(mChessObject);
                return;
            }
            if (mAnimator != null) {
                mAnimator.enabled = false;
            }
            // Detaches the buff and recycles it separately from the chess object.
            RecyleSpecialBuff();
            EnableMeshRenderer(true);
            UpdateChessMat(NormalMat);
            ObjectPool.Recycle(mChessObject);
        }

        private void EnableMeshRenderer(bool enable)
        {
            if (mMeshRenderer != null) {
                mMeshRenderer.enabled = enable;
            }
        }
      
        /// <summary>
        /// Resets the material (unless the piece is shockwave or hurricane) and removes any earlier
        /// buff before DisplaySpecial adds a new one.
        /// </summary>
        private void RecyleSpecial()
        {
            UpdateChessMat(NormalMat);
            RecyleSpecialBuff();
        }

        private void RecyleSpecialBuff()
        {
            // Looks the buff up by child name rather than through mSpecialBuff, then unparents it
            // before recycling.
            var specialBuff = transform.FindChild(SpecialBuffName);
            if (specialBuff != null) {
                specialBuff.parent = null;
                specialBuff.Recycle();
                mSpecialBuff = null;
            }
        }

        /// <summary>
        /// The three layer methods move only the parent's z, via ZooUtils.MoveZ, to the named
        /// sorting value.
        /// </summary>
        public void ToSwapLayer()
        {
            ZooUtils.MoveZ(transform.parent, zooConst.SortingOrders.AboveSpecial);
        }

        public void ToDefaultLayer()
        {
            ZooUtils.MoveZ(transform.parent, zooConst.SortingOrders.Chess);
        }

        public void AboveAllLayer()
        {
            ZooUtils.MoveZ(transform.parent, zooConst.SortingOrders.AboveAll);
        }

        /// <summary>
        /// Starts a drop. It hides the buff during the move, keeps the callback and final cell,
        /// expands the path at wormholes, puts an entering piece at its spawn cell, then starts
        /// moving. dropPath must hold at least one cell, and it is changed in place and cleared
        /// when the drop ends.
        /// </summary>
        public void PathAnimation(List<BoardPos> dropPath, int dropIndex, int dropRowIndex, int dropColIndex, DropPathComplete completeCallback = null)
        {
            if (mSpecialBuff != null) {
                mSpecialBuff.SetActive(false);
            }
            mDropPathComplete = completeCallback;
            mLastBoardPos = dropPath[dropPath.Count - 1];
            CalcPathForWormHole(ref dropPath);
            ResetJustJointChessPosition(ref dropPath, dropIndex, dropRowIndex, dropColIndex);
            mDropPath = dropPath;
            UpdateChessPos(dropIndex);
        }

        /// <summary>
        /// Inserts an extra cell one row after each wormhole entry and one row before the following
        /// exit. Example: (2,3),(3,3)[in],(6,5)[out],(7,5) becomes
        /// (2,3),(3,3),(4,3),(5,5),(6,5),(7,5). An entry at the path's end gets no extra cell, and
        /// an exit gets one only after an entry was passed.
        /// </summary>
        private void CalcPathForWormHole(ref List<BoardPos> dropPath)
        {
            if (!Board.GetInstance.GetStaticLayer().HasWormHole) {
                return;
            }

            List<BoardPos> workList = new List<BoardPos>();
            bool passedWormHoleIn = false;
            for (int i = 0; i < dropPath.Count; i++) {
                BoardPos pathPos = dropPath[i];
                if (Board.GetInstance.GetStaticLayer().IsChessWormHoleIn(pathPos.m_Row, pathPos.m_Col)) {
                    workList.Add(pathPos);
                    if (i != dropPath.Count - 1) {
                        passedWormHoleIn = true;
                        workList.Add(new BoardPos(pathPos.m_Row + 1, pathPos.m_Col));
                    }
                } else if (Board.GetInstance.GetStaticLayer().IsChessWormHoleOut(pathPos.m_Row, pathPos.m_Col)) {
                    if (i != 0 && passedWormHoleIn) {
                        workList.Add(new BoardPos(pathPos.m_Row - 1, pathPos.m_Col));
                        passedWormHoleIn = false;
                    }
                    workList.Add(pathPos);
                } else {
                    workList.Add(pathPos);
                }
            }
            dropPath.Clear();
            dropPath.AddRange(workList);
            workList.Clear();
        }


        /// <summary>
        /// Only entering pieces (dropIndex &gt; 0) move. The parent's local x becomes the column
        /// and y becomes 7 minus the row, so row 2, column 4 gives (4, 5) with z kept. Pieces
        /// already on the board start from where they are.
        /// </summary>
        private void ResetJustJointChessPosition(ref List<BoardPos> dropPath, int dropIndex, int dropRowIndex, int dropColIndex)
        {
            if (dropIndex > 0) {
                Vector3 localPos = mChessObject.transform.localPosition;
                localPos.x = dropColIndex;
                localPos.y = 7 - dropRowIndex;
                mChessObject.transform.localPosition = localPos;
             }
        }
                
        /// <summary>
        /// Acts only when dropIndex is 0. It removes cells at or above the current row, and cells
        /// on the same row as the previous original entry. Example: current row 3, path
        /// (3,1),(4,1),(4,2),(5,2) leaves (4,1),(5,2).
        /// </summary>
        private void RemoveBackPath(List<BoardPos> dropPath, BoardPos currentPos, int dropIndex)
        {
            List<BoardPos> removedList = new List<BoardPos>();
            BoardPos preBoardPos = null;
            for (int i = 0; i < dropPath.Count; i++) {
                if (i > 0) {
                    preBoardPos = dropPath[i - 1];
                }
                BoardPos boardPos = dropPath[i];
                if (dropIndex == 0) {
                    if (boardPos.m_Row <= currentPos.m_Row) {
                        removedList.Add(boardPos);
                    } else if (preBoardPos != null && boardPos.m_Row == preBoardPos.m_Row) {
                        removedList.Add(boardPos);
                    }
                    
                }

            
            }

            foreach (BoardPos removedPos in removedList) {
                dropPath.Remove(removedPos);
            }
        }

        /// <summary>
        /// Reduces the path to the current cell, each cell where the step direction changes, and
        /// the last two cells; AddToPath drops cells above the current row and ones already listed.
        /// Example: from (2,0), path (3,0),(4,0),(5,0),(6,1),(7,1),(8,1) gives
        /// (2,0),(3,0),(5,0),(6,1),(7,1),(8,1), because lastDirection starts at zero.
        /// </summary>
        private void CalcPath(List<BoardPos> dropPath, int dropIndex)
        {
            BoardPos currentPos = BoardUtil.GetBoardPos(this.transform.parent.gameObject);
            RemoveBackPath(dropPath, currentPos, dropIndex);
            List<BoardPos> pathList = new List<BoardPos>();
            AddToPath(pathList, currentPos, currentPos);     
            Vector2 lastDirection = Vector2.zero;
            for (int i = 0; i < dropPath.Count; i++) {
                BoardPos currentBoardPos = dropPath[i];
                if (dropPath.Count == 1) {
                    AddToPath(pathList, currentBoardPos, currentPos);
                    break;
                }

                if (i == 0) {
                    continue;
                }
                BoardPos preBoardPos = dropPath[i - 1];
                if (i == dropPath.Count - 1) {
                    AddToPath(pathList, preBoardPos, currentPos);
                    AddToPath(pathList, currentBoardPos, currentPos);
                    break;
                }
                Vector2 currentDirection = new Vector2(currentBoardPos.m_Col - preBoardPos.m_Col, currentBoardPos.m_Row - preBoardPos.m_Row).normalized;
                if (lastDirection != currentDirection) {
                    AddToPath(pathList, preBoardPos, currentPos);
                }
                lastDirection = currentDirection;
            }
            mDropPath = pathList;
        }

        private void AddToPath(List<BoardPos> pathList, BoardPos pos, BoardPos currentPos)
        {
            if (pos.m_Row < currentPos.m_Row) {
                return;
            }
            if (pathList.Contains(pos)) {
                return;
            }
            pathList.Add(pos);
        }

        /// <summary>
        /// Turns cells into world points, turns the collider off so the moving piece ignores
        /// raycasts, and shows CrushMat during the move. The lambda runs from Update at the final
        /// point and undoes all of this, calls the drop callback, shows the buff and plays the drop
        /// animation (the up variant in Reverse).
        /// </summary>
        private void UpdateChessPos(int dropIndex)
        {
            if (mCollider != null) {
                mCollider.enabled = false;
            }
            List<Vector3> pathList = mDropPath.ConvertAll(boardPos => BoardUtil.GetChessPos(boardPos.m_Row, boardPos.m_Col));
            UpdateChessMat(CrushMat);
            MoveTo(mChessObject, pathList, dropIndex, () =>
            {
                if (this.mCollider != null) {
                    this.mCollider.enabled = true;
                }
                if (mDropPathComplete != null) {
                    mDropPathComplete(this.mLastBoardPos);
                }
                if (this.mSpecialBuff != null) {
                    this.mSpecialBuff.SetActive(true);
                }
                // The drop animation is limited to types MCT_0 through MCT_5, relying on the
                // enum's declaration order.
                if (MovingChess.GetMovingChessType() >= MovingChessType.MCT_0 && MovingChess.GetMovingChessType() <= MovingChessType.MCT_5) {
                    PlayAnim(zooGame.Reverse? zooConst.AnimNames.ChessDropUp : zooConst.AnimNames.ChessDrop);
                }
                mDropPath.Clear();
                UpdateChessMat(NormalMat);          
            });
        }

        /// <summary>
        /// Plays the crush look and recycles after ChessCrushTime, without the event, effect or
        /// dead state that Crush adds.
        /// </summary>
        public void CrushDelay()
        {
            UpdateChessMat(CrushMat);
            PlayAnim(zooConst.AnimNames.ChessCrush);
            Loom.QueueOnMainThread(() =>
            {
                RecycleThis();
            }, zooConst.LaterTimes.ChessCrushTime); 
        }

        /// <summary>
        /// Same timing as CrushDelay, but the current material is kept.
        /// </summary>
        public void RearrangeHide(){
            float chessCrushTime = zooConst.LaterTimes.ChessCrushTime;
            PlayAnim(zooConst.AnimNames.ChessCrush);
            Loom.QueueOnMainThread(() => {
                RecycleThis();
            }, chessCrushTime);
        }

        /// <summary>
        /// Fires the crushing event, then picks a pooled effect. Cross and thick-cross show
        /// attributes are tested before the general shockwave test, so they take precedence over
        /// it.
        /// </summary>
        public void Crush()
        {       
            zooGame.Instance.EventManager.ChessRealCrushing.Fire(MovingChess);
            UpdateChessMat(CrushMat);      
            float chessCrushTime = zooConst.LaterTimes.ChessCrushTime;
            float chessCrushRecyleTime = 0.5f;
            PlayAnim(zooConst.AnimNames.ChessCrush);

            // Line shockwaves change both delays; hurricanes below change only the effect delay,
            // which defaults to 0.5 s.
            if (MovingChess.IsHorizontalShockWave() || MovingChess.IsVerticalShockWave()) {
                chessCrushTime = zooConst.LaterTimes.ShockWaveCrushTime;
                chessCrushRecyleTime = zooConst.LaterTimes.ShockWaveCrushRecyleTime;
            }
            if (MovingChess.GetShowAttr() == MovingChessShowAttr.MCShow_CrossShockWave) {
                mCrushEffect = zooGame.Instance.PoolManager.CreateShockwaveCross();
            }
            else if (MovingChess.GetShowAttr() == MovingChessShowAttr.MCShow_ThickCrossShockWave) {
                mCrushEffect = zooGame.Instance.PoolManager.CreateShockwaveThick();
            }
            else if (MovingChess.IsShockWave()) {
                mCrushEffect = zooGame.Instance.PoolManager.CreateShockwave(MovingChess.GetAttr());
            } else if (MovingChess.IsHurricane()) {
                mCrushEffect = zooGame.Instance.PoolManager.CreateHurricanCrush();
                chessCrushRecyleTime = zooConst.LaterTimes.ShockWaveCrushRecyleTime;
            } else {
                mCrushEffect = zooGame.Instance.PoolManager.CreateCrushEffect();
            }
            if (mCrushEffect != null) {
                DisplayEffect(mCrushEffect);
            }
           
      
            // The two timers are independent: CrushComplete marks the piece dead and recycles it,
            // and RecycleEffect returns the effect on its own schedule.
            Loom.QueueOnMainThread(() =>
            {
                CrushComplete();
            }, chessCrushTime);

            Loom.QueueOnMainThread(() =>
            {
                RecycleEffect();
            }, chessCrushRecyleTime); 
        }

        private void RecycleEffect()
        {
            if (mCrushEffect != null) {
                mCrushEffect.Recycle();
                mCrushEffect = null;
            }
        }

        /// <summary>
        /// Hides the effect, moves it to the piece with z lowered by 1, then activates it again.
        /// </summary>
        private void DisplayEffect(GameObject effect)
        {
            if (effect != null) {
                effect.SetActive(false);
                Vector3 originPos = this.transform.parent.position;
                originPos.z -= 1;
                effect.transform.position = originPos;
                effect.SetActive(true);
            }
        }
        
        /// <summary>
        /// If a piece waits on this one, its wait count is lowered, and GasWaitComplete is called
        /// on it when the count reaches zero. Then this piece is marked dead and recycled.
        /// </summary>
        private void CrushComplete()
        {
            if (MovingChess.SomeOneWaitThis()) {
                MovingChess targetChess = MovingChess.GetWaitChess();
                if (targetChess != null) {
                    targetChess.ReduceWaitNum();
                    if (targetChess.GetWaitNum() == 0) {
                        targetChess.GasWaitComplete();
                    }
                }
            }
            MovingChess.SetState(ChessState.CS_Dead);
            RecycleThis();
        }

        /// <summary>
        /// Fires the crushing event and puts the gas piece into its waiting state; removal happens
        /// later in GasIsCrushing.
        /// </summary>
        public void GasCrush(DelayType delayType)
        {
            zooGame.Instance.EventManager.ChessRealCrushing.Fire(MovingChess);
            GasIsWaiting();
        }


        /// <summary>
        /// Shows the waiting effect at z - 2, copies the wait count and hides the render child. A
        /// count of zero crushes at once; otherwise each DeduceWaitingCrush call counts down.
        /// </summary>
        private void GasIsWaiting()
        {
            mGasWaiting = zooGame.Instance.PoolManager.CreateGasWaiting();
            mGasWaiting.transform.position = this.transform.parent.position + new Vector3(0, 0, -2);
            mGasWaitingNum = MovingChess.GetWaitNum();
            if (mRenderObject) {
                mRenderObject.SetActive(false);
            }
            if (mGasWaitingNum == 0) {
                GasIsCrushing();
            }
        }

        /// <summary>
        /// Slides the parent down 10 units over 5 seconds and then recycles it; the dead state is
        /// set after 0.5 s, well before the slide ends.
        /// </summary>
        public void Collect1Crush()
        {
            LeanTween.moveY(this.transform.parent.gameObject, this.transform.position.y - 10, 5).setOnComplete(RecycleThis);
            Loom.QueueOnMainThread(() =>
            {
                MovingChess.SetState(ChessState.CS_Dead);
            }, 0.5f);  
        }

        /// <summary>
        /// Clears any old buff and forces the shockwave or hurricane material. Both kinds show the
        /// same creation effect, recycled after 0.5 s, but only for their gas delay types. A new
        /// buff named SpecialBuffName is then parented under this object.
        /// </summary>
        public void DisplaySpecial(MovingChessAttr chessAttr, DelayType delayType = DelayType.DELAY_NONE)
        {
            mIsSpecial = true;

            RecyleSpecial();
        
            if (chessAttr == MovingChessAttr.CT_SpecialHorizontalShockWave ||
                chessAttr == MovingChessAttr.CT_SpecialVerticalShockWave) {
                UpdateChessMatForce(ShockwaveMat);  
                if (delayType == DelayType.DELAY_GAS2SHOCK_WAVE) {
                    GameObject createEffect = zooGame.Instance.PoolManager.CreateShockwaveCreate();
                    createEffect.transform.position = gameObject.transform.position;
                    ZooUtils.ReverseIfNeed(createEffect);
                    createEffect.SetActive(true);
                    Loom.QueueOnMainThread(() => {
                        createEffect.Recycle();
                    }, 0.5f);
                }           
            }
            if (chessAttr == MovingChessAttr.CT_SpecialHurricane) {
                UpdateChessMatForce(HurricanMat);

                if (delayType == DelayType.DELAY_GAS2HURRICANE) {
                    GameObject createEffect = zooGame.Instance.PoolManager.CreateShockwaveCreate();
                    createEffect.transform.position = gameObject.transform.position;
                    ZooUtils.ReverseIfNeed(createEffect);
                    createEffect.SetActive(true);
                    Loom.QueueOnMainThread(() => {
                        createEffect.Recycle();
                    }, 0.5f);
                }
            }

            mSpecialBuff = zooGame.Instance.PoolManager.CreateSpecialBuff(chessAttr);
            if (mSpecialBuff != null) {
                // The buff is inactive while it is reparented and placed at local zero, then
                // turned on.
                mSpecialBuff.SetActive(false);
                mSpecialBuff.transform.parent = this.transform;
                mSpecialBuff.transform.localPosition = Vector3.zero;
                mSpecialBuff.name = SpecialBuffName;
                mSpecialBuff.SetActive(true);
            }
        }
        
        /// <summary>
        /// Prepares the per-frame movement that Update runs. A null or empty list returns before
        /// mIsRunning is set, so onComplete is not called.
        /// </summary>
        public void MoveTo(GameObject target, List<Vector3> paths, int dropIndex, Action onComplete = null)
        {
            if (zooGame.Reverse) {
                mStartSpeed = 2;
                mAccSpeed = 10;
            }
            mUvChanged = false;
            if (paths == null || paths.Count < 1) {
                return;
            }
            // Buffers are reallocated for each move to match the mesh's current UV and vertex
            // counts.
            if (this.mMeshFilter != null) {
                mNewUvs = new Vector2[mMeshFilter.mesh.uv.Length];
                mNewVerticles = new Vector3[mMeshFilter.mesh.vertices.Length];
            }

            mDropIndex = dropIndex;
            mIsRunning = true;
            mStartPos = target.transform.position;
            mStartTime = Time.time;
            mTargetObject = target;
            mPathList.Clear();
            mPathList.AddRange(paths);
            mPathIndex = 0;
            // When the object already sits on the first path point, that point is skipped, so the
            // first leg never has zero length, unless it is the only point: Update then ends the
            // drop at once.
            if (mStartPos == mPathList[0] && mPathList.Count > 1) {
                mPathIndex = 1;
            }
            mTargetPos = mPathList[mPathIndex];
            mOnComplete = onComplete;
            HandleNewDropChess();
        }

        /// <summary>
        /// Only for entering pieces. It collapses the quad to zero height so the piece starts
        /// unseen, then scans backwards for the last drop point on the path. If none is found,
        /// mLastDropPointRow keeps its previous value.
        /// </summary>
        private void HandleNewDropChess()
        {
            if (mDropIndex <= 0) {
                return;
            }
            UpdateMeshUvs(1, 0, false);
            for (int i = mPathList.Count - 1; i >= 0; i--) {
                BoardPos pathPos = BoardUtil.GetBoardPos(mPathList[i]);
                if (Board.GetInstance.GetStaticLayer().IsChessDropPoint(pathPos.m_Row, pathPos.m_Col)) {
                    mLastDropPointRow = pathPos.m_Row;
                    break;
                }
            }
        }

        /// <summary>
        /// Each frame moves the target toward mTargetPos. Speed is mStartSpeed + mAccSpeed times
        /// the time since MoveTo, capped at 200; with the defaults, 0.5 s in gives 10 + 12 × 0.5 =
        /// 16 units per second.
        /// </summary>
        private void Update()
        {
            if (!mIsRunning) {
                return;
            }

            Vector3 targetNewPosition = mTargetObject.transform.position;
            // Fraction of the leg covered. A zero-length leg gives NaN, so the position equality
            // test catches that arrival.
            float covered = (targetNewPosition - mStartPos).magnitude / (mTargetPos - mStartPos).magnitude;
            if (covered >= 1.0f || mTargetPos == targetNewPosition) {
                ResetUVs();
                RotateTargetObject(0);
                mTargetObject.transform.position = mTargetPos;
                // On the last point the full quad is restored, movement stops and onComplete runs
                // once.
                if (mPathIndex >= mPathList.Count - 1) {
                    UpdateMeshUvs(1, 1, false);
                    mIsRunning = false;
                    if (mOnComplete != null) {
                        mOnComplete();
                    }
                    return;
                } else {
                    mPathIndex++;
                    mTargetPos = mPathList[mPathIndex];
                    mStartPos = mTargetObject.transform.position;
                    // After sinking into a wormhole entry, the next leg is skipped: the object
                    // jumps to the cell before the exit and targets the following point, so it
                    // rises out of the exit.
                    if (mPassWormHole) {
                        mPathIndex++;
                        mStartPos = mTargetPos;
                        mTargetObject.transform.position = mStartPos;
                        if (mPathIndex < mPathList.Count) {
                            mTargetPos = mPathList[mPathIndex];
                        }
                        mPassWormHole = false;
                        return;
                    }
                }
            }
            // Tilts only on a leg's first frame, while the object is still at the start: -45
            // degrees for rightward legs and 45 for leftward; vertical legs are not tilted.
            if (mTargetObject.transform.position == mStartPos) {
                var direction = (mTargetPos - mStartPos).normalized;
                if (direction.x > 0) {
                    RotateTargetObject(-45);
                } else if (direction.x < 0) {
                    RotateTargetObject(45);
                }
            }
            float currentSpeed = mStartSpeed + mAccSpeed * (Time.time - mStartTime);
            if (currentSpeed > 200) {
                currentSpeed = 200;
            }
            Vector3 moveStep = (mTargetPos - mStartPos).normalized * currentSpeed * Time.smoothDeltaTime;
            targetNewPosition += moveStep;
            var coveredAfterStep = (targetNewPosition - mStartPos).magnitude / (mTargetPos - mStartPos).magnitude;
            // On overshoot the final leg clamps fully to the target; other legs clamp only x, and
            // the next frame's coverage test snaps the rest.
            if (coveredAfterStep > 1) {
                ResetUVs();
                if (mPathIndex == mPathList.Count - 1) {
                    targetNewPosition = mTargetPos;
                } else {
                    targetNewPosition.x = mTargetPos.x;
                }
            }
            mTargetObject.transform.position = targetNewPosition;
            // CalcMeshUv ignores values above 1, so an overshooting frame leaves the mesh
            // unclipped.
            CalcMeshUv(coveredAfterStep);
        }

        private void ResetUVs()
        {
            if (mUvChanged) {
                UpdateMeshUvs(1, 1, mReverse);
                mReverse = false;
                mUvChanged = false;
            }
        }

        /// <summary>
        /// Clips the quad while the target is on a drop point or wormhole exit (rising out), or
        /// just below a wormhole entry (sinking in). The amount is the ceiling cell's y minus the
        /// object's local y; a ceiling at 5.0 and an object at 4.4 gives 0.6.
        /// </summary>
        private void CalcMeshUv(float cv)
        {
            BoardPos targetBoardPos = BoardUtil.GetBoardPos(mTargetObject);
            
            // Entering pieces skip clipping while their row number is below the last drop point's
            // row.
            if (mDropIndex > 0 && targetBoardPos.m_Row < mLastDropPointRow) {
                return;
            }

            if (cv > 1) {
                return;
            }

            bool isChessNormalDropPoint = Board.GetInstance.GetStaticLayer().IsChessDropPoint(targetBoardPos.m_Row, targetBoardPos.m_Col);
            bool isChessWormHoleOut = Board.GetInstance.GetStaticLayer().IsChessWormHoleOut(targetBoardPos.m_Row, targetBoardPos.m_Col);
            if (isChessNormalDropPoint || isChessWormHoleOut) {
                // Starting Check
                BoardPos ceilingBoardPos = BoardUtil.GetCeilingBoardPos(mTargetObject);
                Vector3 ceilingChessPos = BoardUtil.GetChessPos(ceilingBoardPos.m_Row, ceilingBoardPos.m_Col);
                mReverse = false;
                UpdateMeshUvs(1, ceilingChessPos.y - mTargetObject.transform.localPosition.y);
                RotateTargetObject(0);
            } else {
                // Ending Check
                BoardPos ceilingBoardPos = BoardUtil.GetCeilingBoardPos(mTargetObject);
                bool isCeilingWormHoleIn = Board.GetInstance.GetStaticLayer().IsChessWormHoleIn(ceilingBoardPos.m_Row, ceilingBoardPos.m_Col);
                if (isCeilingWormHoleIn) {
                    // Second Ending Check
                    Vector3 ceilingChessPos = BoardUtil.GetChessPos(ceilingBoardPos.m_Row, ceilingBoardPos.m_Col);
                    mReverse = true;
                    UpdateMeshUvs(1, ceilingChessPos.y - mTargetObject.transform.localPosition.y, true);
                    RotateTargetObject(0);                
                    // Makes Update skip the hidden leg between the entry and the exit.
                    mPassWormHole = true;
                } else {
                    // Outside these cells any leftover clip is undone.
                    ResetUVs();
                }
            }
        }

        /// <summary>
        /// Without upsideDown, mY is the height kept at one edge; with upsideDown, mY is cut away
        /// and 1 - mY is kept at the other edge. zooGame.Reverse mirrors which edge that is.
        /// </summary>
        private void UpdateMeshUvs(float x, float y, bool upsideDown = false)
        {               
            if (mMeshFilter == null) {
                return;
            }
            GetNewUvs(y, upsideDown);
            mMeshFilter.mesh.uv = mNewUvs;
            GetNewVerticles(y, upsideDown);
            mMeshFilter.mesh.vertices = mNewVerticles;
            mUvChanged = true;
        }

        /// <summary>
        /// UVs change together with the vertices, so the texture is cropped rather than squashed.
        /// Normal mode with mY = 0.6 gives v from 0 to 0.6 on vertices spanning y from -0.5 to 0.1.
        /// Indices 0 to 3 must be the quad corners in this order.
        /// </summary>
        private void GetNewUvs(float mY, bool upsideDown)
        {
            if (upsideDown) {
                if (zooGame.Reverse) {
                    this.mNewUvs[0] = new Vector2(0, 0);
                    this.mNewUvs[1] = new Vector2(1, 1 - mY);
                    this.mNewUvs[2] = new Vector2(1, 0);
                    this.mNewUvs[3] = new Vector2(0, 1 - mY);
                } else {
                    this.mNewUvs[0] = new Vector2(0, mY);
                    this.mNewUvs[1] = new Vector2(1, 1);
                    this.mNewUvs[2] = new Vector2(1, mY);
                    this.mNewUvs[3] = new Vector2(0, 1);
                }
            } else {
                if (zooGame.Reverse) {
                    this.mNewUvs[0] = new Vector2(0, 1 - mY);
                    this.mNewUvs[1] = new Vector2(1, 1);
                    this.mNewUvs[2] = new Vector2(1, 1 - mY);
                    this.mNewUvs[3] = new Vector2(0, 1);
                } else {
                    this.mNewUvs[0] = new Vector2(0, 0);
                    this.mNewUvs[1] = new Vector2(1, mY);
                    this.mNewUvs[2] = new Vector2(1, 0);
                    this.mNewUvs[3] = new Vector2(0, mY);
                }
            }
        }

        /// <summary>
        /// Vertex half of the clip: upside-down, non-reverse with mY = 0.6 spans y from 0.1 to 0.5,
        /// matching v from 0.6 to 1.
        /// </summary>
        private void GetNewVerticles(float mY, bool upsideDown)
        {
            if (upsideDown) {
                if (zooGame.Reverse) {
                    this.mNewVerticles[0] = new Vector3(-0.5f, -0.5f, 0);
                    this.mNewVerticles[1] = new Vector3(0.5f, 0.5f - mY, 0);
                    this.mNewVerticles[2] = new Vector3(0.5f, -0.5f, 0);
                    this.mNewVerticles[3] = new Vector3(-0.5f, 0.5f - mY, 0);
                } else {
                    this.mNewVerticles[0] = new Vector3(-0.5f, -0.5f + mY, 0);
                    this.mNewVerticles[1] = new Vector3(0.5f, 0.5f, 0);
                    this.mNewVerticles[2] = new Vector3(0.5f, -0.5f + mY, 0);
                    this.mNewVerticles[3] = new Vector3(-0.5f, 0.5f, 0);
                }
            } else {
                if (zooGame.Reverse) {
                    this.mNewVerticles[0] = new Vector3(-0.5f, 0.5f - mY, 0);
                    this.mNewVerticles[1] = new Vector3(0.5f, 0.5f, 0);
                    this.mNewVerticles[2] = new Vector3(0.5f, 0.5f - mY, 0);
                    this.mNewVerticles[3] = new Vector3(-0.5f, 0.5f, 0);
                } else {
                    this.mNewVerticles[0] = new Vector3(-0.5f, -0.5f, 0);
                    this.mNewVerticles[1] = new Vector3(0.5f, mY - 0.5f, 0);
                    this.mNewVerticles[2] = new Vector3(0.5f, -0.5f, 0);
                    this.mNewVerticles[3] = new Vector3(-0.5f, mY - 0.5f, 0);
                }
            }

           
        }    

        /// <summary>
        /// Sets an absolute local z rotation; Reverse adds 180, so 0 becomes 180 and -45 becomes
        /// 135.
        /// </summary>
        private void RotateTargetObject(float angle)
        {

            if (zooGame.Reverse) {
                angle += 180f;
            }
            mTargetObject.transform.localRotation = Quaternion.Euler(0, 0, angle);
        }

        /// <summary>
        /// Has no gas check, unlike PlayAnim; it needs the animator cached by Init.
        /// </summary>
        public void PlayGasAnim()
        {   
            mAnimator.enabled = true;
            mAnimator.Play(zooConst.AnimNames.Gas, 0, 0);
        }

        public void HideDisplay()
        {   
            mChessObject.SetActive(false);
        }

        /// <summary>
        /// Gas pieces restart their gas animation when shown again.
        /// </summary>
        public void Display()
        {
            mChessObject.SetActive(true);
            if (MovingChess.IsGas()) {
                PlayGasAnim();
            }
        }



        /// <summary>
        /// Draws a line from the piece returned by GetWaitChess to this one. The line starts with y
        /// scale 0, is turned so its up axis points here, and eases its y scale to the distance
        /// over GasLineTime. It returns early if that piece or its object is missing.
        /// </summary>
        public void CrushByGas()
        {
            if (MovingChess.GetWaitChess() == null ||
                MovingChess.GetWaitChess().ChessObject == null) {
                    return;
            }
            Vector3 startPos = MovingChess.GetWaitChess().ChessObject.transform.position;
            Vector3 thisPos = MovingChess.ChessObject.transform.position;

            GameObject flowLine = zooGame.Instance.PoolManager.CreateGasLine();
            float distance = (thisPos - startPos).magnitude;
            flowLine.transform.localScale = new Vector3(0.5f, 0, 1);
            Vector3 direction = thisPos - startPos;
            flowLine.transform.position = startPos + new Vector3(0, 0, -1);
            flowLine.transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
            LeanTween.scaleY(flowLine, distance, zooConst.LaterTimes.GasLineTime).setOnComplete(() => {
                GameObject gasChessBuff = zooGame.Instance.PoolManager.CreateGasChessBuff();
                gasChessBuff.transform.position = thisPos + new Vector3(0, 0, -0.1f);
                UpdateChessMat(SelectMat);
                // After ChessGasCrushingTime this piece crushes, the temporary objects are
                // recycled, and the gas piece's count drops through DeduceWaitingCrush.
                Loom.QueueOnMainThread(() => {
                    Crush();
                    gasChessBuff.Recycle();
                    flowLine.Recycle();
                    MovingChess tmpWaitChess = MovingChess.GetWaitChess();
                    if (tmpWaitChess != null) {
                        tmpWaitChess.ChessComp.DeduceWaitingCrush();
                    }
                    zooGame.Instance.EventManager.SoundEvents.ChessCrush.Fire(1);
                }, zooConst.LaterTimes.ChessGasCrushingTime);        
            }).setEase(LeanTweenType.easeInCubic);
        }

        /// <summary>
        /// The crush starts only when the count reaches exactly zero; a count already at zero goes
        /// negative without starting it again.
        /// </summary>
        private void DeduceWaitingCrush()
        {
            mGasWaitingNum--;
            if (mGasWaitingNum == 0) {
                GasIsCrushing();
            }
        }

        /// <summary>
        /// Replaces the waiting effect with the crushing effect at z - 2, then after 0.3 s resets
        /// the count, marks the piece dead and recycles it.
        /// </summary>
        private void GasIsCrushing()
        {
            if (IsCrushed) {
                return;
            }
            if (mGasWaiting != null) {
                mGasWaiting.Recycle();
            }
            GameObject gasCrushing = zooGame.Instance.PoolManager.CreateGasCrushing();
            gasCrushing.transform.position = this.transform.parent.position + new Vector3(0, 0, -2);
            LaterAction(() => {
                mGasWaitingNum = 0;
                gasCrushing.Recycle();
                MovingChess.SetState(ChessState.CS_Dead);

                RecycleThis();            
            }, 0.3f);
        }

        /// <summary>
        /// Uses a coroutine on this component, unlike the Loom delays elsewhere, so it stops if
        /// this object is deactivated first.
        /// </summary>
        private void LaterAction(Action action, float time)
        {
            StartCoroutine(LaterActionReal(action, time));
        }

        private IEnumerator LaterActionReal(Action action, float time)
        {
            yield return new WaitForSeconds(time);
            if (action != null) action();
        }

        public void GasWaitComplete() {
            GasIsCrushing();
        }

        public void DisplayHint(bool display = true) {
        }
    }
}
