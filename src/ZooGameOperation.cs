/// <summary>
/// Operations that move a stage between ZooGameState states.
/// </summary>
public enum ZooGameOperation
{
    GAME_READY,
    PLAYING,
    USE_TOOL,
    USE_TOOL_COMPLETE,
    USER_GUIDE,
    PAUSE
}
