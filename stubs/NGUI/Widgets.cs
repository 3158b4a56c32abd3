// Stand-in for NGUI's widgets (UIRect, UIWidget, UISprite, UILabel, UIPanel): they keep their values for the host.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public virtual float alpha { get; set; } = 1;
}

public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;
    public override float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public int depth { get; set; }
}

public abstract class UIBasicSprite : UIWidget
{
    public float fillAmount { get; set; } = 1;
}

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
}

public class UIPanel : UIRect
{
    public int depth { get; set; }
}
