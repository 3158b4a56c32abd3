using zoo;

/// <summary>
/// The stage's guide data, kept for the board it was made for.
/// </summary>
public class GuideSystem
{
    private Board mBoard;

    public void Init(Board board)
    {
        mBoard = board;
    }
}
