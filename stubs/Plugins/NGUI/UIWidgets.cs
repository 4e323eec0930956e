// Stand-in for NGUI's widgets (NGUI UI library): UIRect/UIWidget/UILabel/UISprite/UITexture keep text, sprite, colour and size; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }
    }

    // Made fresh for each object (a copy made by Instantiate gets its own).
    [System.NonSerialized]
    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    [System.NonSerialized]
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    [System.NonSerialized]
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    [System.NonSerialized]
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    // The camera that draws this rect: the UICamera's camera (the UI camera of the scene), else the main camera.
    public Camera anchorCamera
    {
        get
        {
            UICamera uiCam = UICamera.FindCameraFor(gameObject);
            if (uiCam != null)
            {
                Camera cam = uiCam.GetComponent<Camera>();
                if (cam != null)
                {
                    return cam;
                }
            }
            return Camera.main;
        }
    }

    // Anchors keep this rect inside its targets; with no drawing there is nothing to recompute beyond
    // following a target that stretches all four sides to it.
    public void ResetAnchors()
    {
        Transform t = leftAnchor.target;
        if (t != null && t == rightAnchor.target && t == topAnchor.target && t == bottomAnchor.target)
        {
            UIWidget w = t.GetComponent<UIWidget>();
            UIWidget self = this as UIWidget;
            if (w != null && self != null)
            {
                self.width = w.width - leftAnchor.absolute + rightAnchor.absolute;
                self.height = w.height - bottomAnchor.absolute + topAnchor.absolute;
            }
        }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    protected Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;
    protected Pivot mPivot = Pivot.Center;
    protected Material mMat;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < 2 ? 2 : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < 2 ? 2 : value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public virtual Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    public virtual Texture mainTexture
    {
        get { return mMat != null ? mMat.mainTexture : null; }
        set { }
    }

    public virtual Shader shader
    {
        get { return mMat != null ? mMat.shader : null; }
        set { }
    }

    // Snaps the widget to whole pixels.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.RoundToInt(pos.x);
        pos.y = Mathf.RoundToInt(pos.y);
        pos.z = Mathf.RoundToInt(pos.z);
        transform.localPosition = pos;
    }
}

public abstract class UIBasicSprite : UIWidget
{
    protected float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
    }
}

public class UISprite : UIBasicSprite
{
    protected UIAtlas mAtlas;
    protected string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    // The stand-in's atlases hold no sprite sizes, so the widget keeps its size.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
    }
}

public class UITexture : UIBasicSprite
{
    protected Texture mTexture;
    protected Shader mShader;

    public override Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public override Shader shader
    {
        get { return mShader; }
        set { mShader = value; }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
    }
}

public class UILabel : UIWidget
{
    protected string mText = "";
    protected UIFont mFont;
    protected Color mEffectColor = Color.black;
    protected int mFontSize = 16;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public override Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }
}

// A sprite atlas: its sprite names come from the prefab description as a comma-separated list
// (<c type="UIAtlas" sprites="a,b,c"/>).
public class UIAtlas : MonoBehaviour
{
    public string sprites = "";

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> list = new BetterList<string>();
        if (!string.IsNullOrEmpty(sprites))
        {
            foreach (string s in sprites.Split(','))
            {
                string name = s.Trim();
                if (name.Length > 0)
                {
                    list.Add(name);
                }
            }
        }
        return list;
    }
}

public class UIFont : MonoBehaviour
{
}

// NGUI's growable array: the code reads buffer/size directly.
public class BetterList<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            T[] newList = new T[buffer == null ? 32 : buffer.Length * 2];
            if (buffer != null && size > 0)
            {
                System.Array.Copy(buffer, newList, size);
            }
            buffer = newList;
        }
        buffer[size++] = item;
    }
}
