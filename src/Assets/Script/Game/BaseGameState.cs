/*
 * Declares an empty game-state class with no members.
 */
using UnityEngine;

namespace Assets.Script.Game
{
    public class BaseGameState
    {
    }
}
