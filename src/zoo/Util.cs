/*
 * Swaps the two list references the caller holds; neither list's contents change.
 */
using System.Collections.Generic;

namespace zoo
{
    public static class Util
    {
        public static void Swap(ref List<BoardPos> first, ref List<BoardPos> second)
        {
            List<BoardPos> temp = first;
            first = second;
            second = temp;
        }
    }
}
