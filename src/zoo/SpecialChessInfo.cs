/*
 * Pairs a moving-chess type with its attribute in a plain data holder.
 */
using UnityEngine;

namespace zoo {
    public class SpecialChessInfo
    {
        public MovingChessType type;
        public MovingChessAttr attr; 
    }

}
