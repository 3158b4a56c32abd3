/// <summary>
/// States of a stage in play; a new ZooGameStateManager starts in NONE.
/// </summary>
public enum ZooGameState
{
    NONE,
    GAMEREADY,
    PLAYING,
    USINGTOOL,
    USERGUIDE,
    PAUSE
}
