/*
 * Keeps one MovingChessData record per board cell in a row-major list (cell (r, c) at index
 * r*m_Col+c), together with resolve packs: the groups of cells a match will clear, keyed by pack
 * id. Init first creates the records with Construct, then fills types and attributes from stage
 * data. During matching, MarkGridChessJoin sets or clears a piece's join and adds or removes its
 * ResolveData. GetResolveDatas hands the packs out, and ClearResolvePacks resets them and the pack
 * counter. Setters keep each record's type and attribute in step with the piece it holds, forcing
 * gas onto both.
 */
using UnityEngine;
using System.Collections.Generic;

namespace zoo {
/// <summary>
/// Per-cell record: the piece there, if any, plus the type and attribute the cell holds even
/// without a piece object; bNeedRearrange starts true.
/// </summary>
public class MovingChessData
{
	public MovingChessData() {}
	public MovingChess movingChess;
	public MovingChessType type = MovingChessType.MCT_None;
	public int passingCount;
    public bool obliqueDrop;
	public MovingChessAttr attr = MovingChessAttr.CT_None;
	public bool bNeedRearrange = true;
}

public class MovingLayer : BaseLayer
{
	public MovingLayer () : base()
	{
	}

	public List<MovingChessType> ResolveChessList
    {
		get { return m_ResolveChessList; }
    }

	public void Init( BoardData boardData){
		Construct();
        GenerateChess(boardData);
	}

	/// <summary>
	/// Creates one record per cell in row-major order, each starting as MCT_RANDOM, in both the
	/// live list and the back list. Records are appended, so lookups by row*m_Col+col assume the
	/// lists started empty.
	/// </summary>
	public void Construct() {
		for (int i = 0; i < m_Row; i++)
		{
			for (int j = 0; j<m_Col; j++)
			{
				MovingChessData mvData = new MovingChessData();
				mvData.type = MovingChessType.MCT_RANDOM;
				m_MovingDataList.Add(mvData);
				
				MovingChessData backMvData = new MovingChessData();
				backMvData.type = MovingChessType.MCT_RANDOM;
				m_BackMovingDataList.Add(backMvData);
			}
		}
	}

	/// <summary>
	/// Walks every stage entry of every cell; a later entry can overwrite what an earlier one set
	/// for the same cell, so the last matching entry wins.
	/// </summary>
	private void GenerateChess(BoardData sbd)
	{
		StaticLayer staticLayer = Board.GetInstance.GetStaticLayer();
        for (int i = 0; i < m_Row; i++)
		{
			for (int j = 0; j<m_Col; j++) {
				List<StageChessAttr> chessDataList = sbd.m_ChessDataList[i * m_Col + j].ChessAttrAry;
				for (int k = 0; k < chessDataList.Count; k++){
					StageChessAttr chessData = chessDataList[k];
					// Box cells are cleared here without skipping the entry, so the same entry is
					// still evaluated below and may refill the cell.
					if( staticLayer.IsChessBox( i, j) || staticLayer.IsSecondBloodChessBox( i, j)) {
						SetChessType(i, j, MovingChessType.MCT_None, MovingChessAttr.CT_None);
					}
					if (chessData.chesstype == StageChessType.Chess_Blank) {  //空格子不掉落棋子
						SetChessType(i, j, MovingChessType.MCT_None, MovingChessAttr.CT_None);
						continue;
					}

					if (chessData.chesstype == StageChessType.Chess_Box) { //水果容器
						SetChessType(i, j, MovingChessType.MCT_None, MovingChessAttr.CT_None);
						continue;
					}
					
					// val1 is read as the attribute, but only the coloured-piece branch uses it.
					MovingChessAttr chessAttr = (MovingChessAttr)chessData.val1;
					// Relies on Chess_Red..Chess_Blue lining up with the first six MovingChessType
					// values: Chess_Brown maps to type 3.
					if( chessData.chesstype >= (StageChessType.Chess_Red) && chessData.chesstype <= (StageChessType.Chess_Blue) ) {
						//普通棋子
						MovingChessType chessType = (MovingChessType)(chessData.chesstype - (StageChessType.Chess_Red));
						// Any stage type matched by none of these branches leaves the cell's
						// record as it was.
						SetChessType(i, j, chessType, chessAttr);
					} else if (chessData.chesstype == StageChessType.Chess_Ghost) {
						//幽灵大便
						SetChessType(i, j, MovingChessType.MCT_SpecialGas, MovingChessAttr.CT_SpecialGas);
					} else if( chessData.chesstype == StageChessType.Chess_Normal && chessData.val1 > 0) {
						//空格子
						SetChessType(i, j, MovingChessType.MCT_EMPTY, MovingChessAttr.CT_None);
					}
                    else if (chessData.chesstype == StageChessType.Chess_Collect1) {
                        SetChessType(i, j, MovingChessType.MCT_COLLECT1, MovingChessAttr.CT_COLLECT1);
                    }
				}
            }
		}
	}
	
	/// <summary>
	/// Returns null for any coordinate off the grid, so callers can probe neighbours without their
	/// own bounds checks.
	/// </summary>
	public MovingChessData GetChessData( int row, int col )
	{
		if( row >= m_Row || col >= m_Col ||
			row < 0 || col < 0) {
			return null;
		}
		return m_MovingDataList[ row*m_Col + col];
	}
	
	private MovingChessType GetChessType(int row, int col) {
		if (m_MovingDataList.Count > 0 && row < m_Row && col < m_Col &&
			row >= 0 && col >= 0) {
			return m_MovingDataList[row * m_Col + col].type;
		}
		return MovingChessType.MCT_None;
	}
	
	/// <summary>
	/// Gas wins: if either the type or the attribute is gas, both are forced to gas on the record
	/// and on the piece. Example: (MCT_EMPTY, CT_SpecialGas) stores (MCT_SpecialGas,
	/// CT_SpecialGas). For gas the piece receives SetAttr twice, so its state-change event fires
	/// twice.
	/// </summary>
	public void SetChessType(int row, int col, MovingChessType type, MovingChessAttr attr)
	{
		if (row < m_Row && row >= 0 && col < m_Col && col >= 0) {
			MovingChessData movingChessData = GetChessData(row, col);
			if(movingChessData != null) {
				movingChessData.type = type;
				movingChessData.attr = attr;
				if( type == MovingChessType.MCT_SpecialGas || attr == MovingChessAttr.CT_SpecialGas) {
					movingChessData.type = MovingChessType.MCT_SpecialGas;
					movingChessData.attr = MovingChessAttr.CT_SpecialGas;
				}
                MovingChess chess = movingChessData.movingChess;
				if( chess != null) {
					chess.SetMovingChessType(type);
					chess.SetAttr(attr);
					if( type == MovingChessType.MCT_SpecialGas || attr == MovingChessAttr.CT_SpecialGas) {
						chess.SetMovingChessType(MovingChessType.MCT_SpecialGas);
						chess.SetAttr(MovingChessAttr.CT_SpecialGas);
					}
				}
			}
		}
	}

	/// <summary>
	/// Swaps the two whole records, piece reference, passing count and flags included; the pieces'
	/// own current and destination grids are not touched. Returns false when either cell is off the
	/// grid.
	/// </summary>
	public bool ExchangeChessData(int row, int col, int otherRow, int otherCol)
	{
		MovingChessData movingChessData = GetChessData(row, col);
		MovingChessData otherChessData = GetChessData(otherRow, otherCol);
		
		if( movingChessData == null || otherChessData == null) {
			return false;
		}
		
		MovingChessData temp = movingChessData;
		m_MovingDataList[row*m_Col + col] =  m_MovingDataList[otherRow*m_Col + otherCol];
		m_MovingDataList[otherRow*m_Col + otherCol] = temp;

		return true;
	}

	/// <summary>
	/// No bounds check: coordinates must lie inside the grid.
	/// </summary>
	public void SetPassingCount(int row, int col, int count)
	{
		m_MovingDataList[row * m_Col + col].passingCount = count;
	}

	public int GetPassingCount(int row, int col)
	{
		return m_MovingDataList[row * m_Col + col].passingCount;
	}
	
	public bool InsideLayer(int row, int col) {
		if (row >= 0 && row < m_Row && col >= 0 && col < m_Col) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Marks (bCrush) or unmarks a cell's piece as part of a match. Marking is refused when the
	/// piece already has a join, unmarking when it has none, and collect1 pieces never join. A
	/// negative PackId changes only the join, with no resolve bookkeeping. Example: PackId 3,
	/// bCrush, join 0 adds a ResolveData for the cell to pack 3 and sets the join to JoinPackId.
	/// </summary>
	public bool MarkGridChessJoin( int PackId, int JoinPackId, int row, int col, bool bCrush)
	{
		MovingChessData movingChessData = GetChessData(row, col);
		if (movingChessData == null) return false;
		
		MovingChess movingChess = movingChessData.movingChess;
		if (movingChess == null) return false;
		
		if (bCrush && movingChess.GetJoin() > 0 || !bCrush && movingChess.GetJoin() == 0) 
		{
			return false;
		}

        if(movingChess.IsCollect1())
        {
            return false;
        }
		
		if (PackId >= 0)
		{
			if (bCrush) {
				AdditionResolveDatas(PackId, row, col, movingChess.GetMovingChessType(), movingChess.GetAttr());
			} else {
				ReduceResolveDatas(PackId, row, col);
			}
		}
		
		if(!bCrush)
		{
			movingChess.SetJoin(0);
		} else
		{
			movingChess.SetJoin(JoinPackId);
		}
		
		return true;
	}
	
	/// <summary>
	/// An unset attribute falls back to the piece's own attribute before mapping to a ComputeType;
	/// attributes with no case leave m_Type at its default. The type is also appended to
	/// ResolveChessList, which ReduceResolveDatas does not undo.
	/// </summary>
	public override void AdditionResolveDatas(int PackId, int row, int col, MovingChessType type, MovingChessAttr attr) //type mvChess
	{
		if (attr == MovingChessAttr.CT_None) {
			MovingChess chess = GetChess (row, col);
			if (chess != null) {
				attr = chess.GetAttr();
			}
		}
		ResolveData data = new ResolveData();
		data.m_Row = row;
		data.m_Col = col;
		data.m_ChessType = type;
		switch (attr) {
		case MovingChessAttr.CT_NormalUnit:
			data.m_Type = ComputeType.NormalUnit;
			break;
		case MovingChessAttr.CT_SpecialVerticalShockWave:
			data.m_Type = ComputeType.SpecialVerticalShockWave;
			break;
		case MovingChessAttr.CT_SpecialHorizontalShockWave:
			data.m_Type = ComputeType.SpecialHorizontalShockWave;
			break;
		case MovingChessAttr.CT_SpecialHurricane:
			data.m_Type = ComputeType.SpecialHurricane;
			break;
		case MovingChessAttr.CT_SpecialGas:
			data.m_Type = ComputeType.SpecialGas;
			break;

		case MovingChessAttr.CT_COLLECT1:
			data.m_Type = ComputeType.COLLECT1;
			break;

		case MovingChessAttr.CT_COLLECT2:
			data.m_Type = ComputeType.COLLECT2;
			break;
		default:
			break;
		}

		if (m_ResolvePacks.ContainsKey(PackId))
		{
			List<ResolveData> listRD = m_ResolvePacks[PackId];
			listRD.Add(data);
		}
		else
		{
			List<ResolveData> listRD = new List<ResolveData>();
			listRD.Add(data);
			m_ResolvePacks[PackId] = listRD;
		}

        m_ResolveChessList.Add(type);
	}
	
	/// <summary>
	/// Removes only the first entry for the cell. The break right after Remove is needed, since
	/// continuing a foreach over a List after changing it throws InvalidOperationException.
	/// </summary>
	public void ReduceResolveDatas(int PackId, int row, int col)
	{
		if (m_ResolvePacks.ContainsKey(PackId))
		{
			List<ResolveData> listRD = m_ResolvePacks[PackId];
			foreach (ResolveData item in listRD) {
			    if (item.m_Row == row && item.m_Col == col) {
				       m_ResolvePacks[PackId].Remove(item);
				       break;
			    }
		    }
		}
	}
	
	/// <summary>
	/// Returns the live dictionary, which ClearResolvePacks empties.
	/// </summary>
	public override Dictionary<int, List<ResolveData>> GetResolveDatas()
	{
		return m_ResolvePacks;
	}
	
	public Dictionary<int, int> GetAttachScore()
	{
		return m_ResolvePacksAttachScore;
	}
	
	public MovingChess GetChess( int row, int col)
	{
		if(row>=m_Row || col>=m_Col ||  
		   row<0 || col<0) {
			return null;
		}
		return m_MovingDataList[row*m_Col + col].movingChess;
	}
	
	/// <summary>
	/// No bounds check. The cell's type and attribute are copied from the piece, or reset to
	/// MCT_EMPTY/CT_None when clearing. bChangeDist points the piece's destination here while its
	/// current grid stays put.
	/// </summary>
	public void SetChess( int row, int col, MovingChess movingChess, bool bChangeDist = true)
	{
		m_MovingDataList[ row*m_Col + col].movingChess = movingChess;
		if(movingChess != null)
		{
			m_MovingDataList[row*m_Col + col].type = movingChess.GetMovingChessType();
			m_MovingDataList[row*m_Col + col].attr = movingChess.GetAttr();
			if(bChangeDist)
			{
				movingChess.SetDistGrid( row, col, true);
			}
		}
		else
		{
			m_MovingDataList[row*m_Col + col].type = MovingChessType.MCT_EMPTY;
			m_MovingDataList[row*m_Col + col].attr = MovingChessAttr.CT_None;
		}
	}

	/// <summary>
	/// Keeps the cell's type and goes through SetChessType, so the gas rule applies here too.
	/// </summary>
	public void SetChessAttr( int row, int col, MovingChessAttr attr) {
		MovingChessType type = GetChessType (row, col);
		SetChessType (row, col, type, attr);
	}
	
	/// <summary>
	/// Adds a ResolveData with a ComputeType given directly and no chess type; ResolveChessList is
	/// left unchanged.
	/// </summary>
	public void AdditionResolveDatasDirect(int PackId, int row, int col, ComputeType type)
	{
		ResolveData data = new ResolveData();
		data.m_Row = row;
		data.m_Col = col;
		data.m_Type = type;
		
		if (m_ResolvePacks.ContainsKey(PackId))
		{
			m_ResolvePacks[PackId].Add(data);
		}
		else
		{
			List<ResolveData> listRD = new List<ResolveData>();
			listRD.Add(data);
			m_ResolvePacks[PackId] = listRD;
		}
	}
	
	public bool GetChessArrangeFlag( int row, int col)
	{
		if( m_MovingDataList.Count > 0 && row < m_Row && col < m_Col && 
			row >=0 && col >= 0) {
			return m_MovingDataList[row * m_Col + col].bNeedRearrange;
		}
		return false;
	}

	public void SetChessArrangeFlag( int row, int col, bool bArrange) {
		if( m_MovingDataList.Count > 0 && row < m_Row && col < m_Col && 
		   row >= 0 && col >= 0) {
			m_MovingDataList[ row * m_Col + col].bNeedRearrange = bArrange;
		}
	}
	
	/// <summary>
	/// Appends snapshot copies without piece references. attr is read from the piece, so a cell
	/// with no piece keeps the default CT_None even when its record holds another attribute.
	/// </summary>
	public void GetMovingChessDataVec(ref List<MovingChessData> datavec)
	{
		foreach (var item in m_MovingDataList) {
			MovingChessData newData = new MovingChessData();
			if( item.movingChess != null) {
				newData.attr = item.movingChess.GetAttr();
			}
			newData.type = item.type;
            newData.obliqueDrop = item.obliqueDrop;
			newData.passingCount = item.passingCount;
			newData.bNeedRearrange = item.bNeedRearrange;
			newData.movingChess = null;
			datavec.Add(newData);
		}
	}
	
	/// <summary>
	/// Drops piece references and empties the live list; Construct must run again before cells can
	/// be addressed.
	/// </summary>
	public void Release()
	{
		foreach (var item in m_MovingDataList) {
			item.movingChess = null;
		}
		m_MovingDataList.Clear();
	}
	
	public void AdditionAttachScore(int PackId, int times)
	{
		
	}
	
	/// <summary>
	/// Pre-increment: the first call returns 1, and nothing here resets it.
	/// </summary>
	public int GetCurJoinIndex()
	{
		return ++m_CurJoinIndex;
	}
	
	/// <summary>
	/// Pack ids start at 1 after each ClearResolvePacks.
	/// </summary>
	public override int GetResolvePackIndex()
    {
		return ++m_CurPackIndex;
    }
	
	public override void ClearResolvePacks()
	{
		m_ResolveChessList.Clear();
		m_ResolvePacks.Clear();
		m_CurPackIndex = 0;
	}

	/// <summary>
	/// Scans from the last row and column back to (0,0), appending cells whose piece has join 0 or
	/// below; returns how many it appended, not the list's total size.
	/// </summary>
	public int GetAllNonJoinMovingLayerItems( ref List<BoardPos> allItems) {
		int returnNum = 0;
		for(int row = m_Row -1; row>=0; row--) {
			for( int col = m_Col -1; col >= 0; col--) {
				MovingChessData movingData = GetChessData( row, col);
				if( movingData == null || movingData.movingChess == null ||
				   movingData.movingChess.GetJoin() >= 1) {
					continue;
				}
				allItems.Add( new BoardPos( row, col));
				returnNum++;
			}
		}
		return returnNum;
	}

	/// <summary>
	/// Sets the join to 1 without the checks MarkGridChessJoin makes and adds no resolve data.
	/// </summary>
	public bool MarkCollectJoin( int row, int col) {
		MovingChessData movingChessData = GetChessData(row, col);
		if (movingChessData == null) return false;
		
		MovingChess movingChess = GetChess( row, col);
		if (movingChess == null) return false;
		
		movingChess.SetJoin (1);
		return true;
	}

	/// <summary>
	/// Counts cells by the record's type, piece or not; any type other than the two collect types
	/// gives 0.
	/// </summary>
	public int GetCollectCount( MovingChessType CollectType) {
		if( CollectType != MovingChessType.MCT_COLLECT1 && CollectType != MovingChessType.MCT_COLLECT2) {
			return 0;
		}

		int count = 0;
		for( int i = 0; i<m_MovingDataList.Count; i++) {
			MovingChessData mvData = m_MovingDataList[i];
			if( mvData.type == CollectType) {
				count++;
			}
		}
		return count;
	}
	private List<MovingChessData> m_BackMovingDataList = new List<MovingChessData>(ChessTypeDef.MaxChessCount);
	
	private int m_CurJoinIndex;
	private List<MovingChessData> m_MovingDataList = new List<MovingChessData>(ChessTypeDef.MaxChessCount);
	/// <summary>
	/// Pack id to the cells cleared together in that pack.
	/// </summary>
	protected Dictionary<int, List<ResolveData>> m_ResolvePacks = new Dictionary<int, List<ResolveData>>();
	private Dictionary<int, int> m_ResolvePacksAttachScore = new Dictionary<int, int>();
	private List<MovingChessType> m_ResolveChessList = new List<MovingChessType>();
}
}
