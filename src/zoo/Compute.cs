/*
 * Tracks one board's score, steps and goal progress, and decides whether the stage's pass
 * conditions are met. Init reads the step budget and score target from the board data.
 * RegisterEvents hooks condition and boss-death events, and these raise the counters. After each
 * resolve, AddScore walks the moving layer's resolved pieces and packs, adds piece scores and
 * attach bonuses to the encoded total, shows each pack's score, and copies the total into
 * GameData. IsGamePass then checks every condition and records each failed one, and
 * FailedPassInfoList hands these out as a copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace zoo
{
	/// <summary>
	/// A plain class with no Unity lifecycle, so its owner must call Init, RegisterEvents and
	/// UnRegisterEvents itself.
	/// </summary>
	public class Compute
	{
		/// <summary>
		/// Set by Init. IsGamePass and AddScore use it with no null check, so they need Init first,
		/// while GetTotalStep returns 0 before Init.
		/// </summary>
		private Board m_Board;
		/// <summary>
		/// The running score, stored through IntCrypto rather than a plain int. Every scoring
		/// method and the attach bonus add to it, and GetScore reads it back as UInt32.
		/// </summary>
		private readonly IntCrypto m_ScoreTotal = new IntCrypto (0);
		/// <summary>
		/// Score of the pack AddScore is summing. It is zeroed at the start of each pack, so after
		/// AddScore it holds only the last pack's score, which GetFruitAttachCount consumes.
		/// </summary>
		private UInt32 m_CurPackScore = 0;
		/// <summary>
		/// Moves made so far; only the parameterless AddStep raises it.
		/// </summary>
		private int m_CurPassStep = 0;
		private Int32 m_PassScore = 0;
		/// <summary>
		/// Board step budget, first set by Init and then changed by both AddStep overloads.
		/// </summary>
		private Int32 m_RemainSteps = 0;
		/// <summary>
		/// Steps granted by props, spent before the board budget.
		/// </summary>
		private Int32 m_PropRemainSteps = 0;
		
		/// <summary>
		/// Goal counters fed by ConditionChanged and compared in IsGamePass; Clear zeroes these
		/// five.
		/// </summary>
		private Int32 m_CurIceCount = 0;
		private Int32 m_CurBoxCount = 0;
		private Int32 m_CurCageCount = 0;
		private Int32 m_CurCollect1Count = 0;
		private Int32 m_CurCollect2Count = 0;

		private bool m_bPlayStar1 = false;
		private bool m_bPlayStar2 = false;
		private bool m_bPlayStar3 = false;

		/// <summary>
		/// Set by the BossDied event. No method here sets it back to false, so it survives Clear.
		/// </summary>
		private bool m_IsBossDie = false;
        /// <summary>
        /// Animal clear counts for MCT_0 to MCT_5, filled by AddScore and checked by SPT_Animal
        /// conditions. Clear leaves these and the toy count untouched.
        /// </summary>
        private int m_ChessCount0 = 0;
        private int m_ChessCount1 = 0;
        private int m_ChessCount2 = 0;
        private int m_ChessCount3 = 0;
        private int m_ChessCount4 = 0;
        private int m_ChessCount5 = 0;
        private int m_ToyCount = 0;
        
		/// <summary>
		/// Attach bonus table, indexed by attachLevel - 1: levels 1 to 4 map to 130, 260, 650 and
		/// 1300.
		/// </summary>
		private List<UInt32> m_DropTimesScore = new List<UInt32>(MaxDropTimes) { Auto1, Auto2, Auto3, Auto4 };

		/// <summary>
		/// Failures from the latest IsGamePass call; it is emptied at the start of each check.
		/// </summary>
		private List<PassInfo> mFailedPassInfoList = new List<PassInfo>();

		public UInt32 CurPackScore {
			get { return m_CurPackScore; }
		}
		/// <summary>
		/// Copies into a new list, so callers can add or remove items without changing the stored
		/// one.
		/// </summary>
		public List<PassInfo> FailedPassInfoList {
			get {
				List<PassInfo>list = new List<PassInfo> ();
				list.AddRange (mFailedPassInfoList);
				return list;
			}
		}
		
		public int ChessCount0 {
			get {
				return m_ChessCount0;
			}
		}

		public int ChessCount1 {
			get {
				return m_ChessCount1;
			}
		}
		
		public int ChessCount2 {
			get {
				return m_ChessCount2;
			}
		}
		
		public int ChessCount3 {
			get {
				return m_ChessCount3;
			}
		}
		
		public int ChessCount4 {
			get {
				return m_ChessCount4;
			}
		}
		
		public int ChessCount5 {
			get {
				return m_ChessCount5;
			}
		}
		
		public int ToyCount {
			get {
				return m_ToyCount;
			}
		}

		/// <summary>
		/// Hooks condition changes, which feed the ice, box, cage, collect and toy counters, and
		/// boss death; UnRegisterEvents detaches the same two handlers.
		/// </summary>
		public void RegisterEvents()
		{
			zooGame.Instance.EventManager.ConditionChanged += ConditionChanged;
			zooGame.Instance.EventManager.BossDied += BossDied;

		}
		public void UnRegisterEvents()
		{
			zooGame.Instance.EventManager.ConditionChanged -= ConditionChanged;
			zooGame.Instance.EventManager.BossDied -= BossDied;
		}

		/// <summary>
		/// Reads the budget from the board data, so it ignores steps already spent or added, and
		/// returns 0 before Init.
		/// </summary>
		public int GetTotalStep ()
		{
			if (m_Board != null) {
				return m_Board.GetBoardData ().GetTotalStep ();
			}
			return 0;
		}
		/// <summary>
		/// Starts the remaining steps at the board's budget. If several score conditions exist, the
		/// last one's value wins. With none, the score target keeps its previous value, which is 0
		/// for a new instance.
		/// </summary>
		public void Init (Board board)
		{
			m_Board = board;
			m_RemainSteps = m_Board.GetBoardData ().GetTotalStep ();
			List<StagePass> passList = m_Board.GetBoardData ().m_PassCondtionList;
			foreach (StagePass pass in passList) {
				if (pass.type == StagePassType.SPT_Score) {
					m_PassScore = pass.val;
				}
			}		
		}

		/// <summary>
		/// Records one unmet condition by type and subtype, for FailedPassInfoList to report.
		/// </summary>
		private void AddPassInfo (StagePassType type, StagePassSubType subtype)
		{
			PassInfo info = new PassInfo ();
			info.type = type;
			info.subtype = subtype;
			mFailedPassInfoList.Add (info);		
		}

		/// <summary>
		/// Points for each cleared effect. The methods below pick from these, and some pairings
		/// differ from the names: for example, AddCrossWave uses Ghost and AddThickCrossWave uses
		/// CollectBalloon.
		/// </summary>
		private const int NormalClear = 130;
		private const int CollectBalloon = 13000;
		private const int ShockWave = 1300;
		private const int Bomb = 3250;
		private const int Ghost = 6500;
		private const int LastPangNormal = 1950;
		private const int Auto1 = 130;
		private const int Auto2 = 260;
		private const int Auto3 = 650;
		private const int Auto4 = 1300;
		private const int ShockWave2Swap = 6500;
		private const int BombShockWaveSwap = 13000;
		private const int Bomb2Swap = 19500;
		private const int GhostShockWaveSwap = 26000;
		private const int GhostBombSwap = 26000;
		private const int Ghost2Swap = 26000;
		private const int ToyScore = 13000;
		private const int FruitAttackRate = 60;
		private const int m_MaxDorpTimes = 4;

		/// <summary>
		/// Evaluates every condition instead of stopping at the first failure, so the failed list
		/// names all unmet goals at once. An empty condition list returns true.
		/// </summary>
		public bool IsGamePass ()
        {
            mFailedPassInfoList.Clear ();
			BoardData boardData = m_Board.GetBoardData ();
            bool result = true;
			List<StagePass> passList = boardData.m_PassCondtionList;
			foreach (StagePass pass in passList) {
				if (pass.type == StagePassType.SPT_Score) {
                    UInt32 curScore = GetScore ();
					Int32 passScore = GetPassScore ();
                    // A uint compared with an int is compared as long, so a negative score target
                    // is always met.
                    bool res = curScore >= passScore;
                    result &= res;
                    if (!res)
                    {
                        AddPassInfo(StagePassType.SPT_Score, StagePassSubType.SPST_None);
                    }
				} else if (pass.type == StagePassType.SPT_Ice) {
                    Int32 curIceCount = GetCurrentIceCount ();
                    bool res = curIceCount >= pass.val;
                    result &= res;
                    if (!res)
                    {
                        AddPassInfo(StagePassType.SPT_Ice, StagePassSubType.SPST_None);
                    }
                } else if (pass.type == StagePassType.SPT_Box) {
					Int32 curBoxCount = GetCurrentBoxCount ();
                    bool res = curBoxCount >= pass.val;
                    result &= res;
                    if (!res)
                    {
                        AddPassInfo(StagePassType.SPT_Box, StagePassSubType.SPST_None);
                    }
                } else if (pass.type == StagePassType.SPT_Collect) {
					// A collect condition with any other subtype is neither checked nor recorded,
					// so it never blocks passing.
					if (pass.subtype == StagePassSubType.SPST_Collect1) {
						Int32 curCol1Count = GetCurrentCollect1Count ();
                        bool res = curCol1Count >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Collect, StagePassSubType.SPST_Collect1);
                        }
                    } else if (pass.subtype == StagePassSubType.SPST_Collect2) {						
						Int32 curCol2Count = GetCurrentCollect2Count ();
                        bool res = curCol2Count >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Collect, StagePassSubType.SPST_Collect2);
                        }
                    }
                } else if (pass.type == StagePassType.SPT_Monster) {
					// Monster conditions ignore val and need only the boss-death flag.
					result &= m_IsBossDie;
                    if (!m_IsBossDie)
                    {
                        AddPassInfo(StagePassType.SPT_Monster, StagePassSubType.SPST_None);
                    }
                } else if (pass.type == StagePassType.SPT_Step) {
					Int32 remainstep = GetRemainStep ();
                    // The remaining steps, props included, must equal val exactly; having more
                    // steps left also fails.
                    bool res = remainstep == pass.val;
                    result &= res;
                    if (!res)
                    {
                        AddPassInfo(StagePassType.SPT_Step, StagePassSubType.SPST_None);
                    }
                } else if (pass.type == StagePassType.SPT_Animal) {
					// As with collect, a subtype with no branch here is skipped and counts as
					// passed.
					if (pass.subtype == StagePassSubType.SPST_0) {
                        bool res = m_ChessCount0 >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Animal, StagePassSubType.SPST_0);
                        }
                    } else if(pass.subtype == StagePassSubType.SPST_1) {
						bool res = m_ChessCount1 >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Animal, StagePassSubType.SPST_1);
                        }
                    } else if(pass.subtype == StagePassSubType.SPST_2) {
						bool res = m_ChessCount2 >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Animal, StagePassSubType.SPST_2);
                        }
                    } else if(pass.subtype == StagePassSubType.SPST_3) {
						bool res = m_ChessCount3 >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Animal, StagePassSubType.SPST_3);
                        }
                    } else if(pass.subtype == StagePassSubType.SPST_4) {
						bool res = m_ChessCount4 >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Animal, StagePassSubType.SPST_4);
                        }
                    } else if(pass.subtype == StagePassSubType.SPST_5) {
						bool res = m_ChessCount5 >= pass.val;
                        result &= res;
                        if (!res)
                        {
                            AddPassInfo(StagePassType.SPT_Animal, StagePassSubType.SPST_5);
                        }
                    }
                } else if (pass.type == StagePassType.SPT_Toy) {
					// The toy count rises only through CT_COLLECTANIM events in ConditionChanged.
					bool res = m_ToyCount >= pass.val;
                    result &= res;
                    if (!res)
                    {
                        AddPassInfo(StagePassType.SPT_Toy, StagePassSubType.SPST_None);
                    }
                }
            }
			
            return result;
        }

		public UInt32 GetScore ()
		{
			// The stored value only ever rises by positive amounts here, so the cast keeps it
			// intact.
			return (UInt32)m_ScoreTotal.Value;
		}

		public int GetRemainStep ()
		{
			// Total steps left: the board budget plus unspent prop steps.
			return m_RemainSteps + m_PropRemainSteps;
		}

		public int GetPassScore ()
		{
			return m_PassScore;
		}

		public int GetCurrentStep ()
		{
			return m_CurPassStep;
		}

		/// <summary>
		/// Resets the score, star flags and the five goal counters only. Steps, animal and toy
		/// counts, the boss flag, the failed list and the pending attack score keep their values.
		/// </summary>
		public void Clear ()
		{
			m_ScoreTotal.Value = 0;
			m_bPlayStar1 = false;
			m_bPlayStar2 = false;
			m_bPlayStar3 = false;
			m_CurIceCount = 0;
			m_CurBoxCount = 0;
			m_CurCageCount = 0;
			m_CurCollect1Count = 0;
			m_CurCollect2Count = 0;
		}

        /// <summary>
        /// Types outside MCT_0 to MCT_5 are ignored; AddScore already filters them before calling.
        /// </summary>
        public void AddChessCountByType(MovingChessType type)
        {
            if (type == MovingChessType.MCT_0)
            {
                m_ChessCount0++;
            } 
            
            else if (type == MovingChessType.MCT_1)
            {
                m_ChessCount1++;
            }  
            
            else if (type == MovingChessType.MCT_2)
            {
                m_ChessCount2++;
            }
            
            else if (type == MovingChessType.MCT_3)
            {
                m_ChessCount3++;
            } 
            
            else if (type == MovingChessType.MCT_4)
            {
                m_ChessCount4++;
            }  
            
            else if (type == MovingChessType.MCT_5)
            {
                m_ChessCount5++;
            }
        }
        /// <summary>
        /// Each scoring method adds one constant to both the total and the current pack score.
        /// </summary>
        public void AddNormalChess()
        {
			m_ScoreTotal.Value += NormalClear;
            m_CurPackScore += NormalClear;
        }

        public void AddVerticalShockWave()
		{
			m_ScoreTotal.Value += ShockWave;
            m_CurPackScore += ShockWave;
        }

        public void AddHorizontalShockWave()
		{
			m_ScoreTotal.Value += ShockWave;
            m_CurPackScore += ShockWave;
        }
		
		public void AddSpecialHurricane()
		{
			m_ScoreTotal.Value += Bomb;
            m_CurPackScore += Bomb;
        }
		
		public void AddGas()
		{
			m_ScoreTotal.Value += Ghost;
            m_CurPackScore += Ghost;
        }
		
		/// <summary>
		/// Adds the same 6500 as AddGas.
		/// </summary>
		public void AddCrossWave()
		{
			m_ScoreTotal.Value += Ghost;
            m_CurPackScore += Ghost;
        }
		
		/// <summary>
		/// Uses Bomb2Swap, 19500.
		/// </summary>
		public void AddHurricane()
		{
			m_ScoreTotal.Value += Bomb2Swap;
            m_CurPackScore += Bomb2Swap;
        }
		
		/// <summary>
		/// Uses CollectBalloon, 13000.
		/// </summary>
		public void AddThickCrossWave()
		{
			m_ScoreTotal.Value += CollectBalloon;
            m_CurPackScore += CollectBalloon;
        }
		
		/// <summary>
		/// This method and the next three all add 26000.
		/// </summary>
		public void AddAllShockWave()
		{
			m_ScoreTotal.Value += GhostShockWaveSwap;
            m_CurPackScore += GhostShockWaveSwap;
        }
		
		public void AddAllHurricane()
		{
			m_ScoreTotal.Value += GhostBombSwap;
            m_CurPackScore += GhostBombSwap;
        }
		
		public void AddGhost()
		{
			m_ScoreTotal.Value += Ghost2Swap;
            m_CurPackScore += Ghost2Swap;
        }
		
		public void AddCollect1Score()
		{
			m_ScoreTotal.Value += Ghost2Swap;
            m_CurPackScore += Ghost2Swap;
        }
		
		public void AddLastPangScore()
		{
			m_ScoreTotal.Value += LastPangNormal;
            m_CurPackScore += LastPangNormal;
        }
		
		public void AddToyScore()
		{
			m_ScoreTotal.Value += ToyScore;
            m_CurPackScore += ToyScore;
        }

        /// <summary>
        /// Changes the board budget directly and leaves prop steps alone; a negative value removes
        /// steps.
        /// </summary>
        public void AddStep (int step)
		{
			m_RemainSteps += step;
		}

		/// <summary>
		/// Counts one move and spends a prop step if any remain, else a budget step. With 2 prop
		/// steps and 10 budget steps, three moves leave 0 and 9, so GetRemainStep goes from 12 to
		/// 9.
		/// </summary>
		public void AddStep ()
		{
			m_CurPassStep ++;
			if (m_PropRemainSteps > 0) {
				m_PropRemainSteps --;
			} else {
				m_RemainSteps --;
			}
		}

		public void AddIce ()
		{
			m_CurIceCount ++;
		}

		public void AddDeepIce ()
		{
		}

		public void AddBox ()
		{
			m_CurBoxCount ++;
		}

		public void AddCage ()
		{
			m_CurCageCount ++;
		}

		public void AddCollect1 ()
		{
			m_CurCollect1Count ++;
		}

		public void AddCollect2 ()
		{
			m_CurCollect2Count ++;
		}

		public int GetCurrentIceCount ()
		{
			return m_CurIceCount;
		}

		public int GetCurrentBoxCount ()
		{
			return m_CurBoxCount;
		}

		public int GetCurrentCageCount ()
		{
			return m_CurCageCount;
		}

		public int GetCurrentCollect1Count ()
		{
			return m_CurCollect1Count;
		}

		public int GetCurrentCollect2Count ()
		{
			return m_CurCollect2Count;
		}
    
        public void AddToy()
        {
            m_ToyCount++;
        }
        
		/// <summary>
		/// Adds to the prop pool, so these steps are spent before the board budget.
		/// </summary>
		public void ApplyAdd3StepsProp()
		{
			m_PropRemainSteps += 3;
		}

		public void ApplyAddStepsProp(int steps)
		{
			m_PropRemainSteps += steps;
		}

		public bool IsBossDown()
		{
			return true;
		}

		public int GetBossLife()
		{
			return 0;
		}

		public int GetPetAttackPower()
		{
			return 0;
		}

		private const int MaxDropTimes = 4;	

        /// <summary>
        /// Scores one resolve. It counts animal types, then for each pack adds piece scores and the
        /// attach bonus and shows that pack's score. Last, it saves the total to GameData and
        /// clears the packs. It returns with no change when there is no moving layer.
        /// </summary>
        public void AddScore()
		{
            MovingLayer ml = m_Board.GetMovingLayer();
            if(ml == null) {
                return;
            }
            
            // Only MCT_0 to MCT_5 count toward animal goals; other resolved types are skipped.
            for(int i = 0; i < ml.ResolveChessList.Count; i++)
            {
                var type = ml.ResolveChessList[i];
                
                if (type >= MovingChessType.MCT_0
                    && type <= MovingChessType.MCT_5)
                {
                    AddChessCountByType(type);
                }
            }
            
            // Each entry maps a pack key to its resolved nodes; the same key looks up the pack's
            // attach level.
            var tmpPacks = ml.GetResolveDatas();
            
			foreach (var kvp in tmpPacks) {
                // Zeroed for each pack so that ShowScore receives that pack's score alone.
                m_CurPackScore = 0;
                List<ResolveData> list = kvp.Value;

                // Node types with no branch below add nothing to the score.
                foreach (ResolveData node in list) {
                    if (node.m_Type == ComputeType.NormalUnit) {
                        AddNormalChess();
                    }
                    else if (node.m_Type == ComputeType.SpecialVerticalShockWave) {
                        AddVerticalShockWave();
                    }
                    else if (node.m_Type == ComputeType.SpecialHorizontalShockWave) {
                        AddHorizontalShockWave();
                    }
                    else if (node.m_Type == ComputeType.SpecialHurricane) {
                        AddSpecialHurricane();
                    }
                    else if (node.m_Type == ComputeType.SpecialGas) {
                        AddGas();
                    }
                    else if (node.m_Type == ComputeType.CrossShockWave) {
                        AddCrossWave();
                    }
                    else if (node.m_Type == ComputeType.BigHurricane) {
                        AddHurricane();
                    }
                    else if (node.m_Type == ComputeType.ThickCrossShockWave) {
                        AddThickCrossWave();
                    }
                    else if (node.m_Type == ComputeType.AllShockWave) {
                        AddAllShockWave();
                    }
                    else if (node.m_Type == ComputeType.AllHurricane) {
                        AddAllHurricane();
                    }
                    else if (node.m_Type == ComputeType.AllGos) {
                        AddGhost();
                    }
                    else if (node.m_Type == ComputeType.COLLECT1) {
                        AddCollect1Score();
                    }
                    //新加的加分类型
                    else if (node.m_Type == ComputeType.LASTPANG) {
                        AddLastPangScore();
                    }
                }

                //以下两个数组算分时需要取值累加
                Dictionary<int, int> attachScore = ml.GetAttachScore();
                // A pack with no attach entry gets no bonus.
                bool bAttach = attachScore.ContainsKey (kvp.Key);
                if (bAttach) {
                    int attachLevel = attachScore [kvp.Key];
                    // Levels 1 to 4 add their own table value and raise the matching GameData
                    // counter. Any level above 4 adds the level-4 value and counts as Auto4.
                    // Example: level 2 adds 260 and level 7 adds 1300.
                    if (attachLevel - 1 < MaxDropTimes) {
                        m_CurPackScore += m_DropTimesScore [attachLevel - 1];
                        m_ScoreTotal.Value += (int)m_DropTimesScore [attachLevel - 1];

                        if (attachLevel == 1) {
                            int num = GameData.Instance.GetAuto1Num () + 1;
                            GameData.Instance.SetAuto1Num (num);
                        }
                        else if (attachLevel == 2) {
                            int num = GameData.Instance.GetAuto2Num () + 1;
                            GameData.Instance.SetAuto2Num (num);
                        }
                        else if (attachLevel == 3) {
                            int num = GameData.Instance.GetAuto3Num () + 1;
                            GameData.Instance.SetAuto3Num (num);
                        }
                        else if (attachLevel == 4) {
                            int num = GameData.Instance.GetAuto4Num () + 1;
                            GameData.Instance.SetAuto4Num (num);
                        }
                    }
                    else {
                        m_CurPackScore += m_DropTimesScore [MaxDropTimes - 1];
                        m_ScoreTotal.Value += (int)m_DropTimesScore [MaxDropTimes - 1];

                        int num = GameData.Instance.GetAuto4Num () + 1;
                        GameData.Instance.SetAuto4Num (num);
                    }
                }
                // Shown after the bonus, so the displayed pack score includes it.
                ShowScore (list, m_CurPackScore);
            }
            
            // Saved once after all packs, so GameData sees only the final total of this call.
            GameData.Instance.SetScore((UInt32)m_ScoreTotal.Value);
            
            // Done last, after every pack has been scored and the total saved.
            ml.ClearResolvePacks();
		}
		
		/// <summary>
		/// Shows the pack score at the average cell of its special pieces. Normal pieces are left
		/// out of the average unless the pack holds nothing else.
		/// </summary>
		private void ShowScore(List<ResolveData> resolveDatas, UInt32 curPackScore)
		{
			if (resolveDatas.Count <= 0)
				return;
            
            int row = 0;
            int col = 0;
            int count = 0;
            // Example: normal pieces at (1,1) and (1,2) plus a special piece at (5,5) show at
            // (5,5).
            bool allNormal = resolveDatas.TrueForAll(node => node.m_Type == ComputeType.NormalUnit);
            
            foreach (ResolveData node in resolveDatas) {
                if (node.m_Type == ComputeType.NormalUnit && !allNormal) {
                    continue;
                }
                
                row += node.m_Row;
                col += node.m_Col;
                count++;
            }
            						
			// count is at least 1, because a non-empty list has either a special piece or only
			// normal ones. The division truncates, so pieces at (2,3) and (3,4) show at (2,3).
			EventExtensions.Fire (zooGame.Instance.EventManager.ShowHud, (int)curPackScore, row / count, col / count);
        }
		
		/// <summary>
		/// Score3 or more gives three stars, Score2 or more gives two, and anything lower gives
		/// one; zero stars is never returned.
		/// </summary>
		public StageData.ScoreStar ComputeScoreStar( StageConditionData stageConditionData ){
		
			UInt32 score = GetScore();
			
			if( score >= stageConditionData.Score3 ){
				return StageData.ScoreStar.THREE_STAR;
			} else if ( score >= stageConditionData.Score2 ){
				return StageData.ScoreStar.TWO_STAR;
			} else {
				return StageData.ScoreStar.ONE_STAR;
			}
		}
					
		private float mAttackPackScore = 0;
		/// <summary>
		/// Adds the last pack's score to a float pool and turns it into attacks, one for each
		/// sixtieth of the one-star score.
		/// </summary>
		public int GetFruitAttachCount(int oneStarScore){
			mAttackPackScore += m_CurPackScore;
			// Example: oneStarScore 6000 gives 100 points per attack, so a pool of 250 makes 2
			// attacks.
			int attackCount = (int)((mAttackPackScore) / (oneStarScore / 60f) );
			
			// Any attack empties the pool, which drops the leftover 50 in that example. Below the
			// threshold, the score carries over to the next call.
			if(attackCount > 0){
				mAttackPackScore = 0;
			}
			
			return attackCount;
		}
		
		/// <summary>
		/// arg1 must hold a boxed int, since it is unboxed to int before the enum cast. Deep ice,
		/// the second-blood box and types with no branch change no counter.
		/// </summary>
		private void ConditionChanged( object ot, object arg1, object arg2 )
		{
			ConditionType type = (ConditionType)ot;
			if( type == ConditionType.CT_BOARD ){
				StaticChessType chessType = (StaticChessType)(int)arg1;
				if( chessType == StaticChessType.SCT_BOX ){
					AddBox( );
				} else if( chessType == StaticChessType.SCT_CAGE ){
					AddCage( );
				} else if( chessType == StaticChessType.SCT_ICE ){
					AddIce( );
				} else if( chessType == StaticChessType.SCT_DEEPICE ){
					AddDeepIce();
				} else if( chessType == StaticChessType.SCT_SECOND_BLOOD_BOX ){
				}
			} else if( type == ConditionType.CT_MOVING ){
				// Only MCT_COLLECT1 counts here; this handler never calls AddCollect2.
				MovingChessType chessType = (MovingChessType)(int)arg1;
				if( chessType == MovingChessType.MCT_COLLECT1 ){
					AddCollect1( );
				}
			} else if( type == ConditionType.CT_COLLECTANIM ){
				CollectAnimType chessType = (CollectAnimType)(int)arg1;
				// A toy counts toward toy goals and adds 13000 points, then the new count is
				// reported.
				if ( chessType == CollectAnimType.CAT_Toy ){
					AddToy( );
					AddToyScore();
					EventExtensions.Fire( zooGame.Instance.EventManager.ToyCountChanged, ToyCount );
				}
			}
		}
	
		private void BossDied()
		{
			m_IsBossDie = true;
		}
	}
}
