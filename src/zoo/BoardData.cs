/*
 * Loads one stage's layout and rules from a config table into a fixed 8×8 board and a set of
 * lists. These cover pass conditions, score thresholds, level limits, collect drops, drop
 * triggers, bosses, toys, a guide script and a drop direction. The constructor builds two static
 * keyword maps the first time any instance is made. LoadFile then resets the instance and routes
 * each config record, by its upper-cased keyword, to a parser. Most parsers split bracketed groups
 * through ParseNode. ToStageConditionData flattens the parsed conditions into one summary object,
 * and the small classes below hold the parsed values.
 */
using System;
using System.Collections.Generic;

namespace zoo
{
    public class BoardData
    {
		/// <summary>
		/// The position of each keyword is its meaning: the constructor maps entry i to
		/// StageChessType.Chess_Normal + i, so "A" becomes Chess_Normal and "C" becomes
		/// Chess_Normal + 2. Inserting or reordering entries shifts every type after them.
		/// </summary>
		public string[] m_ChessTypeKeyword = new string[]{
			"A",	// 可用
			"B",	// 不可用
			"C",	// 石头
			"D",	// 箱子
			"E",	// 对象生成点(冰块主体)
			"F",	// 空占位格,例如冰块的其余部分
			"G",	// 传送门
			"H",	// 藤蔓
			"I",	// 落叶
			"J",	// 鸟队友
			"0",
			"1",
			"2",
			"3",
			"4",
			"5",
			"6",
			"11",	// 可以生成玩具的空格
			"12",	// 玩具
			"13",	// 海星
			};

		//关卡表中的配置字段
		public const string STAGE_CONFIG_VER = "VER";
		/// <summary>
		/// Matched as a prefix, not exactly, and the record's last character selects the row, so
		/// "ROW3" fills board row index 2.
		/// </summary>
		public const string STAGE_CONFIG_ROW = "ROW";
		public const string STAGE_CONFIG_GRID = "GRID";

		public const string STAGE_CONFIG_ANICOUNT = "ANIMALCOUNT";
		public const string STAGE_CONFIG_LEVEL = "LEVEL";
		public const string STAGE_CONFIG_PASS = "PASS";
		public const string STAGE_CONFIG_SCORE = "SCORE";
		public const string STAGE_CONFIG_DESC = "DESC";
		public const string STAGE_CONFIG_GETITEM = "GETITEM";
		public const string STAGE_CONFIG_CANITEM = "CANITEM";
		public const string STAGE_CONFIG_COLLECTDROP = "COLLECTDROP";
		public const string STAGE_CONFIG_COLLECTDROPTRIGGER = "COLLECTDROPTRIGGER";

		public const string STAGE_CONFIG_BOSS = "BOSSID";
		public const string STAGE_CONFIG_GUIDE = "GUIDE";
		public const string STAGE_CONFIG_TOY = "COLLECTTOY";
		public const string STAGE_CONFIG_DROPDIRECTION = "REVERSE";

		//关卡过关关键字
		public string[] m_PassTypeKeyword = { 
			"5", //SPT_Score,
			"6", //SPT_Ice,
			"7", //SPT_Box,
			"8", //SPT_Collect,
			"9", //SPT_Monster,
			"10", //SPT_Step,

			"11", //SPT_Animal,
			"12", //SPT_Toy,
		};

		//关卡界面最大行列数
		public const int MaxChessCount = 8*8;
        /// <summary>
        /// LoadFile sets these to the board maximums, not from the level file.
        /// </summary>
        public int m_Col;	// 棋盘列数
        public int m_Row;	// 棋盘行数
		public int m_StageId;	//关卡Id
		public int m_AnimCount;	//动物数
		public string m_GuideScript;	//引导
		public int m_DropDirection;	//下落路径

		//棋盘上的棋子
        public List<StageChessData> m_ChessDataList = new List<StageChessData>(MaxChessCount);
		//积分与过关条件配置
		public List<uint> m_PassScoreList = new List<uint>(3);
		public List<StagePass> m_PassCondtionList = new List<StagePass>();
		public List<StageLevel> m_PassLevelList = new List<StageLevel>();

		//收集掉落
		public List<CollectDropData> m_CollectDropList = new List<CollectDropData>();
		//收集掉落触发条件
		public List<CollectDropTrig> m_CollectDropTrigList = new List<CollectDropTrig>();

		//怪物数据
		public List<int> m_BossIdList = new List<int>();

		//可移动玩具数据
		public List<ToyNodeInfo> m_ToyInfoList = new List<ToyNodeInfo>();

		//棋盘类型关键字解析字典
        static public Dictionary<string, StageChessType> m_ChessTypeKeywordMap = new Dictionary<string, StageChessType>();
		//过关条件类型关键字解析字典
		static public Dictionary<string, StagePassType> m_PassTypeKeywordMap = new Dictionary<string, StagePassType>();
		//关键字字典是否已初始化
		static public bool m_bInitChessKeywordMap = false;

        /// <summary>
        /// The keyword maps are static and guarded by a static flag, so they are filled on the
        /// first construction only and then shared by every instance.
        /// </summary>
        public BoardData()
        {
            //初始化解析关键字字典
            if (m_bInitChessKeywordMap == false)
            {
                //棋盘类型
                for (int i = 0; i < m_ChessTypeKeyword.Length; ++i)
                {
					string key = m_ChessTypeKeyword[i];
                    // For example the chess keyword "11" sits at index 17 and maps to Chess_Normal
                    // + 17.
                    int value = (int)StageChessType.Chess_Normal + i;
                    m_ChessTypeKeywordMap[key] = (StageChessType)value;
                }

				//过关类型
				for (int i = 0; i < m_PassTypeKeyword.Length; ++i)
				{
					string key = m_PassTypeKeyword[i];
					// Same rule for pass types: keyword i maps to SPT_Score + i, so
					// m_PassTypeKeyword and StagePassType must stay in step.
					int value = (int)StagePassType.SPT_Score + i;
					// Pass keyword "12" sits at index 7, so it maps to SPT_Score + 7.
					m_PassTypeKeywordMap[key] = (StagePassType)value;
				}

                m_bInitChessKeywordMap = true;
            }
        
            // Reset also seeds the 64 empty cells, so a new instance can take ParseChess calls
            // before any LoadFile.
            Reset();
        }

		//配置表加载
        public bool LoadFile(int stage)
        { 
            //清空数据
			Reset();

			//暂时设定为8行8列
			m_Row = (int)BoardMaxRowDef.BoardMaxRow;
			// Rows and columns are fixed here before any record is read; a level file cannot
			// change them.
			m_Col = (int)BoardMaxColDef.BoardMaxCol;


			// The table name is the stage number zero-padded to four digits, so stage 7 reads
			// "Level0007". PadLeft never truncates, so stage 12345 reads "Level12345". The
			// callback receives one record at a time, and records are matched on upper-case
			// keywords.
			LocalConfigs.LoadConfig<BoardConfig>("Level" + stage.ToString().PadLeft(4, '0'), (value) => {
				BoardConfig config = (BoardConfig)value;

				string key = ZooUtils.BytesToString(config.szKeyWord);
				key = key.ToUpper(); //转换成大写，配置表中的字符不区分大小写

				// A VER record is accepted and ignored, so it never reaches the ROW prefix test
				// below.
				if (key == STAGE_CONFIG_VER) {
				} else if (key == STAGE_CONFIG_ANICOUNT) {
					//取动物数
					ParseChessCount(ZooUtils.BytesToString(config.szData1));
				} else if (key == STAGE_CONFIG_LEVEL) {
					//过关等级配置
					ParseLevel(ZooUtils.BytesToString(config.szData1), ZooUtils.BytesToString(config.szData2));
					// Columns are read in pairs (1,2), (3,4), (5,6), (7,8), and each pair gives
					// one StageLevel of type and value. ParseLevel skips a pair if either half is
					// empty.
					ParseLevel(ZooUtils.BytesToString(config.szData3), ZooUtils.BytesToString(config.szData4));
					ParseLevel(ZooUtils.BytesToString(config.szData5), ZooUtils.BytesToString(config.szData6));
					ParseLevel(ZooUtils.BytesToString(config.szData7), ZooUtils.BytesToString(config.szData8));
				
				} else if (key == STAGE_CONFIG_PASS) {

					//暂时设定为8种过关类型
					// Each of the eight columns may hold several bracketed conditions; all of them
					// append to the same list in column order.
					ParsePassCondition(ZooUtils.BytesToString(config.szData1));
					ParsePassCondition(ZooUtils.BytesToString(config.szData2));
					ParsePassCondition(ZooUtils.BytesToString(config.szData3));
					ParsePassCondition(ZooUtils.BytesToString(config.szData4));
					ParsePassCondition(ZooUtils.BytesToString(config.szData5));
					ParsePassCondition(ZooUtils.BytesToString(config.szData6));
					ParsePassCondition(ZooUtils.BytesToString(config.szData7));
					ParsePassCondition(ZooUtils.BytesToString(config.szData8));
				} else if (key == STAGE_CONFIG_SCORE) {
					//分数配置
					ParseScore(ZooUtils.BytesToString(config.szData1));
					// The three columns are appended in order. ToStageConditionData copies them
					// into Score1–Score3 only when exactly three are present.
					ParseScore(ZooUtils.BytesToString(config.szData2));
					ParseScore(ZooUtils.BytesToString(config.szData3));
				} else if (key == STAGE_CONFIG_DESC) {
					//关卡描述
				} else if (key == STAGE_CONFIG_COLLECTDROP) {
					//掉落配置
					ParseDrop(ZooUtils.BytesToString(config.szData1));
					// The columns are parsed in order and all append to the same drop list.
					ParseDrop(ZooUtils.BytesToString(config.szData2));
					ParseDrop(ZooUtils.BytesToString(config.szData3));
					ParseDrop(ZooUtils.BytesToString(config.szData4));
					ParseDrop(ZooUtils.BytesToString(config.szData5));
					ParseDrop(ZooUtils.BytesToString(config.szData6));
					ParseDrop(ZooUtils.BytesToString(config.szData7));
					ParseDrop(ZooUtils.BytesToString(config.szData8));

				} else if (key == STAGE_CONFIG_COLLECTDROPTRIGGER) {
					//掉落触发配置
					ParseDropTrig(ZooUtils.BytesToString(config.szData1));
					// The columns are parsed in order and all append to the same trigger list.
					ParseDropTrig(ZooUtils.BytesToString(config.szData2));
					ParseDropTrig(ZooUtils.BytesToString(config.szData3));
					ParseDropTrig(ZooUtils.BytesToString(config.szData4));
					ParseDropTrig(ZooUtils.BytesToString(config.szData5));
					ParseDropTrig(ZooUtils.BytesToString(config.szData6));
					ParseDropTrig(ZooUtils.BytesToString(config.szData7));
					ParseDropTrig(ZooUtils.BytesToString(config.szData8));

				} else if (key.StartsWith(STAGE_CONFIG_ROW)) {
					//行配置
					string indexStr = key.Substring(key.Length - 1, 1);
					// Only the single last character is read. "ROW10" gives '0' and index -1,
					// which the range check drops. A non-digit last character, as in a bare "ROW",
					// makes int.Parse throw.
					int index = int.Parse(indexStr) - 1;
					if (index >= 0 && index < (int)BoardMaxRowDef.BoardMaxRow) {
						// Config columns 1–8 become board columns 0–7 of the selected row.
						ParseChess(ZooUtils.BytesToString(config.szData1), index, 0);
						ParseChess(ZooUtils.BytesToString(config.szData2), index, 1);
						ParseChess(ZooUtils.BytesToString(config.szData3), index, 2);
						ParseChess(ZooUtils.BytesToString(config.szData4), index, 3);
						ParseChess(ZooUtils.BytesToString(config.szData5), index, 4);
						ParseChess(ZooUtils.BytesToString(config.szData6), index, 5);
						ParseChess(ZooUtils.BytesToString(config.szData7), index, 6);
						ParseChess(ZooUtils.BytesToString(config.szData8), index, 7);
					}
				} else if (key == STAGE_CONFIG_BOSS) {
					//boss配置
					ParseBoss(ZooUtils.BytesToString(config.szData1));
					ParseBoss(ZooUtils.BytesToString(config.szData2));
					ParseBoss(ZooUtils.BytesToString(config.szData3));
					ParseBoss(ZooUtils.BytesToString(config.szData4));
					ParseBoss(ZooUtils.BytesToString(config.szData5));
					ParseBoss(ZooUtils.BytesToString(config.szData6));
					ParseBoss(ZooUtils.BytesToString(config.szData7));
					ParseBoss(ZooUtils.BytesToString(config.szData8));

				} else if (key == STAGE_CONFIG_TOY) {
					//toy配置
					ParseToy(ZooUtils.BytesToString(config.szData1));
					// Each call re-counts the whole toy list, so after all eight columns the toy
					// pass condition holds the level's total number of toys.
					ParseToy(ZooUtils.BytesToString(config.szData2));
					ParseToy(ZooUtils.BytesToString(config.szData3));
					ParseToy(ZooUtils.BytesToString(config.szData4));
					ParseToy(ZooUtils.BytesToString(config.szData5));
					ParseToy(ZooUtils.BytesToString(config.szData6));
					ParseToy(ZooUtils.BytesToString(config.szData7));
					ParseToy(ZooUtils.BytesToString(config.szData8));
				} else if (key == STAGE_CONFIG_GUIDE) {
					ParseGuide(ZooUtils.BytesToString(config.szData1));
				} else if (key == STAGE_CONFIG_DROPDIRECTION) {
					ParseDropDirection(ZooUtils.BytesToString(config.szData1));
				}
						
			});

            return false;
        }

		/// <summary>
		/// Appends attributes to cell row*8+col. The cell object is reused, so a second record for
		/// the same row stacks more attributes onto cells that already have some.
		/// </summary>
		public void ParseChess(string data, int row, int col)
        {
			if (string.IsNullOrEmpty(data)) {
				return;
			}

			List<NodeData> stNodeDataVec = new List<NodeData>();
			stNodeDataVec.Clear();
			ParseNode(data, ref stNodeDataVec);

			// A cell is treated as playable unless the config states "A" or "B" outright.
			bool bHaveA = false;
			bool bHaveB = false;
			for (int i = 0; i < stNodeDataVec.Count; ++i) {
				NodeData stNodeData = stNodeDataVec[i];
				if (stNodeData.NodeType == "A") {
					bHaveA = true;
				} else if (stNodeData.NodeType == "B") {
					bHaveB = true;
				}
			}

			// With neither flag set, a default "A" with zero values is added after the parsed
			// groups. So "(C,2)" yields a Chess_Normal + 2 attribute with val1 2, followed by a
			// Chess_Normal attribute.
			if (!bHaveB && !bHaveA) {
				NodeData stNodeDataTemp = new NodeData();
				stNodeDataTemp.NodeType = "A";
				stNodeDataTemp.NodeVal1 = "0";
				stNodeDataTemp.NodeVal2 = "0";
				stNodeDataTemp.NodeVal3 = "0";
				stNodeDataTemp.NodeVal4 = "0";
				stNodeDataVec.Add(stNodeDataTemp);
			}

			//棋子加入棋盘配置
			int nIndex = row * (int)BoardMaxColDef.BoardMaxCol + col;
			// With row 0–7 and col 0–7 the index stays within the 64 cells that Reset creates.
			if (nIndex < m_ChessDataList.Count) {
				int size = stNodeDataVec.Count;
				for (int i = 0; i < size; ++i) {

					StageChessData chessData = m_ChessDataList [nIndex];
					NodeData stNodeData = stNodeDataVec[i];

					// Upper-casing lets lower-case keywords such as "c" match. The numeric
					// keywords are unaffected.
					string key = stNodeData.NodeType.ToUpper();

					StageChessAttr chessAttrTemp = new StageChessAttr ();
					if (m_ChessTypeKeywordMap.ContainsKey(key)) {
						chessAttrTemp.chesstype = m_ChessTypeKeywordMap[key];
					} else {
						// A type not found in the keyword map is skipped, and its values are never
						// parsed.
						continue;
					}
					// NodeVal4 is never read for board cells. A non-numeric value makes int.Parse
					// throw and abandons the rest of the cell.
					chessAttrTemp.val1 = int.Parse(stNodeData.NodeVal1);
					// Ice always gets at least 1 in val1, so "(E,0)" and "(E)" both store 1.
					if (chessAttrTemp.chesstype == StageChessType.Chess_Ice && chessAttrTemp.val1 <= 0) {
						chessAttrTemp.val1 = 1;
					}
					chessAttrTemp.val2 = int.Parse(stNodeData.NodeVal2);
					chessAttrTemp.val3 = int.Parse(stNodeData.NodeVal3);

					chessData.ChessAttrAry.Add (chessAttrTemp);
				}
			}
        }

		/// <summary>
		/// Turns "(a,b,c)" groups into NodeData entries. The text is split on ')' and only the part
		/// after the first '(' in each piece is kept. "(C,2)-(D, 1)" splits into "(C,2", "-(D, 1"
		/// and "", which yields "C,2" and "D, 1". Separators such as '-' and pieces with no '(' are
		/// dropped.
		/// </summary>
		private void ParseNode(string data, ref List<NodeData> NodeDataVec)
		{
			//全角括弧改半角
			data = data.Replace('（', '(');
			// Full-width brackets are normalised first so they split like half-width ones.
			data = data.Replace('）', ')');

			string[] groups = data.Split(')');

			List<string> dataStrList = new List<string> ();
			for (int i = 0; i < groups.Length; ++i) {
				string[] groupParts = groups [i].Split ('(');
				if (groupParts.Length > 1) {
					dataStrList.Add(groupParts[1]);
				}
			}

			for (int i = 0; i < dataStrList.Count; ++i) {
				NodeData stNodeData = new NodeData ();

				// Only the first five comma fields are kept, trimmed. Fields the group omits keep
				// NodeData's "0" defaults.
				string[] fields = dataStrList [i].Split (',');

				int nSize = fields.Length;
				if (nSize > 0) {
					stNodeData.NodeType = fields [0];
					stNodeData.NodeType = stNodeData.NodeType.Trim();
				}

				if (nSize > 1) {
					stNodeData.NodeVal1 = fields [1];
					stNodeData.NodeVal1 = stNodeData.NodeVal1.Trim();
				}

				if (nSize > 2) {
					stNodeData.NodeVal2 = fields [2];
					stNodeData.NodeVal2 = stNodeData.NodeVal2.Trim();
				}
				if (nSize > 3) {
					stNodeData.NodeVal3 = fields [3];
					stNodeData.NodeVal3 = stNodeData.NodeVal3.Trim();
				}
				if (nSize > 4) {
					stNodeData.NodeVal4 = fields [4];
					stNodeData.NodeVal4 = stNodeData.NodeVal4.Trim();
				}

				NodeDataVec.Add (stNodeData);
			}
		}

		private void ParseChessCount(string data)
		{
			if (string.IsNullOrEmpty(data)) {
				return;
			}
			// A non-numeric count makes int.Parse throw.
			m_AnimCount = int.Parse(data);
		}

		private void ParseScore(string data)
		{
			if (string.IsNullOrEmpty(data)) {
				return;
			}
			// Parsed as float, then truncated, so "1500.7" stores 1500.
			m_PassScoreList.Add((uint)float.Parse(data));
		}
		private void ParseLevel(string data1, string data2)
		{
			if (string.IsNullOrEmpty(data1) || string.IsNullOrEmpty(data2)) {
				return;
			}

			StageLevel level = new StageLevel ();
			// The number is cast to StageType without a range check.
			level.type = (StageType)(int.Parse (data1));
			level.value = int.Parse (data2);
			m_PassLevelList.Add (level);
		}

		/// <summary>
		/// Each group's first field must be a pass keyword. With "(5,3)(7,3)(0,20)", "5" gives
		/// SPT_Score with val 3, "7" gives SPT_Box with val 3, and "0" is not in the map, so it is
		/// dropped silently.
		/// </summary>
		private void ParsePassCondition(string data)
		{
			//解析任务条件
			//PASS (5,3)(7,3)(0,20)(1,20)(2,20)(3,20)(4,20)(5,20)-
			//PASS (5,3)(7,3)(0,5)(9,9)(6,3)(13,5)

			if (string.IsNullOrEmpty(data)) {
				return;
			}

			List<NodeData> stNodeDataVec = new List<NodeData>();
			stNodeDataVec.Clear();
			ParseNode(data, ref stNodeDataVec);

			for (int i = 0; i < stNodeDataVec.Count; ++i) {
				NodeData stNodeData = stNodeDataVec[i];
				string key = stNodeData.NodeType.ToUpper();

				if (m_PassTypeKeywordMap.ContainsKey(key)) {
					StagePass pass = new StagePass();
					pass.type = m_PassTypeKeywordMap[key];

					if (pass.type == StagePassType.SPT_Collect) {
						// Collect conditions take their subtype from the second field and their
						// count from the third, for example "(8,2,30)".
						pass.subtype = (StagePassSubType)(int.Parse(stNodeData.NodeVal1));
						pass.val = int.Parse(stNodeData.NodeVal2);

					} else if (pass.type == StagePassType.SPT_Animal) {
						int subtype = int.Parse(stNodeData.NodeVal1);
						// Animal subtypes are shifted by 2 in the enum's numeric values, so
						// "(11,0,15)" stores (StagePassSubType)2 with a count of 15.
						subtype = subtype + 2;
						pass.subtype = (StagePassSubType)subtype;
						pass.val = int.Parse(stNodeData.NodeVal2); //个数
					} else {
						// All other pass types use only the second field as their value.
						pass.val = int.Parse(stNodeData.NodeVal1);
					}
					m_PassCondtionList.Add(pass);
				}
			}

		}

		/// <summary>
		/// The group's first field is ignored. "(5,3,7)" gives DropType 3, DropRow 7 and DropCol 0,
		/// since the missing fourth field defaults to "0".
		/// </summary>
		private void ParseDrop(string data) //掉落
		{
			//掉落配置
			//COLLECTDROP (5,3,7)-(0,4,6)-(1,5,7)-(2,1,1)-(3,5,0)-(4,0,0)-(5,0,0)-

			if (string.IsNullOrEmpty(data)) {
				return;
			}

			List<NodeData> stNodeDataVec = new List<NodeData>();
			stNodeDataVec.Clear();
			ParseNode(data, ref stNodeDataVec);
			for (int i = 0; i < stNodeDataVec.Count; ++i) {
				CollectDropData stDropData = new CollectDropData();

				NodeData stNodeData = stNodeDataVec[i];

				stDropData.DropType = int.Parse(stNodeData.NodeVal1);
				stDropData.DropRow = int.Parse(stNodeData.NodeVal2);
				stDropData.DropCol = int.Parse(stNodeData.NodeVal3);
				m_CollectDropList.Add(stDropData);
			}
		}

		/// <summary>
		/// The first two fields give the range, so "(5,3)" stores TrigStart 5 and TrigEnd 3.
		/// Missing or non-numeric fields make int.Parse throw or default to 0.
		/// </summary>
		private void ParseDropTrig(string data)
		{
			//掉落触发配置
			//COLLECTDROPTRIGGER (5,3)(7,3)(3,3)(3,5)(2,5)

			if (string.IsNullOrEmpty(data)) {
				return;
			}

			List<NodeData> stNodeDataVec = new List<NodeData>();
			stNodeDataVec.Clear();
			ParseNode(data, ref stNodeDataVec);

			for (int i = 0; i < stNodeDataVec.Count; ++i) {
				CollectDropTrig stDropTrig = new CollectDropTrig();

				NodeData stNodeData = stNodeDataVec[i];

				stDropTrig.TrigStart = int.Parse(stNodeData.NodeType);
				stDropTrig.TrigEnd = int.Parse(stNodeData.NodeVal1);
				m_CollectDropTrigList.Add(stDropTrig);
			}
		}

		/// <summary>
		/// Returns the value of the first Stage_Step level, or 0 when no LEVEL record set one.
		/// </summary>
		public int GetTotalStep() {
			foreach (StageLevel level in m_PassLevelList) {
				if(level.type == StageType.Stage_Step) {
					return level.value;
				}
			}

			return 0;
		}

		private void ParseBoss(string data)
		{
			if (string.IsNullOrEmpty(data)) {
				return;
			}
			// Each column holds one plain integer id, not a bracketed group.
			int id = int.Parse(data);
			m_BossIdList.Add(id);
		}

		private void ParseGuide(string data)
		{
			if (string.IsNullOrEmpty(data)) {
				return;
			}
			// The raw text is stored unparsed. A later GUIDE record replaces an earlier one.
			m_GuideScript = data;
		}

		/// <summary>
		/// "(8,0,4,4,1)" gives InitRow 8, InitCol 0, Width 4, Height 4 and SliceId 1.
		/// </summary>
		private void ParseToy(string data)
		{
			//(8,0,4,4,1)

			if (string.IsNullOrEmpty(data)) {
				return;
			}

			List<NodeData> stNodeDataVec = new List<NodeData>();
			stNodeDataVec.Clear();
			ParseNode(data, ref stNodeDataVec);

			foreach(NodeData node in stNodeDataVec) {
				ToyNodeInfo stToyInfo = new ToyNodeInfo();
				stToyInfo.InitRow = int.Parse(node.NodeType);
				stToyInfo.InitCol = int.Parse(node.NodeVal1);
				stToyInfo.Width = int.Parse(node.NodeVal2);
				stToyInfo.Height = int.Parse(node.NodeVal3);
				stToyInfo.SliceId = int.Parse(node.NodeVal4);
				m_ToyInfoList.Add(stToyInfo);
			}

			//主动替换过关数据, 不改变填表格式
			if (m_ToyInfoList.Count > 0) {
				// The first existing SPT_Toy condition gets the toy count as its value, or a new
				// one is added. Only conditions already in the list are updated, so a PASS record
				// read after this can add another SPT_Toy entry.
				bool bExist = false;
				int nIndex = 0;
				for (; nIndex < m_PassCondtionList.Count; ++nIndex) {
					if (m_PassCondtionList [nIndex].type == StagePassType.SPT_Toy) {
						bExist = true;
						break;
					}
				}

				if (bExist) {
					m_PassCondtionList [nIndex].val = m_ToyInfoList.Count;
				} else {
					StagePass pass = new StagePass ();
					pass.type = StagePassType.SPT_Toy;
					pass.subtype = StagePassSubType.SPST_None;
					pass.val = m_ToyInfoList.Count;
					m_PassCondtionList.Add (pass);
				}
			}
		}

		private void ParseDropDirection(string data)
		{
			if (string.IsNullOrEmpty(data)) {
				return;
			}
			// Stored as a plain int for other code to read. An empty value leaves the 0 that Reset
			// set.
			m_DropDirection = int.Parse(data);
		}

		/// <summary>
		/// Builds a summary from the parsed lists. When a type repeats, the later entry overwrites
		/// the earlier one.
		/// </summary>
		public StageConditionData ToStageConditionData() {

			StageConditionData stStageConditionData = new StageConditionData ();

			foreach (StagePass pass in m_PassCondtionList) {
				if (pass.type == StagePassType.SPT_Monster) {
					if (m_BossIdList.Count > 0) {
						// The monster target comes from the first boss id, not from the
						// condition's own value. It stays unset if there are no bosses.
						stStageConditionData.Monster = m_BossIdList [0];
					}
				} else if (pass.type == StagePassType.SPT_Ice) {
					stStageConditionData.Ice = pass.val;
				} else if (pass.type == StagePassType.SPT_Box) {
					stStageConditionData.Box = pass.val;
				} else if (pass.type == StagePassType.SPT_Toy) {
					stStageConditionData.Toy = pass.val;
				} else if (pass.type == StagePassType.SPT_Collect) {
					stStageConditionData.Collect = pass.val;
				} else if (pass.type == StagePassType.SPT_Animal) {
					stStageConditionData.Animal = true;
					// Only subtypes SPST_0 to SPST_5 fill ChessCounts. Any other subtype still
					// sets Animal but records no count.
					if (pass.subtype == StagePassSubType.SPST_0) {
						stStageConditionData.ChessCounts[0] = pass.val;
					} else if (pass.subtype == StagePassSubType.SPST_1) {
						stStageConditionData.ChessCounts[1] = pass.val;
					} else if (pass.subtype == StagePassSubType.SPST_2) {
						stStageConditionData.ChessCounts[2] = pass.val;
					} else if (pass.subtype == StagePassSubType.SPST_3) {
						stStageConditionData.ChessCounts[3] = pass.val;
					} else if (pass.subtype == StagePassSubType.SPST_4) {
						stStageConditionData.ChessCounts[4] = pass.val;
					} else if (pass.subtype == StagePassSubType.SPST_5) {
						stStageConditionData.ChessCounts[5] = pass.val;
					
					}
				}
			}

			foreach (StageLevel pass in m_PassLevelList) {
				if (pass.type == StageType.Stage_Step) {
					// Each match overwrites the last, so the final Stage_Step entry wins.
					stStageConditionData.Step = pass.value;
				}
			}

			// Scores are copied only when exactly three were parsed. Any other count leaves
			// Score1–Score3 at their defaults.
			if (m_PassScoreList.Count == 3) {
				stStageConditionData.Score1 = (int)m_PassScoreList[0];
				stStageConditionData.Score2 = (int)m_PassScoreList[1];
				stStageConditionData.Score3 = (int)m_PassScoreList[2];
			}

			return stStageConditionData;
		}

		private void Reset()
		{
			// Everything a level file sets is cleared, so nothing carries over between LoadFile
			// calls on the same instance.
			m_ChessDataList.Clear();
			//创建64个棋盘格子
			for (int i = 0; i < MaxChessCount; ++i)
			{
				// New cell objects replace the old ones, so attribute lists from an earlier load
				// are dropped, not cleared in place.
				m_ChessDataList.Add(new StageChessData());
			}

			m_PassCondtionList.Clear ();
			m_PassScoreList.Clear ();
			m_PassLevelList.Clear ();
			m_CollectDropList.Clear ();
			m_CollectDropTrigList.Clear ();
			m_BossIdList.Clear ();
			m_ToyInfoList.Clear ();
			m_GuideScript = null;
			m_AnimCount = 0;
			m_DropDirection = 0;
		}
    }


	/// <summary>
	/// A board coordinate compared by value, so two instances with the same row and column match as
	/// dictionary keys or set members.
	/// </summary>
	public class BoardPos
	{
		public BoardPos(int row, int col)
		{
			m_Row = row;
			m_Col = col;
		}

		protected bool Equals(BoardPos other)
		{
			return m_Row == other.m_Row && m_Col == other.m_Col;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requiring the exact runtime type means a subclass instance never equals a plain
			// BoardPos.
			if (obj.GetType() != GetType()) return false;
			return Equals((BoardPos)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// For example, row 2 and column 3 give (2*397)^3 = 793. Overflow wraps because of
				// unchecked. Changing m_Row or m_Col while the object is a hash key leaves it in
				// the wrong bucket.
				return (m_Row * 397) ^ m_Col;
			}
		}

		public int m_Row;
		public int m_Col;
	}

	/**
     * 关卡等级
     */
	public class StageLevel
	{
		public StageType type;
		public int value;
	}

	/**
     * 过关条件
     */
	public class StagePass
	{
		/// <summary>
		/// Taken from m_PassTypeKeywordMap by the group's first field.
		/// </summary>
		public StagePassType type;
		/// <summary>
		/// Set only for Collect and Animal conditions and for toy conditions that ParseToy creates.
		/// </summary>
		public StagePassSubType subtype;
		/// <summary>
		/// A count or target whose field depends on the type: the second field for most types, the
		/// third for Collect and Animal.
		/// </summary>
		public int val;

		public string ToString()
		{
			return "StagePassType:" + type + " val:" + val;
		}
	}

	/**
     * 游戏道具
     */
	public class StageItem
	{
		//道具类型
		public int ItemId;
		//道具个数
		public int ItemCount;
	}

	/**
     * 掉落内容
     */
	public class CollectDropData
	{
		//掉落类型
		public int DropType;
		//掉落行
		public int DropRow;
		//掉落列
		public int DropCol;
	}

	/**
     * 掉落触发
     */
	public class CollectDropTrig
	{
		//消除元素的起始范围块ID
		public int TrigStart;
		//消除元素的结束范围块ID
		public int TrigEnd;
	}

	//棋子属性
	public class StageChessAttr
	{
		/// <summary>
		/// Taken from the cell keyword map. The three values come from the group's second to fourth
		/// fields, and ice keeps val1 at 1 or more.
		/// </summary>
		public StageChessType chesstype;
		public int val1;
		public int val2;
		public int val3;
	}

	//关卡棋盘配置数据
	public class StageChessData
	{
		/// <summary>
		/// Holds one cell's attributes in config order, with any default "A" last.
		/// </summary>
		public List<StageChessAttr> ChessAttrAry = new List<StageChessAttr>();
	}


	/// <summary>
	/// One bracketed group as trimmed strings. The value fields default to "0" so missing fields
	/// parse as 0, while NodeType has no default.
	/// </summary>
	public class NodeData
	{
		public string NodeType;
		public string NodeVal1 = "0";
		public string NodeVal2 = "0";
		public string NodeVal3 = "0";
		public string NodeVal4 = "0";
	}

	public class PassInfo
	{
		/// <summary>
		/// Both fields start at the enums' None members until a caller sets them.
		/// </summary>
		public StagePassType type = StagePassType.SPT_None;
		public StagePassSubType subtype = StagePassSubType.SPST_None;
	}

	public class ToyNodeInfo
	{
		public int Width;
		public int Height;
		/// <summary>
		/// Starts at -1 as "not placed". ParseToy always overwrites it from the config.
		/// </summary>
		public int InitRow = -1;
		public int InitCol = -1;
		public int SliceId;
	}
}
