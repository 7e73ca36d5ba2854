// Stand-in for the NGUI add-on: widgets and panels (state only, no drawing).
using UnityEngine;

// Anything with an alpha that cascades to the widgets below it.
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    // Own alpha times that of the nearest UIRect above.
    public float finalAlpha
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null) return alpha * r.finalAlpha;
            }
            return alpha;
        }
    }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }

    // No atlas here, so only the position snaps to whole pixels.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}

public class UILabel : UIWidget
{
    public enum Overflow { ResizeFreely, ResizeHeight }

    [SerializeField] string mText = "";
    public int fontSize = 16;
    // ResizeHeight wraps words at the widget width (a glyph is taken as half the font size wide).
    public Overflow overflowMethod = Overflow.ResizeFreely;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    // The height follows the text: lines times font size.
    public override int height
    {
        get
        {
            int perLine = overflowMethod == Overflow.ResizeHeight ? System.Math.Max(1, width * 2 / System.Math.Max(1, fontSize)) : int.MaxValue;
            int lines = 0;
            foreach (string line in mText.Split('\n'))
            {
                int len = 0;
                lines++;
                foreach (string word in line.Split(new[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries))
                {
                    if (len > 0 && len + 1 + word.Length > perLine) { lines++; len = word.Length; }
                    else len += (len > 0 ? 1 : 0) + word.Length;
                }
            }
            return System.Math.Max(1, lines) * fontSize;
        }
    }

    // Layout is computed on demand, so there is nothing to refresh.
    public void UpdateNGUIText() { }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    // Clip centre (x, y) and size (z, w); a zero size means no clipping.
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public Vector2 GetViewSize()
    {
        return baseClipRegion.z > 0f ? new Vector2(baseClipRegion.z, baseClipRegion.w) : new Vector2(Screen.width, Screen.height);
    }
}

public class UIRoot : MonoBehaviour { }
