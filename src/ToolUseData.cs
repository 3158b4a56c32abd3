/*
 * Pairs a chess tool type with an integer value for its use.
 */
using zoo;

public class ToolUseData
{
    public ChessToolType mToolType;
    public int mValue;
}
