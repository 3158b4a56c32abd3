/*
 * Plain constants for the board game: board size, directions, erase effects, board and piece
 * states, piece kinds and attributes, tools, stage goals and guide steps. There is no logic;
 * members given an explicit number keep it, while members without one count up from the member
 * before, so inserting or reordering them shifts every later value. Several enums use -1 as an
 * empty value, and several end with a member that is a count or sits one past the last real value.
 */
namespace zoo
{
    /// <summary>
    /// Single-member enum used as a constant; reading it as a number needs a cast such as
    /// (int)BoardMaxRowDef.BoardMaxRow, which gives 8.
    /// </summary>
    public enum BoardMaxRowDef
    {
        BoardMaxRow = 8,//棋盘最大行数
    }
    public enum BoardMaxColDef
    {
        BoardMaxCol = 8,//棋盘最大列数
    }
    public enum BackGroundItemType
    {
        BGIT_NONE = 0,//背景块，没有任何背景块的类型
        BGIT_BLANK = 1,//背景块，空白背景
    }

    //方向相关定义
    public enum NeighborDirect
    {
        /// <summary>
        /// Opposite directions differ only in the lowest bit: TOP 0 XOR 1 gives BOTTOM 1, and LEFT
        /// 2 XOR 1 gives RIGHT 3.
        /// </summary>
        NeiDir_TOP = 0,//上方向
        NeiDir_BOTTOM = 1,//下方向
        NeiDir_LEFT = 2,//左方向
        NeiDir_RIGHT = 3,//右方向
    }

    /// <summary>
    /// Same four numbers as NeighborDirect, so an int cast maps one onto the other member for
    /// member.
    /// </summary>
    public enum BoardNeighborDirection
    {
        BND_TOP = 0,//上方向
        BND_BOTTOM = 1,//下方向
        BND_LEFT = 2,//左方向
        BND_RIGHT = 3,//右方向
    }

    //消除方向定义
    public enum BlockOrientation
    {
        BO_Vertical = 0,//垂直方向
        BO_Horizontal = 1,//水平方向
        /// <summary>
        /// Its value 2 equals the count of the two single orientations before it.
        /// </summary>
        BO_SUM = 2,//垂直或水平方向
    }
    public enum BonusType
    {
        BT_Star1 = 1,//达到1星级奖励
        BT_Star2 = 2,//达到2星级奖励
        BT_Star3 = 3,//达到3星级奖励
        BT_5Peng = 4//激发一次5Peng 奖励
    }

    //爆炸效果类型
    public enum EraseType
    {
        ET_NORMAL_ERASE = 0,//普通爆炸，直接消除
        ET_DROP_ERASE = 1,//重力爆炸（从上掉下来的特殊块爆炸）
        ET_BOMB_ERASE = 2,//炸弹爆炸（特殊块被周边特殊块引燃爆炸）
        ET_CROSS_BOMB_ERASE = 3,//10字型炸弹爆炸
        ET_GHOST_ERASE = 4,//遗体块爆炸
        ET_SNAKE_ERASE = 5,//贪吃蛇块爆炸
    }

    /// <summary>
    /// States number 0 to 19 without gaps, grouped by phase: swap, crush, drop and special-effect
    /// states.
    /// </summary>
    public enum BoardState
    {
        BS_NONE = 0,//非提示和非非提示，棋盘状态恢复初始值

        //棋盘是否提示可动物件的状态
        BS_BALANCE = 1,//以上两种情况之外的状态
        BS_EXCHANGEITEMFAILED = 2,//交换物件失败，交换回原位置
        BS_EXCHANGEITEMING = 3,//物件在交换位置，还没播放交换位置
        BS_EXCHANGEITEMEND = 4,//交换物件的动作完成
        BS_TOOL_EXCHANGEITEMEND = 5,//工具交换完成

        //棋盘物件消除状态
        BS_ITEMCRUSHING = 6,//物件正被播放消除
        BS_CRUSHEND = 7,//物件消除动作完成

        //棋盘物件从上方掉落
        BS_DROPITEMING = 8, //物件正在从上掉落
        BS_DROPITEMEND = 9, //物件掉落动作完成

        //特殊块相关
        BS_SPECIALEXTWOSTAGE = 10,//引爆特殊块 两阶段 闪动等待
        BS_LASTPANG = 11, // 热门巫术 用特效连续消除棋盘棋子
        BS_SLIDE = 12, // 物件下滑
        BS_READYCRUSH = 13, // 准备消除
        BS_CRUSH = 14, // 正式消除
        BS_DEAD = 15, // 消除后余存
        BS_DROP = 16, // 物件下落
        BS_COMPLETE = 17, // 物件下落后重新匹配消除
        BS_STEPREWARD = 18, // 步数奖励
        BS_GAMERESULTTIP = 19,
    }

    /// <summary>
    /// Only START has an explicit number, so the rest count up: DROPEND 1, LASTPANG 2, SWAPBEGIN 3,
    /// and so on to GAMERESULT 10.
    /// </summary>
    public enum GameOperation
    {
        START = 0,
        DROPEND,
        LASTPANG,

        SWAPBEGIN,
        SWAPEND,

        CHESSCRUSHING,
        CRUSHEND,
        DROPPING,

        COMPLETE,
        STEPREWARD,

        GAMERESULT
    }

    //return the exchanging chess result.
    public enum ExchangeChessResult
    {
        ECR_None = 0,
        ECR_NormalExchangeSucc = 1,
        ECR_ExchangeFailed = 2,
        ECR_BothSpecialItemExchange = 3,
        ECR_OneGasExchange = 4,
    };

    //result of exchanging special chess 
    public enum SpecialExchangeResult
    {
        SER_None = 0,
        SER_SingleStageEx = 1,
        SER_TwoStageEx = 2,
    };

    //the  moving chess's attribute
    public enum MovingChessAttr
    {
        /// <summary>
        /// -1 marks no attribute, keeping 0 for the plain unit.
        /// </summary>
        CT_None = -1,
        CT_NormalUnit = 0,
        CT_SpecialVerticalShockWave = 1,//竖条炸弹
        CT_SpecialHorizontalShockWave = 2,//横条炸弹
        CT_SpecialHurricane = 3,
        CT_SpecialGas = 4,
        CT_COLLECT1 = 5,
        CT_COLLECT2 = 6,
    };

    //the moving chess's type
    public enum MovingChessType
    {
        MCT_None = -1,
        MCT_0 = 0,
        MCT_1 = 1,
        MCT_2 = 2,
        MCT_3 = 3,
        MCT_4 = 4,
        MCT_5 = 5,
        /// <summary>
        /// TYPENUM 6 is the count of MCT_0 to MCT_5, so those kinds are the values 0 through
        /// TYPENUM minus 1; the members from 16 up lie outside that range.
        /// </summary>
        MCT_TYPENUM = 6,
        MCT_COLLECT1 = 16,
        MCT_COLLECT2 = 17,
        MCT_SpecialGas = 18,
        MCT_EMPTY = 19,
        MCT_RANDOM = 20,
    };

    //moving chess's initial showing attribute
    public enum MovingChessShowAttr
    {
        MCShow_None=0,

        MCShow_ThickCrossShockWave = 1, // 同时消除上下左右的交错横竖条

        MCShow_Gas2Gas = 2,//消除棋盘上所有的小怪块
        MCShow_Gas2Normal = 3,//消除棋盘上所有普通块
        MCShow_Gas2Special = 4,//消除棋盘上所有特殊块
        MCShow_CrossShockWave = 5
    };

    //被引燃物体的类型
    public enum DelayType
    {
        /// <summary>
        /// The members after DELAY_NONE count up implicitly: GAS2GAS 1, GAS2HURRICANE 2,
        /// GAS2SHOCK_WAVE 3.
        /// </summary>
        DELAY_NONE = 0,
        DELAY_GAS2GAS,
        DELAY_GAS2HURRICANE,
        DELAY_GAS2SHOCK_WAVE,
    }

    //检查是否可交换的时候, 移动棋子的移动方向
    public enum WalkDirection
    {
        WD_NONE = 0,
        WD_HORIZONTAL,//水平
        WD_VERTICAL,//垂直
        WD_OBLIQUE//斜向
    }

    // 工具类型
    public enum ChessToolType
    {
        /// <summary>
        /// Tools run 1 to 11; COUNT is 12, one past the last tool, and NONE is 13, above COUNT.
        /// </summary>
        DISAPPEAR = 1,//消掉底层物块
        REARRANGE = 2,//重新排列
        EXCHANGE = 3,//交换
        ADDGLASSES = 4,//获得冰
        ADD5STEPS = 5,//增加5步
        BEFORE_ADDSTEPS = 6,//增加5步的预售
        BEFORE_SPECIALGAS = 7,//大怪兽的预售
        BEFORE_SPECIALGLASS = 8,
        RANDOMITEM = 9,
        BEFORE_ADD3STEPS = 10,//增加3步的预售
        BEFORE_SPECIALHURRICAN = 11,//旋风鸟的预售
        COUNT = 12,//道具个数
        NONE = 13,//没有道具
    };

    /// <summary>
    /// scene state
    /// </summary>
    public enum ChessState
    {
        /// <summary>
        /// With -1 as the invalid state, a zero-initialised field reads as CS_Stable rather than
        /// CS_None.
        /// </summary>
        CS_None = -1,//状态无效
        CS_Stable = 0,//棋子处于静态稳定状态,或者说，棋盘上已经不具有可消除 以及可掉落的棋子
        CS_Walk = 1,//棋子需要响应移动交换操作，但是需要首先判定其是否可以交换，移动到的位置是否可以放置得下
        CS_Crush = 2,//棋子可以消除，棋子需要消除
        CS_LastpangCrush = 3,//棋子可以通过棋子之间的消除顺序变化来实现联锁消除。
        CS_Dead = 4,//棋子被命令消除
        CS_Active = 5,//棋子的可以被触发消除
        CS_Change_Tool = 6,
        CS_Change_ToolActive = 7,
        CS_WaveLineTopLeft = 8,
        CS_WaveLineTopRight = 9,
        CS_WaveLineBottomLeft = 10,
        CS_WaveLineBottomRight = 11,
        CS_Play = 12,
        CS_Disapper_Tool_Crush = 13,
        CS_Gas_Explosion_Active = 14,

        // 炸弹对气泡延迟消除
        CS_Delay_Crush = 15,

        CS_DropEnd = 16,
    }; 

    
    public enum StageChessType
    {
        /// <summary>
        /// Only the first three members have explicit numbers; the rest count on from Chess_Blank
        /// 1, giving Chess_Ice 2, Chess_Red 10 and Chess_Collect2 19, as the trailing notes show.
        /// </summary>
        Chess_None = -1,
        Chess_Normal = 0,
        Chess_Blank = 1,
        Chess_Ice,//2
        Chess_Cage,
        Chess_Box,
        Chess_DropPoint,
        Chess_RetrivePoint,
        Chess_Conveyer,
        Chess_WormHole,
        Chess_CollectPoint,
        Chess_Red,//10
        Chess_Yellow,
        Chess_Green,
        Chess_Brown,
        Chess_Purple,
        Chess_Blue,
        Chess_Black,
        Chess_Ghost,
        Chess_Collect1,
        Chess_Collect2,//19,
    }

    public enum StageType
    {
        Stage_None = -1,
        Stage_Step = 0,
        Stage_Time = 1,
    }

    public enum StagePassType
    {
        SPT_None = -1,
        SPT_Score = 5,
        SPT_Ice = 6,
        SPT_Box = 7,
        SPT_Collect = 8,
        SPT_Monster = 9,
        SPT_Step = 10,
        SPT_Animal = 11,
        SPT_Toy = 12,
    }

    /// <summary>
    /// SPST_0 to SPST_5 run 2 to 7, each two above the MCT_0 to MCT_5 number with the same digit;
    /// for example SPST_3 is 5 while MCT_3 is 3.
    /// </summary>
    public enum StagePassSubType
    {
        SPST_None = -1,
        SPST_Collect1 = 0,
        SPST_Collect2 = 1,
        SPST_0 = 2,
        SPST_1 = 3,
        SPST_2 = 4,
        SPST_3 = 5,
        SPST_4 = 6,
        SPST_5 = 7,
    }

    /// <summary>
    /// Implicitly numbered from SCT_NONE 0; SCT_NUM 10 equals the number of members before it, NONE
    /// included.
    /// </summary>
    public enum StaticChessType
    {
        SCT_NONE,
        SCT_ICE, //1
        SCT_DEEPICE, //2
        SCT_SECOND_BLOOD_BOX, //3
        SCT_CAGE, //4
        SCT_BOX, //5
        SCT_WormHoleIn, //6
        SCT_WormHoleOut, //7
        SCT_DROP_POINT, //8
        SCT_COLLECT_POINT, //9
        SCT_NUM,//10
    }

    public enum CollectAnimType
    {
        CAT_None = -1,
        CAT_Toy = 0,
    }

    /// <summary>
    /// Implicitly numbered 0 to 15, which differs from MovingChessAttr: NormalUnit is 1 here but
    /// CT_NormalUnit is 0 there, so a plain int cast between the two lands one member off, e.g.
    /// CT_NormalUnit becomes None.
    /// </summary>
    public enum ComputeType
    {
        None,
        NormalUnit,
        SpecialVerticalShockWave, //炸弹竖直
        SpecialHorizontalShockWave, //炸弹横向
        SpecialHurricane, //飓风
        SpecialGas, //360度气
        CrossShockWave, //炸弹十字型
        BigHurricane,
        ThickCrossShockWave, //炸弹T型
        
        AllShockWave,
        AllHurricane,
        AllGos,

        COLLECT1,
        COLLECT2,
        LASTPANG,
        Toy,
    }

    public enum GuideInstructionType
    {
        GIT_Desc = 0, // 描述响应

        GIT_Operation = 1, // 操作响应
    }

    public enum GuideOperationType
    {
        GOT_AnyTouch = 0,

        GOT_RectTouch = 1,
    }

    public enum GuideShotType
    {
        GST_None = 0,
        GST_Mask = 1, // 遮罩
        GST_DIALOG = 2, // 人物对话
        GST_ANIM = 3, // 动画放映
        GST_OP2NEXT = 4, // 操作跳转
    }
}
