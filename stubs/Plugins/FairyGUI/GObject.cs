// Stand-in for FairyGUI.GObject (FairyGUI UI library): one node of the UI tree, its place, size, state and events.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace FairyGUI
{
    public class GObject : EventDispatcher
    {
        private static uint sNextId;

        private float mX;
        private float mY;
        private float mWidth;
        private float mHeight;
        private float mScaleX = 1;
        private float mScaleY = 1;
        private bool mVisible = true;
        private bool mTouchable = true;
        private bool mGrayed;
        private int mSortingOrder;
        private List<KeyValuePair<GObject, RelationType>> mRelationOwners;

        public string id;
        public string name;
        public object data;
        public float alpha = 1;
        public float rotation;
        public Vector2 pivot;
        public bool draggable;
        public PackageItem packageItem;

        public GObject()
        {
            id = "_n" + (sNextId++);
            name = string.Empty;
            displayObject = new DisplayObject();
            displayObject.gOwner = this;
        }

        public GComponent parent { get; internal set; }
        public DisplayObject displayObject { get; protected set; }
        public bool isDisposed { get; private set; }
        public string resourceURL { get { return packageItem == null ? null : packageItem.url; } }

        public bool onStage
        {
            get
            {
                GObject p = this;
                while (p.parent != null)
                {
                    p = p.parent;
                }
                return p is GRoot;
            }
        }

        #region place and size
        public float x { get { return mX; } set { SetXY(value, mY); } }
        public float y { get { return mY; } set { SetXY(mX, value); } }
        public Vector2 xy { get { return new Vector2(mX, mY); } set { SetXY(value.x, value.y); } }
        public Vector3 position { get { return new Vector3(mX, mY, 0); } set { SetXY(value.x, value.y); } }

        public void SetXY(float xv, float yv)
        {
            if (mX != xv || mY != yv)
            {
                mX = xv;
                mY = yv;
                EventListener l = GetListener("onPositionChanged", false);
                if (l != null)
                {
                    l.Call();
                }
            }
        }

        public float width { get { return mWidth; } set { SetSize(value, mHeight); } }
        public float height { get { return mHeight; } set { SetSize(mWidth, value); } }
        public Vector2 size { get { return new Vector2(mWidth, mHeight); } set { SetSize(value.x, value.y); } }
        public float actualWidth { get { return mWidth * mScaleX; } }
        public float actualHeight { get { return mHeight * mScaleY; } }

        public void SetSize(float wv, float hv)
        {
            if (wv < 0)
            {
                wv = 0;
            }
            if (hv < 0)
            {
                hv = 0;
            }
            if (mWidth == wv && mHeight == hv)
            {
                return;
            }
            float dw = wv - mWidth;
            float dh = hv - mHeight;
            mWidth = wv;
            mHeight = hv;
            HandleSizeChanged();
            if (mRelationOwners != null)
            {
                foreach (KeyValuePair<GObject, RelationType> r in mRelationOwners.ToArray())
                {
                    r.Key.ApplyRelation(r.Value, dw, dh);
                }
            }
            EventListener l = GetListener("onSizeChanged", false);
            if (l != null)
            {
                l.Call();
            }
        }

        internal virtual void HandleSizeChanged()
        {
        }

        public float scaleX { get { return mScaleX; } set { mScaleX = value; } }
        public float scaleY { get { return mScaleY; } set { mScaleY = value; } }
        public Vector2 scale { get { return new Vector2(mScaleX, mScaleY); } set { mScaleX = value.x; mScaleY = value.y; } }

        public void SetScale(float wv, float hv)
        {
            mScaleX = wv;
            mScaleY = hv;
        }

        public void SetPivot(float xv, float yv, bool asAnchor = false)
        {
            pivot = new Vector2(xv, yv);
        }

        public void Center(bool restraint = false)
        {
            GComponent r = parent != null ? parent : GRoot.inst;
            SetXY((int)((r.width - mWidth) / 2), (int)((r.height - mHeight) / 2));
            if (restraint)
            {
                AddRelation(r, RelationType.Center_Center);
                AddRelation(r, RelationType.Middle_Middle);
            }
        }

        public void MakeFullScreen()
        {
            SetSize(GRoot.inst.width, GRoot.inst.height);
        }

        public void AddRelation(GObject target, RelationType relationType)
        {
            if (target.mRelationOwners == null)
            {
                target.mRelationOwners = new List<KeyValuePair<GObject, RelationType>>();
            }
            target.mRelationOwners.Add(new KeyValuePair<GObject, RelationType>(this, relationType));
        }

        public void RemoveRelation(GObject target, RelationType relationType)
        {
            if (target.mRelationOwners != null)
            {
                target.mRelationOwners.Remove(new KeyValuePair<GObject, RelationType>(this, relationType));
            }
        }

        private void ApplyRelation(RelationType type, float dw, float dh)
        {
            switch (type)
            {
                case RelationType.Size:
                    SetSize(mWidth + dw, mHeight + dh);
                    break;
                case RelationType.Width:
                    SetSize(mWidth + dw, mHeight);
                    break;
                case RelationType.Height:
                    SetSize(mWidth, mHeight + dh);
                    break;
                case RelationType.Center_Center:
                    SetXY(mX + dw / 2, mY);
                    break;
                case RelationType.Middle_Middle:
                    SetXY(mX, mY + dh / 2);
                    break;
                case RelationType.Right_Right:
                    SetXY(mX + dw, mY);
                    break;
                case RelationType.Bottom_Bottom:
                    SetXY(mX, mY + dh);
                    break;
            }
        }

        /// <summary>From this object's space to GRoot's (the x/y/scale of each ancestor applied).</summary>
        public Vector2 LocalToGlobal(Vector2 pt)
        {
            GObject o = this;
            while (o != null && !(o is GRoot))
            {
                pt = new Vector2(pt.x * o.mScaleX + o.mX, pt.y * o.mScaleY + o.mY);
                o = o.parent;
            }
            return pt;
        }

        public Vector2 GlobalToLocal(Vector2 pt)
        {
            List<GObject> chain = new List<GObject>();
            for (GObject o = this; o != null && !(o is GRoot); o = o.parent)
            {
                chain.Add(o);
            }
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                GObject o = chain[i];
                pt = new Vector2((pt.x - o.mX) / (o.mScaleX == 0 ? 1 : o.mScaleX), (pt.y - o.mY) / (o.mScaleY == 0 ? 1 : o.mScaleY));
            }
            return pt;
        }

        public Rect LocalToGlobal(Rect rect)
        {
            Vector2 a = LocalToGlobal(new Vector2(rect.xMin, rect.yMin));
            Vector2 b = LocalToGlobal(new Vector2(rect.xMax, rect.yMax));
            return Rect.MinMaxRect(a.x, a.y, b.x, b.y);
        }

        public Vector2 LocalToRoot(Vector2 pt, GRoot r)
        {
            return LocalToGlobal(pt);
        }

        public Vector2 RootToLocal(Vector2 pt, GRoot r)
        {
            return GlobalToLocal(pt);
        }

        /// <summary>A world point seen by the main camera (or taken as a screen point when there is none), in this object's space.</summary>
        public Vector2 WorldToLocal(Vector3 pt)
        {
            return WorldToLocal(pt, null);
        }

        public Vector2 WorldToLocal(Vector3 pt, Camera camera)
        {
            if (camera == null)
            {
                camera = Camera.main;
            }
            Vector3 sp = camera != null ? camera.WorldToScreenPoint(pt) : pt;
            float f = GRoot.contentScaleFactor;
            return GlobalToLocal(new Vector2(sp.x / f, (Screen.height - sp.y) / f));
        }
        #endregion

        #region state
        public bool visible
        {
            get { return mVisible; }
            set
            {
                mVisible = value;
                displayObject.visible = value;
            }
        }

        public bool touchable { get { return mTouchable; } set { mTouchable = value; } }
        public bool grayed { get { return mGrayed; } set { mGrayed = value; } }

        public bool enabled
        {
            get { return !mGrayed && mTouchable; }
            set
            {
                grayed = !value;
                touchable = value;
            }
        }

        public int sortingOrder
        {
            get { return mSortingOrder; }
            set
            {
                if (mSortingOrder != value)
                {
                    mSortingOrder = value;
                    if (parent != null)
                    {
                        GComponent p = parent;
                        p.RemoveChild(this);
                        p.AddChild(this);
                    }
                }
            }
        }

        public virtual string text { get { return null; } set { } }
        public virtual string icon { get { return null; } set { } }
        #endregion

        #region casts
        public GComponent asCom { get { return this as GComponent; } }
        public GButton asButton { get { return this as GButton; } }
        public GLabel asLabel { get { return this as GLabel; } }
        public GProgressBar asProgress { get { return this as GProgressBar; } }
        public GSlider asSlider { get { return this as GSlider; } }
        public GComboBox asComboBox { get { return this as GComboBox; } }
        public GList asList { get { return this as GList; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GRichTextField asRichTextField { get { return this as GRichTextField; } }
        public GTextInput asTextInput { get { return this as GTextInput; } }
        public GLoader asLoader { get { return this as GLoader; } }
        public GImage asImage { get { return this as GImage; } }
        public GGraph asGraph { get { return this as GGraph; } }
        public GGroup asGroup { get { return this as GGroup; } }
        public GMovieClip asMovieClip { get { return this as GMovieClip; } }
        #endregion

        #region events
        public EventListener onClick { get { return GetListener("onClick"); } }
        public EventListener onRightClick { get { return GetListener("onRightClick"); } }
        public EventListener onTouchBegin { get { return GetListener("onTouchBegin"); } }
        public EventListener onTouchMove { get { return GetListener("onTouchMove"); } }
        public EventListener onTouchEnd { get { return GetListener("onTouchEnd"); } }
        public EventListener onRollOver { get { return GetListener("onRollOver"); } }
        public EventListener onRollOut { get { return GetListener("onRollOut"); } }
        public EventListener onAddedToStage { get { return GetListener("onAddedToStage"); } }
        public EventListener onRemovedFromStage { get { return GetListener("onRemovedFromStage"); } }
        public EventListener onKeyDown { get { return GetListener("onKeyDown"); } }
        public EventListener onClickLink { get { return GetListener("onClickLink"); } }
        public EventListener onPositionChanged { get { return GetListener("onPositionChanged"); } }
        public EventListener onSizeChanged { get { return GetListener("onSizeChanged"); } }
        public EventListener onDragStart { get { return GetListener("onDragStart"); } }
        public EventListener onDragMove { get { return GetListener("onDragMove"); } }
        public EventListener onDragEnd { get { return GetListener("onDragEnd"); } }
        public EventListener onFocusIn { get { return GetListener("onFocusIn"); } }
        public EventListener onFocusOut { get { return GetListener("onFocusOut"); } }
        #endregion

        /// <summary>Fades alpha to the value over the duration (a DOTween tween, as this FairyGUI version does).</summary>
        public Tweener TweenFade(float endValue, float duration)
        {
            return DOTween.To(() => alpha, v => alpha = v, endValue, duration).SetUpdate(true);
        }

        public Tweener TweenMove(Vector2 endValue, float duration)
        {
            return DOTween.To(() => xy, v => xy = v, endValue, duration).SetUpdate(true);
        }

        public void RemoveFromParent()
        {
            if (parent != null)
            {
                parent.RemoveChild(this);
            }
        }

        public virtual void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
            RemoveFromParent();
            RemoveEventListeners();
            mRelationOwners = null;
        }

        /// <summary>Sets the object up from its line in the package view (name, xy, size, visible ...).</summary>
        internal virtual void SetupBeforeAdd(System.Xml.XmlElement e)
        {
            string s = e.GetAttribute("id");
            if (s.Length > 0)
            {
                id = s;
            }
            if (e.HasAttribute("name"))
            {
                name = e.GetAttribute("name");
            }
            float[] v = XmlUtil.Floats(e, "xy");
            if (v != null)
            {
                SetXY(v[0], v[1]);
            }
            v = XmlUtil.Floats(e, "size");
            if (v != null)
            {
                SetSize(v[0], v[1]);
            }
            v = XmlUtil.Floats(e, "scale");
            if (v != null)
            {
                SetScale(v[0], v[1]);
            }
            if (e.HasAttribute("alpha"))
            {
                alpha = XmlUtil.Float(e.GetAttribute("alpha"));
            }
            if (e.GetAttribute("visible") == "false")
            {
                visible = false;
            }
            if (e.GetAttribute("touchable") == "false")
            {
                touchable = false;
            }
            if (e.GetAttribute("grayed") == "true")
            {
                grayed = true;
            }
        }

        /// <summary>The top-most visible, touchable object under a point given in the parent's space.</summary>
        internal virtual GObject HitTest(Vector2 pt)
        {
            if (!mVisible || !mTouchable)
            {
                return null;
            }
            Vector2 p = new Vector2((pt.x - mX) / (mScaleX == 0 ? 1 : mScaleX), (pt.y - mY) / (mScaleY == 0 ? 1 : mScaleY));
            return p.x >= 0 && p.y >= 0 && p.x < mWidth && p.y < mHeight ? this : null;
        }
    }
}
