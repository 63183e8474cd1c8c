// Stand-in for NGUI's UIRect/UIWidget/UILabel/UISprite/UITexture/UIPanel (NGUI plug-in): plain holders of what the code sets and reads.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    string mText = "";

    public int fontSize = 16;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public int maxLineCount;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : UIRect
{
    public int depth;
    public bool useSortingOrder;
    public int sortingOrder;
    float mAlpha = 1f;

    /// <summary>
    /// Alpha is stored as given, unlike NGUI's UIPanel, which clamps it to 0..1 and refreshes its
    /// widgets.
    /// </summary>
    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value; }
    }
}
