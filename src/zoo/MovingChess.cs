/*
 * Holds the logical state of one board piece (type, attribute, join pack, state, current and
 * destination grid, drop path) and pairs it with a Unity GameObject whose Chess component it
 * drives and mirrors into debug fields. Init places the piece and then does one of three things:
 * instances a pooled object, replaces the object for gas, or re-initialises the existing one.
 * InitChessRes must have run before that. A drop is built with AddPathPoint; PathAnimation plays
 * it and, on landing, resets grid, path and direction and sets the state to Stable. SetAttr and
 * SetState raise events on zooGame's event manager, and Crush picks the component's crush routine
 * from the collect and gas settings.
 */
using UnityEngine;
using System.Collections.Generic;

namespace zoo {
public class MovingChess
{
	/// <summary>
	/// Starts the piece as an unplaced placeholder: ids -1, grid (-1,-1), no type or attribute. No
	/// component exists yet, so the setters skip their debug mirroring, though SetAttr still fires
	/// ChessmanStateChanged.
	/// </summary>
	public MovingChess()
	{
		m_GenerateId = -1;
		m_PatchId = -1;
		m_Join = 0;
		SetMovingChessType(MovingChessType.MCT_None);
		SetAttr(MovingChessAttr.CT_None);
		SetCurGrid(-1, -1);
		SetDistGrid(-1, -1, true);
		m_State = ChessState.CS_None;
		m_Direction = WalkDirection.WD_NONE;
		m_bDelateCrush = false;
	}

	/// <summary>
	/// Resets the logical fields to a stable piece at (row, col) and then gives it a visible
	/// object: a fresh pooled instance when none exists, a recycled-and-replaced gas instance when
	/// the new attribute is gas, otherwise the existing object re-initialised in place.
	/// </summary>
	public void Init( int row, int col, MovingChessType type, MovingChessAttr attr)
	{
		m_GenerateId = -1;
		m_PatchId = -1;
		m_Join = 0;
		SetMovingChessType(type);
		SetAttr(attr);
		SetCurGrid(row, col);
		SetDistGrid(row, col, true);
		m_State = ChessState.CS_Stable;
		m_Direction = WalkDirection.WD_NONE;

		if (chessObject == null) {
			InstanceChessObject( row,  col,  type);
		}
		else {
			// IsGas reads the attribute just stored by SetAttr above, so this branch follows the
			// new attr, not the previous one.
			if (IsGas()) {
				this.mChessComp.RecycleThis();
				InstanceChessObject(GetCurGrid().m_Row, GetCurGrid().m_Col,MovingChessType.MCT_SpecialGas);
			} else {
				InitChessComponent(row, col, type, attr);
			}
		}
	}

	/// <summary>
	/// Links the Chess component found under chessObject back to this piece and copies the current
	/// values into its debug fields; shock waves and hurricanes show their special look at once
	/// with no delay.
	/// </summary>
	void InitChessComponent( int row, int col, MovingChessType type, MovingChessAttr attr) {
		mChessComp = chessObject.GetComponentInChildren<Chess>();
		mChessComp.Init ();
		mChessComp.MovingChess = this;

		if (IsShockWave () || IsHurricane ()) {
			mChessComp.DisplaySpecial( GetAttr(), DelayType.DELAY_NONE);
		}
		
		mChessComp.AttrDebug = attr;
		mChessComp.ChessTypeDebug = type;
		mChessComp.JoinDebug = m_Join;
		mChessComp.CurRowDebug = row;
		mChessComp.CurColDebug = col;
	}

	/// <summary>
	/// Collect1 pieces come from the collect pool and every other type from the chess pool;
	/// sChessRoot must already be set by InitChessRes.
	/// </summary>
	void InstanceChessObject(int row, int col, MovingChessType type) {
		if(type == MovingChessType.MCT_COLLECT1) {
			chessObject = zooGame.Instance.GetCollectInstance( type);
		} else {
			chessObject = zooGame.Instance.GetChessInstance (type);
		}
		chessObject.transform.localPosition = BoardUtil.GetChessPos(row, col);
		chessObject.transform.parent = sChessRoot.transform;
		ZooUtils.ReverseIfNeed(chessObject);

		InitChessComponent (row, col, type, GetAttr ());
	}

	public int DropRowIndex {
		get;
		set;
	}
	public int DropColIndex {
		get;
		set;
	}
	private int m_DropPointGenerateIndex;

	/// <summary>
	/// Must run before any piece is instanced, because InstanceChessObject parents each new object
	/// under the root found here.
	/// </summary>
	public static void InitChessRes() {
		sChessRoot = GameObject.Find (zooConst.MovingChessRoot);
	}
	
	public GameObject ChessObject {
		get{return chessObject;}
	}

	public Chess ChessComp {
		get { return mChessComp; }
	}

	public void SetAttr( MovingChessAttr attr)
	{
		m_Attr = attr;
		if (mChessComp != null) {
			mChessComp.AttrDebug = attr;
		}
		zooGame.Instance.EventManager.ChessmanStateChanged.Fire(this);
	}

	public MovingChessAttr GetAttr()
	{
		return m_Attr;
	}

	public MovingChessType GetMovingChessType()
	{
		return m_Type;
	}

	public void SetMovingChessType( MovingChessType type)
	{
		m_Type = type;
		if (mChessComp != null) {
			mChessComp.ChessTypeDebug = type;
		}
	}

	/// <summary>
	/// Also renames the GameObject to the id, so chessObject must exist before this is called.
	/// </summary>
	public void SetGenerateID( int Id)
	{
		m_GenerateId = Id;	
		chessObject.name = Id+string.Empty;
	}
		
	public int GetGenarateID()
	{
		return m_GenerateId;
	}

	public void SetPatchID( int Id)
	{
		m_PatchId = Id;
	}

	public int GetPatchID()
	{
		return m_PatchId;
	}

	/// <summary>
	/// BoardPos is a class (the drop path mutates list elements in place), so this keeps the
	/// caller's object; the int overload later writes into that same shared object.
	/// </summary>
	public void SetCurGrid( BoardPos pos)
	{
		m_CurPos = pos;
		if (mChessComp != null) {
			mChessComp.CurRowDebug = pos.m_Row;
			mChessComp.CurColDebug = pos.m_Col;
		}
	}

	public void SetCurGrid( int row, int col)
	{
		m_CurPos.m_Row = row;
		m_CurPos.m_Col = col;
		if (mChessComp != null) {
			mChessComp.CurRowDebug = row;
			mChessComp.CurColDebug = col;
		}
	}

	/// <summary>
	/// Returns the live position object; writing its fields moves this piece's logical position
	/// without updating the debug mirror.
	/// </summary>
	public BoardPos GetCurGrid()
	{
		return m_CurPos;
	}

	public void SetDistGrid( BoardPos pos)
	{
		m_DstPos = pos;
	}

	/// <summary>
	/// Writes into the existing object's fields rather than replacing it, so a BoardPos earlier
	/// passed to SetDistGrid(BoardPos) changes too.
	/// </summary>
	public void SetDistGrid( int row, int col, bool bWalker = true)
	{
		if (m_DstPos.m_Row != row || m_DstPos.m_Col != col) {
			m_DstPos.m_Row = row;
			m_DstPos.m_Col = col;
		}
	}

	public BoardPos GetDistGrid()
	{
		return m_DstPos;
	}

	/// <summary>
	/// 0 means the piece belongs to no match; MarkGridChessJoin treats any value above 0 as joined.
	/// </summary>
	public void SetJoin( int JoinPack)
	{
		m_Join = JoinPack;
		if (mChessComp != null) {
			mChessComp.JoinDebug = JoinPack;
		}
	}

	public int GetJoin()
	{
		return m_Join;
	}
	
	public bool GetNeedAJust() 
	{
		return m_bNeedAjust;
	}
	
	public void SetNeedAjust( bool needAjust)
	{
		m_bNeedAjust = needAjust;
	}
	
	public bool GetJustDrop()
	{
		return m_bJustDrop;
	}

	public void SetJustDrop( bool bDrop)
	{
		m_bJustDrop = bDrop;
	}

	/// <summary>
	/// Relies on enum order: true for every attribute from CT_SpecialVerticalShockWave through
	/// CT_SpecialGas inclusive.
	/// </summary>
	public bool IsSpecialChess()
	{
		MovingChessAttr attr = GetAttr();
		if( attr >= MovingChessAttr.CT_SpecialVerticalShockWave && 
		   attr <= MovingChessAttr.CT_SpecialGas)
		{
			return true;
		}
		
		return false;
	}

	public bool IsShockWave() {
		return IsVerticalShockWave () || IsHorizontalShockWave ();
	}

	public bool IsVerticalShockWave() {
		return GetAttr () == MovingChessAttr.CT_SpecialVerticalShockWave;
	}

	public bool IsHorizontalShockWave() {
		return GetAttr () == MovingChessAttr.CT_SpecialHorizontalShockWave;
	}

	/// <summary>
	/// Cross variants are read from the show attribute, not from m_Attr.
	/// </summary>
	public bool IsCrossShockWave() {
		return GetShowAttr () == MovingChessShowAttr.MCShow_CrossShockWave;
	}

	public bool IsThickCrossShockWave() {
		return GetShowAttr () == MovingChessShowAttr.MCShow_ThickCrossShockWave;
	}

	public void AddPathPoint( BoardPos boardPos)
	{
		m_DropPath.Add(boardPos);
	}

	public void SetDropIndex( int dropIndex)
	{
		m_DropPointGenerateIndex = dropIndex;
	}
	
	public int GetDropIndex()
	{
		return m_DropPointGenerateIndex;
	}
		
	public ChessState GetState()
	{
		return m_State;
	}

	/// <summary>
	/// Nothing happens when the state is unchanged, so no event repeats. On a change, LastpangCrush
	/// fires before ChessmanStateChanged and ChessChessmanDead after it. The mChessComp test uses
	/// Unity's object truth check, false when missing or destroyed.
	/// </summary>
	public void SetState( ChessState chessState)
	{
		if (m_State != chessState) {
			m_State = chessState;
			if (mChessComp) {
				mChessComp.StateDebug = chessState;
			}
			
			if (chessState == ChessState.CS_LastpangCrush) {
				zooGame.Instance.EventManager.LastpangCrush.Fire();
			}
			zooGame.Instance.EventManager.ChessmanStateChanged.Fire(this);
			if (chessState == ChessState.CS_Dead) {
				zooGame.Instance.EventManager.ChessChessmanDead.Fire(this);
			}
		}
	}

	public void SetDirection( WalkDirection walkDirection)
	{
		m_Direction = walkDirection;
	}

	public int GetDropDepth()
	{
		return m_DropPath.Count;
	}
	
	public List<BoardPos> GetDropPath()
	{
		return m_DropPath;
	}

	public bool WasActive() 
	{
		return false;
	}

	public bool WasStable() 
	{
		return true;
	}

	public bool GetDelayCrush() {
		return m_bDelateCrush;
	}

	/// <summary>
	/// mChessComp must already exist here.
	/// </summary>
	public void SetDelayCrush( bool delayCrush) {
		m_bDelateCrush = delayCrush;
		mChessComp.DelayCrushDebug = delayCrush;
	}

	/// <summary>
	/// Checked in order: collect1 pieces first; then a piece whose crush type is gas, which crushes
	/// plainly when no wait chess is set and through CrushByGas when one is; then a gas piece
	/// itself, which passes delayType to GasCrush. Example: a normal piece given
	/// SetCrushType(MCT_SpecialGas) with a wait chess set goes to CrushByGas.
	/// </summary>
	public void Crush( DelayType delayType = DelayType.DELAY_NONE) {
		if (IsCollect1 ()) {
			mChessComp.Collect1Crush ();
		} else {
			if (GetCrushType () == MovingChessType.MCT_SpecialGas) {
				if (GetWaitChess () == null) {
					mChessComp.Crush ();
				} else {
					mChessComp.CrushByGas ();
				}
			} else if (GetMovingChessType () == MovingChessType.MCT_SpecialGas) {
				mChessComp.GasCrush(delayType);
			} else if(delayType == DelayType.DELAY_GAS2SHOCK_WAVE || delayType == DelayType.DELAY_GAS2HURRICANE) {
				mChessComp.Crush();
			} else {
				mChessComp.Crush ();
			}
		}
	}
	
    public void UpdatePos(Vector3 chessPos)
    {
        chessObject.transform.localPosition = chessPos;
    }

	/// <summary>
	/// Hands the live drop path and drop-start indices to the component. When it reports the
	/// landing cell, the piece takes it as both current and destination grid, zeroes the drop
	/// index, empties the path, clears direction and becomes Stable (firing state events) before
	/// eachComplete runs.
	/// </summary>
	public void PathAnimation(zooEventManager.EventCallback eachComplete = null)
	{
		List<BoardPos> pathPointList = GetDropPath();
		mChessComp.PathAnimation(pathPointList, GetDropIndex(), DropRowIndex, DropColIndex, (BoardPos boardPos) =>
		{	
			SetCurGrid(boardPos.m_Row, boardPos.m_Col);
			SetDistGrid(boardPos.m_Row, boardPos.m_Col, true);
			SetDropIndex(0);
			ClearDropPath();
			SetDirection(WalkDirection.WD_NONE);
			SetState(ChessState.CS_Stable);

			if(eachComplete != null)
			{
				eachComplete();
			}
		});
	}

	private void DropEndAnimation() 
	{
	}

	public void ClearDropPath()
	{
		m_DropPath.Clear();
	}

	/// <summary>
	/// Rewrites the first path point in place; because points are shared objects, any holder of
	/// that BoardPos sees the change. An empty path is left alone.
	/// </summary>
	public void ChangeStartPoint( int row, int col) {
		if (m_DropPath.Count > 0) {
			m_DropPath[0].m_Row = row;
			m_DropPath[0].m_Col = col;
		}
	}

	public void ChangeStartPoint() {
		if (m_DropPath.Count > 0) {
			m_DropPath [0].m_Row = DropRowIndex;
			m_DropPath [0].m_Col = DropColIndex;
		}
	}

	/// <summary>
	/// Fetches the component lazily when needed. Turning into gas swaps the whole object: the old
	/// one is recycled and a gas instance is created at the current grid.
	/// </summary>
	public void DisplaySpecial( MovingChessAttr chessAttr, DelayType delayType = DelayType.DELAY_NONE) {
		if (mChessComp == null) {
			mChessComp = chessObject.GetComponentInChildren<Chess> ();
		}
		
		if( chessAttr == MovingChessAttr.CT_SpecialGas) {
			mChessComp.RecycleThis ();
			InstanceChessObject (GetCurGrid ().m_Row, GetCurGrid ().m_Col, MovingChessType.MCT_SpecialGas);
		} else {
			mChessComp.DisplaySpecial (chessAttr, delayType);
		}
	}

	public void DisplaySpecial() {
		DisplaySpecial (GetAttr (), DelayType.DELAY_NONE);
	}

	public bool IsHurricane() {
		return GetAttr () == MovingChessAttr.CT_SpecialHurricane;
	}

	public bool IsGas()
	{
		return GetAttr () == MovingChessAttr.CT_SpecialGas;
	}

	public bool IsCollect1()
	{
		return GetAttr () == MovingChessAttr.CT_COLLECT1;
	}
	
	public bool IsGas2Normal() {
		return GetShowAttr () == MovingChessShowAttr.MCShow_Gas2Normal;
	}
	
	public bool IsGas2Gas() {
		return GetShowAttr () == MovingChessShowAttr.MCShow_Gas2Gas;
	}
	
	public bool IsGas2Special() {
		return GetShowAttr () == MovingChessShowAttr.MCShow_Gas2Special;
	}

	public void SetShowAttr( MovingChessShowAttr iAttr) {
		m_ShowAttr = iAttr;
	}

	public MovingChessShowAttr GetShowAttr() {
		return m_ShowAttr;
	}

	public void SetCrushType( MovingChessType type) {
		m_CrushType = type;
	}
	
	public MovingChessType GetCrushType()
	{
		return m_CrushType;
	}

	/// <summary>
	/// Crush checks this link to choose CrushByGas over a plain crush.
	/// </summary>
	public void WaitThisChess( MovingChess waitChess) {
		mWaitChess = waitChess;
	}

	/// <summary>
	/// m_iWaitNum counts how many animations are being waited on; it has no lower bound, so calls
	/// to add and reduce must pair up.
	/// </summary>
	public int GetWaitNum() {
		return m_iWaitNum;
	}

	public void AdditionWaitNum() {
		m_iWaitNum++;
	}
	
	public void ReduceWaitNum() {
		m_iWaitNum--;
	}

	public bool SomeOneWaitThis() {
		if (mWaitChess != null) {
			return true;
		}
		return false;
	}

	public MovingChess GetWaitChess() {
		return mWaitChess;
	}

	public void Refresh( DelayType delayType = DelayType.DELAY_NONE) {
		DisplaySpecial (GetAttr (),delayType);
	}

	public void GasWaitComplete() {
		mChessComp.GasWaitComplete ();
	}

	public void DisplayHint(bool display = true) {
		mChessComp.DisplayHint (display);
	}

	private int m_Join;
	private MovingChessAttr m_Attr;
	private MovingChessType m_Type;
	private int m_GenerateId;
	private int m_PatchId;
	private MovingChessShowAttr m_ShowAttr;
	private ChessState m_State;      //移动棋子的状态，交换还是下落
	private WalkDirection m_Direction;
	private BoardPos m_CurPos 	= new BoardPos( -1, -1);
	private BoardPos m_DstPos 	= new BoardPos( -1, -1);
	private bool m_bNeedAjust;        //出块点排序
	private bool m_bJustDrop;        //调整后立即下落
	/// <summary>
	/// Readonly and only ever cleared, so the list handed to the component by PathAnimation stays
	/// the same object.
	/// </summary>
	private readonly List<BoardPos> m_DropPath = new List<BoardPos>();
	private static GameObject sChessRoot;
	private Chess mChessComp;
	private GameObject chessObject;
	private MovingChessType m_CrushType;
	private int m_iWaitNum;
  	private MovingChess mWaitChess;
	private bool m_bDelateCrush;
}
}
