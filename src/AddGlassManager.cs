/*
 * Shows two shockwave choice objects, one horizontal and one vertical, beside a selected chess and
 * reports which one the player touched. WaitingForChooseGlasses gives both renderers the chess's
 * shockwave material, stores the chess, sets the waiting flag and moves the two objects next to
 * its cell. GetChoosedChessAttr then casts a ray from the pointer and maps the hit object's name
 * to a shockwave attribute. Reset returns the chess to its default layer, unselects it and clears
 * the state, so GetBoardPos and MovingChess only hold a chess between those two calls.
 */
using UnityEngine;
using zoo;

public class AddGlassManager : MonoBehaviour {
    public MeshRenderer HRenderer;
    public MeshRenderer VRenderer;
    private bool mIsWaiting = false;
    private MovingChess mCurrentMovingChess;

    public bool IsWaiting
    {
        get { return mIsWaiting; }
    }

    public MovingChess MovingChess
    {
        get { return mCurrentMovingChess; }
    }

    void Awake()
    {
        // When zooGame.Reverse is set, both parents turn 180 degrees around z. ResetPos later
        // changes only their positions, so this flip stays for the object's lifetime.
        if (zooGame.Reverse)
        {
            HRenderer.transform.parent.localRotation = Quaternion.Euler(0, 0, 180);
            VRenderer.transform.parent.localRotation = Quaternion.Euler(0, 0, 180);
        }
        else
        {
            HRenderer.transform.parent.localRotation = Quaternion.Euler(0, 0, 0);
            VRenderer.transform.parent.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public void WaitingForChooseGlasses(MovingChess movingChess)
    {
        // Both renderers share one material taken from the chess, so the two choices look alike.
        Material commonMaterial = movingChess.ChessComp.ShockwaveMat;
        HRenderer.material = commonMaterial;
        VRenderer.material = commonMaterial;

        mCurrentMovingChess = movingChess;
        mIsWaiting = true;

        ResetPos(movingChess);
    }

    /// <summary>
    /// Picks local offsets for the two parents from where the chess cell lies: one branch for each
    /// of the four corners, then the first row, first column and last column, otherwise the
    /// defaults. Example: a chess at row 0, col 3 on a wider board takes the first-row branch,
    /// giving hmove (1,-1) and vmove (-1,-1). A last-row cell that is not a corner matches no
    /// branch and keeps the defaults.
    /// </summary>
    private void ResetPos(MovingChess movingChess)
    {
        BoardPos pos = movingChess.GetCurGrid();
        int row = (int)BoardMaxRowDef.BoardMaxRow;
        int col = (int)BoardMaxColDef.BoardMaxCol;

        Vector3 hmove = new Vector3(1, 1);
        Vector3 vmove = new Vector3(-1, 1);
        if (pos.m_Row == 0  && pos.m_Col == 0)          // 左上
        {
            hmove = new Vector3(1, 0);
            vmove = new Vector3(0, -1);
        }
        else if (pos.m_Row == row - 1 && pos.m_Col == 0)   // 左下
        {
            hmove = new Vector3(1, 0);
            vmove = new Vector3(0, 1);
        }
        else if (pos.m_Row == 0 && pos.m_Col == col - 1)   // 右上
        {
            hmove = new Vector3(-1, 0);
            vmove = new Vector3(0, -1);
        }
        else if (pos.m_Row == row - 1 && pos.m_Col == col - 1)  // 右下
        {
            hmove = new Vector3(-1, 0);
            vmove = new Vector3(0, 1);
        }
        else if (pos.m_Row == 0)         // 顶部
        {
            hmove = new Vector3(1, -1);
            vmove = new Vector3(-1, -1);
        }
        else if (pos.m_Col == 0)         // 左部
        {
            hmove = new Vector3(1, -1);
            vmove = new Vector3(1, 1);
        }
        else if (pos.m_Col == col - 1)         // 右部
        {
            hmove = new Vector3(-1, -1);
            vmove = new Vector3(-1, 1);
        }

        HRenderer.transform.parent.gameObject.transform.localPosition = hmove;
        VRenderer.transform.parent.gameObject.transform.localPosition = vmove;
    }

    /// <summary>
    /// Returns CT_None when nothing is hit or the hit object's name is neither "VGlasses" nor
    /// "HGlasses". The names must match exactly.
    /// </summary>
    public MovingChessAttr GetChoosedChessAttr()
    {
        GameObject targetGameObject = GetTouchedObject();

        if (targetGameObject != null)
        {
            if (targetGameObject.name == "VGlasses")
            {
                return MovingChessAttr.CT_SpecialVerticalShockWave;
            }
            else if (targetGameObject.name == "HGlasses")
            {
                return MovingChessAttr.CT_SpecialHorizontalShockWave;
            }
        }
        return MovingChessAttr.CT_None;
    }

    /// <summary>
    /// Reads the held chess, so it needs a WaitingForChooseGlasses call with no Reset since.
    /// </summary>
    public BoardPos GetBoardPos()
    {
        return mCurrentMovingChess.GetCurGrid();
    }


    private GameObject GetTouchedObject()
    {
        // The ray runs from the main camera through the mouse position, limited to
        // zooConst.RayDistance. It returns the hit's transform object, or null on a miss.
        Ray ray = zooGame.Instance.MainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast (ray,out hit,zooConst.RayDistance)) {
             return hit.transform.gameObject;
        }
        return null;
    }

    /// <summary>
    /// When no chess is held, only the fields are cleared.
    /// </summary>
    public void Reset()
    {
        if (mCurrentMovingChess != null)
        {
            mCurrentMovingChess.ChessComp.ToDefaultLayer();
            mCurrentMovingChess.ChessComp.UnChoose();
        }
        mCurrentMovingChess = null;
        mIsWaiting = false;
    }
}
