using System.Collections.Generic;
using UnityEngine;
using zoo;

/// <summary>
/// Base of the in-stage guides: the guide's panel, text and pet, and the board pieces it lifts above
/// its mask. Only a swap of two lifted pieces marked swappable is let through.
/// </summary>
public class BaseUserGuide : MonoBehaviour
{
    public GameObject ButtonPanel;
    public GameObject GuideContainer;
    public UILabel GuideTextLabel;
    public UISprite PetSprite;

    protected GameScene mGameScene;

    private readonly List<Chess> mUpChess = new List<Chess>();
    private readonly List<BoardPos> mSwapPos = new List<BoardPos>();

    void Start()
    {
        mGameScene = zooGame.Instance.CurrentGameScene;
        InitChessList();
    }

    protected virtual void InitChessList()
    {
    }

    protected void UpLayer(int row, int col, bool canSwap)
    {
        Chess chess = mGameScene.GameLogicManager.GetMovingChess(row, col).ChessComp;
        chess.AboveAllLayer();
        mUpChess.Add(chess);
        if (canSwap)
        {
            mSwapPos.Add(new BoardPos(row, col));
        }
    }

    public bool Match(Chess firstChess, Chess secondChess)
    {
        return mSwapPos.Contains(new BoardPos(firstChess.Row, firstChess.Col))
            && mSwapPos.Contains(new BoardPos(secondChess.Row, secondChess.Col));
    }

    public void Hide()
    {
        foreach (Chess chess in mUpChess)
        {
            if (chess != null)
            {
                chess.ToDefaultLayer();
            }
        }
        gameObject.SetActive(false);
    }
}
