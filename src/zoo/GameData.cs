/*
 * Holds the results of the stage being played in one shared instance: stage id, win flag, score,
 * stars, times, per-effect clear counters, and pass conditions and failures. Compute writes the
 * score and the Auto1 to Auto4 counters through the setters while scoring. The other values are
 * plain get and set pairs with no checks. Pass condition entries are merged by type and subtype
 * rather than duplicated.
 */
using System;
using System.Collections.Generic;

namespace zoo
{
	// stage pass info
	public class PassConditionInfo
	{
		/// <summary>
		/// All fields start at 0; AddPassConditionInfo fills them, and later calls for the same
		/// type and subtype add to val.
		/// </summary>
		public PassConditionInfo() {
			type = 0;
			subtype = 0;
			val = 0;	
		}
		
		public int type;
		public int subtype;
		public int val;
	}
			
	public class KeyDropData
	{
		public int keytype;
		public int keynum;
	}
	
	// game data
	public class GameData
	{
		private bool m_bWin = false;
		private UInt32 m_CurStageId = 0;
		private UInt32 m_Score = 0;
		private UInt32 m_Step = 0;		
		private UInt64 m_StartTime = 0;
		private UInt64 m_EndTime = 0;
		
		private List<int> m_UseItemVec = null;
		private int m_Star = 0;

		/// <summary>
		/// Holds one entry per type and subtype pair, built up by AddPassConditionInfo.
		/// </summary>
		List<PassConditionInfo> m_PassConditionInfo = new List<PassConditionInfo> ();

		private uint m_ThridUpResolve = 0;//三级及以上消除
		
		private int m_NormalClearNum = 0;
		private int m_CollectBalloonNum = 0;
		private int m_ShockWaveNum = 0;
		private int m_BombNum = 0;
		private int m_GhostNum = 0;
		private int m_LastPangNormalNum = 0;
		private int m_Auto1Num = 0;
		private int m_Auto2Num = 0;
		private int m_Auto3Num = 0;
		private int m_Auto4Num = 0;
		
		private int m_ShockWave2SwapNum = 0;
		private int m_BombShockWaveSwapNum = 0;
		private int m_Bomb2SwapNum = 0;
		private int m_GhostShockWaveSwapNum = 0;
		private int m_GhostBombSwapNum = 0;
		private int m_Ghost2SwapNum = 0;
		private List<PassInfo> m_FailedPassInfoVec = new List<PassInfo> ();
		
		/// <summary>
		/// Private, so outside code reaches only the static instance, which is built when the class
		/// is initialized.
		/// </summary>
		private GameData () {
		}
		private static GameData s_Instance = new GameData();
		public static GameData Instance {
			get {
				if(s_Instance == null){
					s_Instance = new GameData();
				}
				return s_Instance;
			}
		}
		
		public void SetStageId(UInt32 StageId) { m_CurStageId = StageId; }
		public UInt32 GetStageId() { return m_CurStageId; }
		
		public void SetWin(bool bWin) { m_bWin = bWin; }
		public bool IsWin() { return m_bWin; }

		public void SetNormalClearNum( int num ){ m_NormalClearNum = num; }
		public int GetNormalClearNum() { return m_NormalClearNum; }

		public void SetCollectBalloonNum( int num ){ m_CollectBalloonNum = num; }
		public int GetCollectBalloonNum() { return m_CollectBalloonNum; }
		
		public void SetShockWaveNum( int num ){ m_ShockWaveNum = num; }
		public int GetShockWaveNum() { return m_ShockWaveNum; }
		
		public void SetBombNum( int num ){ m_BombNum = num; }
		public int GetBombNum() { return m_BombNum; }
		
		public void SetGhostNum( int num ){ m_GhostNum = num; }
		public int GetGhostNum() { return m_GhostNum; }
		
		public void SetLastPangNormalNum( int num ){ m_LastPangNormalNum = num; }
		public int GetLastPangNormalNum() { return m_LastPangNormalNum; }
		
		/// <summary>
		/// Compute raises each of these four counters by reading the value and writing back one
		/// more.
		/// </summary>
		public void SetAuto1Num( int num ){ m_Auto1Num = num; }
		public int GetAuto1Num() { return m_Auto1Num; }
		
		public void SetAuto2Num( int num ){ m_Auto2Num = num; }
		public int GetAuto2Num() { return m_Auto2Num; }
		
		public void SetAuto3Num( int num ){ m_Auto3Num = num; }
		public int GetAuto3Num() { return m_Auto3Num; }
		
		public void SetAuto4Num( int num ){ m_Auto4Num = num; }
		public int GetAuto4Num() { return m_Auto4Num; }
		
		public void SetShockWave2SwapNum( int num ){ m_ShockWave2SwapNum = num; }
		public int GetShockWave2SwapNum() { return m_ShockWave2SwapNum; }
		
		public void SetBombShockWaveSwapNum( int num ){ m_BombShockWaveSwapNum = num; }
		public int GetBombShockWaveSwapNum() { return m_BombShockWaveSwapNum; }
		
		public void SetBomb2SwapNum( int num ){ m_Bomb2SwapNum = num; }
		public int GetBomb2SwapNum() { return m_Bomb2SwapNum; }
		
		public void SetGhostShockWaveSwapNum( int num ){ m_GhostShockWaveSwapNum = num; }
		public int GetGhostShockWaveSwapNum() { return m_GhostShockWaveSwapNum; }
		
		public void SetGhostBombSwapNum( int num ){ m_GhostBombSwapNum = num; }
		public int GetGhostBombSwapNum() { return m_GhostBombSwapNum; }
		
		public void SetGhost2SwapNum( int num ){ m_Ghost2SwapNum = num; }
		public int GetGhost2SwapNum() { return m_Ghost2SwapNum; }
		
		/// <summary>
		/// Compute calls this at the end of each AddScore with the full running total.
		/// </summary>
		public void SetScore(UInt32 Score) { m_Score = Score; }
		public UInt32 GetScore() { return m_Score; }
		
		public void SetStartTime(UInt64 StartTime) { m_StartTime = StartTime; }
		
		public void SetEndTime(UInt64 EndTime) { m_EndTime = EndTime; }
		
		//0星，1星，2星，3星
		public void SetStar(int Star) { m_Star = Star; }
		public int GetStar() { return m_Star; }
		
		/// <summary>
		/// Returns a fixed 100, whatever the stage, score or stars.
		/// </summary>
		public int GetGold() {
			return 100;
		} 
		
		/// <summary>
		/// Copies the items into the stored list, so later changes to the caller's list do not
		/// reach it; a null argument throws in the foreach.
		/// </summary>
		public void SetFailedInfo(List<PassInfo> infoVec){
			m_FailedPassInfoVec.Clear ();
			foreach(PassInfo it in infoVec){
				m_FailedPassInfoVec.Add (it);
			}
		}
		
		/// <summary>
		/// Returns the stored list itself, so changes a caller makes to it show up here.
		/// </summary>
		public List<PassInfo> GetFailedPassInfo(){
			return m_FailedPassInfoVec;
		}

		/// <summary>
		/// Adds val to the entry with the same type and subtype if one exists. If none exists, a
		/// new entry is added only when bAdd is true; otherwise the call does nothing. Example:
		/// (1,0,5,true) then (1,0,3,false) leaves one entry with val 8.
		/// </summary>
		public void AddPassConditionInfo( int type, int subtype, int val, bool bAdd ){
			bool bExist = false;
			for( int i = 0; i < m_PassConditionInfo.Count; i ++ ){
				PassConditionInfo pass = m_PassConditionInfo[i];
				if( pass.type == type && pass.subtype == subtype ){
					pass.val += val;
					bExist = true;
					break;
				}
			}
			if( bAdd && !bExist ){
				PassConditionInfo tpass = new PassConditionInfo();
				tpass.type = type;
				tpass.subtype = subtype;
				tpass.val += val;
				m_PassConditionInfo.Add(tpass);
			}
		}


		/// <summary>
		/// Nothing in this class lowers this counter or resets it.
		/// </summary>
		public void AdditionThridAboveResolve()
		{
			++m_ThridUpResolve;
		}

		public uint GetThridAboveResolve()
		{
			return m_ThridUpResolve;
		}

	}// end of GameData
}// end of zoo namespace
