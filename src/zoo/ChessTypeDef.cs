/*
 * Holds one mutable static integer, MaxChessCount, initialised to 64.
 */
namespace zoo
{
    public class ChessTypeDef
    {
        public static int MaxChessCount = 64;
    }
}
