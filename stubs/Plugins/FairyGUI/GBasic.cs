// Stand-in for FairyGUI's leaf objects (FairyGUI UI library): GImage, GGraph, GGroup, GMovieClip, GTextField, GRichTextField, GTextInput, GLoader; state only, nothing drawn.
using System.Xml;
using UnityEngine;

namespace FairyGUI
{
    public class GImage : GObject
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class GGraph : GObject
    {
        public Color color = Color.white;

        /// <summary>Shows a wrapped GameObject (an effect) in place of the graph.</summary>
        public void SetNativeObject(DisplayObject obj)
        {
            displayObject = obj;
            if (obj != null)
            {
                obj.gOwner = this;
            }
        }

        public void DrawRect(float aWidth, float aHeight, int lineSize, Color lineColor, Color fillColor)
        {
            SetSize(aWidth, aHeight);
            color = fillColor;
        }
    }

    public class GGroup : GObject
    {
        internal override GObject HitTest(Vector2 pt)
        {
            return null;
        }
    }

    public class GMovieClip : GObject
    {
        public bool playing = true;
        public int frame;
        public float timeScale = 1;
        public Color color = Color.white;
    }

    public class GTextField : GObject
    {
        protected string mText = string.Empty;

        public Color color = Color.black;
        public AlignType align;
        public VertAlignType verticalAlign;
        public int fontSize = 12;
        public bool UBBEnabled;
        public bool singleLine;
        public AutoSizeType autoSize = AutoSizeType.Both;
        public Color strokeColor;
        public int stroke;

        public override string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }

        /// <summary>A rough width of the text (half the font size a character).</summary>
        public float textWidth { get { return mText.Length * fontSize * 0.5f; } }
        public float textHeight { get { return mText.Length == 0 ? 0 : fontSize + 4; } }

        internal override void SetupBeforeAdd(XmlElement e)
        {
            base.SetupBeforeAdd(e);
            if (e.HasAttribute("text"))
            {
                text = e.GetAttribute("text");
            }
            if (e.HasAttribute("fontSize"))
            {
                fontSize = (int)XmlUtil.Float(e.GetAttribute("fontSize"));
            }
            if (e.GetAttribute("ubb") == "true")
            {
                UBBEnabled = true;
            }
        }
    }

    public class GRichTextField : GTextField
    {
        public GRichTextField()
        {
            onClick.AddInternal(OnClickSelf);
        }

        /// <summary>A touch on the text is a touch on its link: onClickLink gets the first &lt;a href&gt;'s href.</summary>
        private void OnClickSelf(EventContext context)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(mText, "<a\\s+href=[\"']([^\"']*)[\"']");
            if (m.Success)
            {
                onClickLink.Call(m.Groups[1].Value);
            }
        }
    }

    public class GTextInput : GTextField
    {
        public bool editable = true;
        public string promptText;
        public int maxLength;
        public string restrict;
        public bool displayAsPassword;

        public EventListener onChanged { get { return GetListener("onChanged"); } }
        public EventListener onSubmit { get { return GetListener("onSubmit"); } }

        internal override void SetupBeforeAdd(XmlElement e)
        {
            base.SetupBeforeAdd(e);
            if (e.HasAttribute("prompt"))
            {
                promptText = e.GetAttribute("prompt");
            }
            if (e.HasAttribute("maxLength"))
            {
                maxLength = (int)XmlUtil.Float(e.GetAttribute("maxLength"));
            }
            if (e.GetAttribute("password") == "true")
            {
                displayAsPassword = true;
            }
        }
    }

    /// <summary>Shows a package item ("ui://...") or an outside picture; keeps the url, texture and material.</summary>
    public class GLoader : GObject
    {
        private string mUrl;

        public bool autoSize;
        public FillType fill;
        public AlignType align;
        public VertAlignType verticalAlign;
        public Color color = Color.white;
        public bool playing = true;
        public int frame;
        public bool showErrorSign = true;

        public string url
        {
            get { return mUrl; }
            set
            {
                if (mUrl == value)
                {
                    return;
                }
                ClearContent();
                mUrl = value;
                LoadContent();
            }
        }

        public override string icon { get { return mUrl; } set { url = value; } }
        public NTexture texture { get; set; }
        public Material material { get; set; }
        /// <summary>The package item shown, when the url names one.</summary>
        public PackageItem contentItem { get; private set; }

        protected void LoadContent()
        {
            if (string.IsNullOrEmpty(mUrl))
            {
                return;
            }
            if (mUrl.StartsWith("ui://"))
            {
                contentItem = UIPackage.GetItemByURL(mUrl);
            }
            else
            {
                LoadExternal();
            }
        }

        protected virtual void LoadExternal()
        {
            Texture tex = Resources.Load(mUrl, typeof(Texture)) as Texture;
            if (tex != null)
            {
                onExternalLoadSuccess(new NTexture(tex));
            }
            else
            {
                onExternalLoadFailed();
            }
        }

        protected virtual void FreeExternal(NTexture tex)
        {
        }

        protected void onExternalLoadSuccess(NTexture tex)
        {
            texture = tex;
        }

        protected void onExternalLoadFailed()
        {
        }

        private void ClearContent()
        {
            if (texture != null && contentItem == null)
            {
                FreeExternal(texture);
            }
            texture = null;
            contentItem = null;
        }

        public override void Dispose()
        {
            ClearContent();
            base.Dispose();
        }

        internal override void SetupBeforeAdd(XmlElement e)
        {
            base.SetupBeforeAdd(e);
            if (e.HasAttribute("url"))
            {
                url = e.GetAttribute("url");
            }
        }
    }
}
