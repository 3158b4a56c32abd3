/*
 * A single shared tooltip panel that shows details for one pack item or a list of them, next to
 * the UI widget that was tapped. Each call clears the content container, loads a prefab from
 * Resources, lets ZToolTipItem fill it and report its height, clamps that height onto the panel
 * widget, then shows and positions the panel beside the target. Calling again with the same target
 * hides the panel instead, so repeated taps toggle it. Awake registers the instance and
 * deactivates the object, and GetInstance returns the last instance whose Awake ran.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ZToolTip : MonoBehaviour
{

    /// <summary>
    /// Panel height is clamped between this and MAX_HEIGHT, so content reporting 150 still gets a
    /// 250-high panel.
    /// </summary>
    private const int MIN_HEIGHT = 250;

    /// <summary>
    /// Content taller than this is cut to 800, so a reported 900 becomes 800.
    /// </summary>
    private const int MAX_HEIGHT = 800;

    public GameObject ContentContainer;

    public Camera UiCamera;

    /// <summary>
    /// The widget the tooltip is attached to; it also serves as the toggle key and is cleared by
    /// Hide.
    /// </summary>
    private GameObject mTarget;

    private UIWidget mToolTipWidget;

    /// <summary>
    /// Overwritten by each AddTipData call with the content height plus 50, before clamping.
    /// </summary>
    private int mHeight = 300;

    private int itemHeight = 80;

    private bool mIsShow;

    private static ZToolTip sInstance;

    public static ZToolTip GetInstance()
    {
        return sInstance;
    }

    void Awake()
    {
        // The panel starts hidden; Show reactivates it.
        sInstance = this;
        gameObject.SetActive(false);
    }

    

    public void AddToolTipItem(PackItem packItem, GameObject target)
    {
        // A second tap on the same target closes the tooltip, and because Hide clears mTarget, a
        // third tap opens it again.
        if (mTarget == target)
        {
            Hide();
            return;
        }
        mTarget = target;
        mToolTipWidget = gameObject.GetComponent<UIWidget>();
        // Old content is destroyed first, so only one content prefab sits in the container.
        ZooUtils.RemoveChildren(ContentContainer);
        AddTipData(packItem);
        // Content stays inactive while the panel is resized and positioned, and is switched on
        // only after Show has placed it.
        ContentContainer.SetActive(false);
        mToolTipWidget.height = Mathf.Clamp(mHeight, MIN_HEIGHT, MAX_HEIGHT);
        Show();
        ContentContainer.SetActive(true);
    }

    public void AddToolTipItems(List<PackItem> packItems, GameObject target, string title = "")
    {
        if (mTarget == target)
        {
            Hide();
            return;
        }

        mTarget = target;
        mToolTipWidget = gameObject.GetComponent<UIWidget>();
        ZooUtils.RemoveChildren(ContentContainer);
        AddTipData(packItems, title);
        ContentContainer.SetActive(false);
        mToolTipWidget.height = Mathf.Clamp(mHeight, MIN_HEIGHT, MAX_HEIGHT);
        Show();
        ContentContainer.SetActive(true);
    }

    IEnumerator LaterReposition()
    {
        yield return new WaitForEndOfFrame();
        ContentContainer.SetActive(true);
    }

    void AddTipData(List<PackItem> packItems, string title = "")
    {
        // Lists always use the multiple-row layout, with one row per item.
        var ToolTipMultiple = Resources.Load<GameObject>("ZToolTipMultiple");

        GameObject singleItem = Instantiate(ToolTipMultiple);
        singleItem.transform.parent = ContentContainer.transform;
        singleItem.transform.localScale = new Vector3(1, 1, 1);
        singleItem.transform.localPosition = Vector3.zero;
        var toolTipItem = singleItem.GetComponent<ZToolTipItem>();
        toolTipItem.UpdateData(packItems, title);
        // For example, rows totalling 230 give mHeight 280, which the caller then clamps.
        mHeight = toolTipItem.GetHeight() + 50;
      
    }

    void AddTipData(PackItem packItem)
    {
        GameObject prefav = null;
        // A gift uses the multiple-row layout because ZToolTipItem expands its contents into rows;
        // every other type gets the single-item layout.
        if (packItem.PackItemType == PackItemType.Gift)
        {
            prefav = Resources.Load<GameObject>("ZToolTipMultiple");
        }
        else
        {
            prefav = Resources.Load<GameObject>("ZToolTipEachItem");
        }

        GameObject singleItem = Instantiate(prefav);
        singleItem.transform.parent = ContentContainer.transform;
        singleItem.transform.localScale = new Vector3(1, 1, 1);
        singleItem.transform.localPosition = Vector3.zero;




        var toolTipItem = singleItem.GetComponent<ZToolTipItem>();
        toolTipItem.UpdateData(packItem);
        mHeight = toolTipItem.GetHeight() + 50;
   
    }


    /// <summary>
    /// True only when the point lies in the camera viewport, 0 to 1 inclusive on both axes; a
    /// viewport x of 1.02 returns false.
    /// </summary>
    private bool IsInScree(Vector2 point)
    {
        var viewportPoint = UiCamera.WorldToViewportPoint(point);
        


        if (viewportPoint.x > 1 || viewportPoint.x < 0 || viewportPoint.y > 1 || viewportPoint.y < 0)
        {
            return false;
        }



        return true;
    }

    /// <summary>
    /// Tries candidate placements in a fixed order and uses the first one whose two probe points
    /// fall inside the viewport; if none pass, the position is left as it was.
    /// </summary>
    private void RePosition()
    {
        var targetPosition = mTarget.transform.position;

        var targetWight = mTarget.GetComponent<UIWidget>();

        // l1 to l4 are the target's bottom-left, bottom-right, top-left and top-right corners in
        // world space, using half the widget size times lossyScale; width/2 is integer division,
        // so a width of 101 uses 50.
        var l1 = new Vector2(targetPosition.x - targetWight.width/2 * mTarget.transform.lossyScale.x, targetPosition.y - targetWight.height/2 *mTarget.transform.lossyScale.y);

        var l2 = new Vector2(targetPosition.x + targetWight.width / 2 * mTarget.transform.lossyScale.x, targetPosition.y - targetWight.height / 2 * mTarget.transform.lossyScale.y);

        var l3 = new Vector2(targetPosition.x - targetWight.width / 2 * mTarget.transform.lossyScale.x, targetPosition.y + targetWight.height / 2 * mTarget.transform.lossyScale.y);

        var l4 = new Vector2(targetPosition.x + targetWight.width / 2 * mTarget.transform.lossyScale.x, targetPosition.y + targetWight.height / 2 * mTarget.transform.lossyScale.y);


        // The panel's own size, converted to world units in the same way as the target's.
        var toolWidth = mToolTipWidget.width*transform.lossyScale.x;
        var toolHeight = mToolTipWidget.height*transform.lossyScale.y;

        //1 向上边
        var ps1 = l3 + new Vector2(toolWidth, 0);

        var ps2 = l3 + new Vector2(0, toolHeight);


        // First choice: the top-left probe, with the panel's position raised one panel height
        // above l3.
        if (IsInScree(ps1) && IsInScree(ps2))
        {
            transform.position = l3 + new Vector2(0, toolHeight);
            return;
        }

        ps1 = l4 + new Vector2(toolWidth, 0);

        ps2 = l4 - new Vector2(0, toolHeight);

        // Next choice: anchored at the target's top-right corner, probed one width to the right
        // and one height down.
        if (IsInScree(ps1) && IsInScree(ps2))
        {
            transform.position = l4;
            return;
        }

        ps1 = l3 - new Vector2(toolWidth, 0);

        ps2 = l3 - new Vector2(0, toolHeight);

        // Next choice: shifted one panel width left of the top-left corner.
        if (IsInScree(ps1) && IsInScree(ps2))
        {
            transform.position = l3 -  new Vector2(toolWidth, 0);
            return;
        }

        ps1 = l3 + new Vector2(toolWidth, 0);

        ps2 = l1 - new Vector2(0, toolHeight);

        if (IsInScree(ps1) && IsInScree(ps2))
        {
            transform.position = l1;
            return;
        }

        ps1 = l4 - new Vector2(toolWidth, 0);

        ps2 = l4 + new Vector2(0, toolHeight);

        if (IsInScree(ps1) && IsInScree(ps2))
        {
            transform.position = l4 + new Vector2(-toolWidth, toolHeight);
            return;
        }

        ps1 = l3 - new Vector2(toolWidth, 0);

        ps2 = l4 + new Vector2(0, toolHeight);

        if (IsInScree(ps1) && IsInScree(ps2))
        {
            transform.position = new Vector3(l3.x - toolWidth, l4.y + toolHeight);
            return;
        }

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = UiCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only a click whose ray hits a collider within zooConst.RayDistance can hide the
            // panel; a click that hits nothing leaves it open.
            if (Physics.Raycast(ray, out hit, zooConst.RayDistance))
            {
                // Hits on objects whose name contains "ZToolTip" are ignored, so clicks on the
                // panel itself keep it open.
                if (hit.transform.name.Contains("ZToolTip"))
                {
                    return;
                }
                Hide();
            }
        }
    }


    public void Show()
    {
        mIsShow = true;
        gameObject.SetActive(true);
        RePosition();
        // Applied after RePosition, moving the panel 0.1 toward the camera along z.
        transform.position = transform.position + new Vector3(0, 0, -0.1f);
    }

    public void Hide()
    {
        // Destroys the content and clears the target, so the next AddToolTipItem call opens the
        // panel whatever the target.
        ZooUtils.RemoveChildren(ContentContainer);
        mTarget = null;
        mIsShow = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides unconditionally, unlike the add methods, whose hiding depends on the target.
    /// </summary>
    public void OnToolClick()
    {
        Hide();
    }



}
