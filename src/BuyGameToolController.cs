using UnityEngine;
using zoo;

/// <summary>
/// The dialog that offers a tool the player has none of.
/// </summary>
public class BuyGameToolController : MonoBehaviour
{
    public ChessToolType CurrentChessToolType { get; set; }
}
