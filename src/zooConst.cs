/// <summary>
/// The game's constants: saved keys, guide ids, animation times, depths and names.
/// </summary>
public static class zooConst
{
    /// <summary>How many times a stage offers five more steps.</summary>
    public const int Max5StepsCount = 1;
    /// <summary>Reward pieces per step left at the end of a stage.</summary>
    public const int StepToReward = 1;
    public const float RayDistance = 100f;

    public const string BoardGridRoot = "BoardGridRoot";
    public const string MovingChessRoot = "MovingChessRoot";
    public const string RayBubbleRoot = "RayBubbleRoot";
    public const string StaticChessRoot = "StaticChessRoot";

    public enum LastPangType
    {
        LastPang,
        StepReward,
        StepRewardPetEnd,
        SingleLastPang
    }

    public static class PlayerKey
    {
        public const string BuyGiftOne = "BuyGiftOne";
        public const string EnKey = "EnKey";
        public const string GamePlayerBackup1 = "GamePlayerBackup1";
        public const string ServerTimeDiff = "ServerTimeDiff";
    }

    /// <summary>
    /// Menu guide ids, in the order the guide runs; they share the finished list with stage numbers.
    /// </summary>
    public static class UIUserGuide
    {
        public const int Stage1ClickBack = 100001;
        public const int NpcGoAway = 100002;
        public const int ExchangeTool = 100003;
        public const int ExchangeGoldKey = 100004;
        public const int ConfirmExchange = 100005;
        public const int CloseExchange = 100006;
        public const int ClickPet = 100007;
        public const int ChoosePetButton = 100008;
        public const int ChooseFirstPet = 100009;
        public const int CloseChoosePet = 100010;
        public const int ClosePlayerPet = 100011;
    }

    /// <summary>
    /// Animation and wait times, in seconds.
    /// </summary>
    public static class LaterTimes
    {
        public const float ChessCrushTime = 0.3f;
        public const float ChessGasCrushingTime = 0.5f;
        public const float DelayCrushTime = 0.2f;
        public const float DelayGasCrushTime = 0.4f;
        public const float DropAnimTime = 0.2f;
        public const float GasLineTime = 0.3f;
        public const float LastDelayCrushTime = 0.1f;
        public const float LastDelayGasCrushTime = 0.2f;
        public const float LastPangWaitTime = 0.5f;
        public const float RearrangeStep1WaitTime = 0.5f;
        public const float ShockWaveCrushRecyleTime = 0.5f;
        public const float ShockWaveCrushTime = 0.3f;
        public const float StageCompleteWaitTime = 1f;
        public const float StaticChessCrushTime = 0.3f;
        public const float WaitStepRewardTime = 0.3f;
        public const float WaitStepRewardTotalTime = 1.5f;
    }

    /// <summary>
    /// Depths (z) of the board's layers: a smaller z is nearer the camera. The tool mask lies behind
    /// the pieces, so a tap on a piece reaches it and a tap beside the board reaches the mask.
    /// </summary>
    public static class SortingOrders
    {
        public const float BoardGrid = 3f;
        public const float BgMask = 2f;
        public const float Ice = 1f;
        public const float Chess = 0f;
        public const float Box = -1f;
        public const float AboveSpecial = -2f;
        public const float AboveAll = -3f;
    }

    public static class AnimNames
    {
        public const string ChessCrush = "ChessCrush";
        public const string ChessDrop = "ChessDrop";
        public const string ChessDropUp = "ChessDropUp";
        public const string ChessSwap = "ChessSwap";
        public const string Gas = "Gas";
    }
}
