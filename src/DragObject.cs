/*
 * Scrolls a camera vertically while the left mouse button is dragged, then lets it coast after
 * release. Update turns frame-to-frame pointer movement into a y offset. Every move goes through
 * UpdateCameranPosition, which clamps y to the minPosition..maxPosition range widened by
 * SpringDistance on each side. Only the y parts of the bounds are used.
 */
using UnityEngine;

///<summary>
/// file:DragObject.cs
/// 拖动物体
/// </summary>

public class DragObject : MonoBehaviour
{
    public Camera currentCamera;
    private Transform cameraTransform;
    private Vector3 touchPosition;
    public float inertiaDuration = 0.4f;//惯性时长
    public float inertiaParameter = 0.007f;//惯性参数
    /// <summary>
    /// Screen pixels of pointer movement are multiplied by this to give camera units.
    /// </summary>
    public float moveParameter = 0.005f;
    private float leftInertiaTime;
    private float lastMoveDistance;
    
    public Vector2 maxPosition; //最大的边置
    public Vector2 minPosition;//最小的边置

    /// <summary>
    /// How far past either bound the camera may go; SpringSpeed is units per second for
    /// SpringListIfNeed.
    /// </summary>
    public float SpringDistance = 2f;
    public float SpringSpeed = 4f;
    private MainSenceUI mainSenceUI;
    private bool isTouchFinished;
    private bool isTouchStarted;
    private Vector3 lastVerVector3 = new Vector3();

	// Use this for initialization
	void Start ()
    {
        cameraTransform = currentCamera.transform;
        mainSenceUI = GameObject.FindObjectOfType<MainSenceUI>();
    }
	
	/// <summary>
    /// Update the <see cref="DragObject"/> is called every frame, if the
    /// MonoBehaviour is enabled.
    /// </summary>
	void Update ()
    {
        // MainSenceUI.IsDialogShowing always answers false, so this never stops a drag or resets the touch state.
        if (mainSenceUI != null && mainSenceUI.IsDialogShowing())
        {
            //处理进入掩体状态时情况
            isTouchStarted = false;
            isTouchFinished = false;
            return;
        }

        // A new press cancels any remaining inertia and records the start point for per-frame
        // deltas.
        if(Input.GetMouseButtonDown(0))
        {
            //按下鼠标
            isTouchStarted = true;
            isTouchFinished = false;
            leftInertiaTime = 0;
            lastVerVector3 = Input.mousePosition;
        }
        else if(Input.GetMouseButton(0) && isTouchStarted)
        {
            //保持鼠标
            isTouchFinished = false;
            // The delta is taken against the previous frame, not the press point. The sign flip
            // moves the camera opposite to the drag, e.g. 20 px up with moveParameter 0.005 gives
            // -0.1.
            touchPosition = Input.mousePosition - lastVerVector3;

            float movetransformY = -touchPosition.y * moveParameter;
            Vector2 movetransform = new Vector2(0, movetransformY);
            UpdateCameranPosition(movetransform);

            lastVerVector3 = Input.mousePosition;
        }
        else if(Input.GetMouseButtonUp(0) && isTouchStarted)
        {
            //放开鼠标
            isTouchFinished = true;
            isTouchStarted = false;
            // The release distance is only the y movement between the last held frame and the
            // release frame.
            lastMoveDistance = (Input.mousePosition - lastVerVector3).y;
            leftInertiaTime = inertiaDuration;
        }
       

        // Inertia fades linearly to zero over inertiaDuration, and the time left is reduced before
        // use. E.g. distance 10, duration 0.4, parameter 0.007 and a 0.016 s frame leave 0.384 s
        // and give an offset of -0.0672.
        if(leftInertiaTime > 0)
        {
            //惯性计算
            isTouchStarted = false;
            leftInertiaTime = leftInertiaTime - Time.deltaTime;
            var inertiaTransformY = -leftInertiaTime * lastMoveDistance / inertiaDuration * inertiaParameter;
            UpdateCameranPosition(new Vector2(0, inertiaTransformY));
        }
	}

    /// <summary>
    /// While y lies outside the range, pulls the camera back by deltaTime times SpringSpeed per
    /// call.
    /// </summary>
    private void SpringListIfNeed()
    {
        if (cameraTransform.localPosition.y < minPosition.y || cameraTransform.localPosition.y > maxPosition.y)
        {
            if (cameraTransform.localPosition.y < minPosition.y)
            {
                Debug.Log("Spring From Bottom:" + Time.deltaTime * SpringSpeed);
                UpdateCameranPosition(new Vector2(0, Time.deltaTime * SpringSpeed));
            }

            if (cameraTransform.localPosition.y > maxPosition.y)
            {
                Debug.Log("Spring From Top:" + Time.deltaTime * SpringSpeed);
                UpdateCameranPosition(new Vector2(0, -Time.deltaTime * SpringSpeed));
            }
        }
    }

    /// <summary>
    /// Updates the cameran position.
    /// </summary>
    /// <param name='transform'>
    /// 调整的x和y值的绝对值
    /// </param>
    private void UpdateCameranPosition(Vector2 transform)
    {
        
        Vector3 cameraPosition = cameraTransform.transform.localPosition;

        // The result is clamped to the widened range, e.g. maxPosition.y 5, SpringDistance 2, y
        // 6.5 and a move of 1 stop at 7. The x and z values are kept.
        if((cameraPosition.y + transform.y) > (maxPosition.y + SpringDistance))
        {
            //超出最大边界情况
            cameraPosition.y = maxPosition.y + SpringDistance;
        }
        else if((cameraPosition.y + transform.y) < (minPosition.y - SpringDistance))
        {
            cameraPosition.y = minPosition.y - SpringDistance;
        }
        else
        {
            cameraPosition.y = cameraPosition.y + transform.y;
        }

        cameraTransform.transform.localPosition = cameraPosition;
    }
}
