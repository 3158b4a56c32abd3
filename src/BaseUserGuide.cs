using UnityEngine;
using zoo;

/// <summary>
/// Base of the in-stage guides: the guide's panel, text and pet, and the board tiles it lifts above
/// its mask.
/// </summary>
public class BaseUserGuide : MonoBehaviour
{
    public GameObject ButtonPanel;
    public GameObject GuideContainer;
    public UILabel GuideTextLabel;
    public UISprite PetSprite;

    protected GameScene mGameScene;

    protected virtual void InitChessList()
    {
    }

    protected void UpLayer(int row, int col, bool canSwap)
    {
    }

    public bool Match(Chess firstChess, Chess secondChess)
    {
        return true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
