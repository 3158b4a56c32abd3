// Stand-in for NGUI's controls and layouts (buttons, bars, toggles, tables, grids, scroll views, listeners).
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
    internal List<Transform> ActiveChildren()
    {
        var list = new List<Transform>();
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) list.Add(child);
        return list;
    }

    /// <summary>Lays the active children out in a grid of fixed cells, columns to a row (0: one row).</summary>
    internal void Lay(int columns, float cellWidth, float cellHeight)
    {
        var list = ActiveChildren();
        for (int i = 0; i < list.Count; i++)
        {
            int col = columns > 0 ? i % columns : i, row = columns > 0 ? i / columns : 0;
            list[i].localPosition = new Vector3(col * cellWidth, -row * cellHeight, 0);
        }
    }
}

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor { }

public class UIProgressBar : UIWidgetContainer
{
    public float value { get; set; }
}

public class UISlider : UIProgressBar { }

/// <summary>A tap flips it, before the object's later components get their OnClick.</summary>
public class UIToggle : UIWidgetContainer
{
    public bool value { get; set; }

    void OnClick() { value = !value; }
}

public class UITable : UIWidgetContainer
{
    public int columns;
    public float cellWidth = 100, cellHeight = 100;

    void Start() { Reposition(); }

    public void Reposition() { Lay(columns, cellWidth, cellHeight); }
}

public class UIGrid : UIWidgetContainer
{
    public int columns;
    public float cellWidth = 100, cellHeight = 100;

    void Start() { Lay(columns, cellWidth, cellHeight); }

    public List<Transform> GetChildList() { return ActiveChildren(); }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    public void CenterOn(Transform target)
    {
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragStarted;
    public OnDragNotification onStoppedMoving;
}

/// <summary>The host runs onClick for a tap on the object (after its OnClick messages).</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go) { return NGUITools.AddMissingComponent<UIEventListener>(go); }
}
