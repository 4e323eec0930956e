// Stand-in for FairyGUI.GComponent (FairyGUI UI library): a node with children, controllers, transitions and an optional scroll pane.
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        internal readonly List<GObject> mChildren = new List<GObject>();
        internal readonly List<Controller> mControllers = new List<Controller>();
        internal readonly List<Transition> mTransitions = new List<Transition>();

        public GComponent()
        {
            displayObject = new Container();
            displayObject.gOwner = this;
        }

        public bool opaque { get; set; }
        public bool fairyBatching { get; set; }
        public ScrollPane scrollPane { get; private set; }
        public int numChildren { get { return mChildren.Count; } }
        public List<Controller> Controllers { get { return mControllers; } }
        public List<Controller> controllers { get { return mControllers; } }
        public List<Transition> Transitions { get { return mTransitions; } }

        internal ScrollPane EnsureScrollPane()
        {
            if (scrollPane == null)
            {
                scrollPane = new ScrollPane(this);
            }
            return scrollPane;
        }

        #region children
        public GObject AddChild(GObject child)
        {
            if (child.parent == this)
            {
                SetChildIndex(child, mChildren.Count - 1);
                return child;
            }
            int index = mChildren.Count;
            while (index > 0 && mChildren[index - 1].sortingOrder > child.sortingOrder)
            {
                index--;
            }
            return AddChildAt(child, index);
        }

        public virtual GObject AddChildAt(GObject child, int index)
        {
            if (index < 0 || index > mChildren.Count)
            {
                throw new System.ArgumentOutOfRangeException("index", "Invalid child index: " + index + ">" + mChildren.Count);
            }
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            child.RemoveFromParent();
            child.parent = this;
            mChildren.Insert(index, child);
            if (onStage)
            {
                NotifyStage(child, "onAddedToStage");
            }
            return child;
        }

        public virtual GObject RemoveChildAt(int index, bool dispose = false)
        {
            if (index < 0 || index >= mChildren.Count)
            {
                throw new System.ArgumentOutOfRangeException("index", "Invalid child index: " + index + ">" + mChildren.Count);
            }
            GObject child = mChildren[index];
            bool wasOnStage = onStage;
            mChildren.RemoveAt(index);
            child.parent = null;
            if (wasOnStage)
            {
                NotifyStage(child, "onRemovedFromStage");
            }
            if (dispose)
            {
                child.Dispose();
            }
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            return RemoveChild(child, false);
        }

        public GObject RemoveChild(GObject child, bool dispose)
        {
            int index = mChildren.IndexOf(child);
            if (index != -1)
            {
                RemoveChildAt(index, dispose);
            }
            return child;
        }

        public void RemoveChildren()
        {
            RemoveChildren(0, -1, false);
        }

        public void RemoveChildren(int beginIndex, int endIndex, bool dispose)
        {
            if (endIndex < 0 || endIndex >= mChildren.Count)
            {
                endIndex = mChildren.Count - 1;
            }
            for (int i = beginIndex; i <= endIndex; i++)
            {
                RemoveChildAt(beginIndex, dispose);
            }
        }

        private static void NotifyStage(GObject obj, string type)
        {
            EventListener l = obj.GetListener(type, false);
            if (l != null)
            {
                l.Call();
            }
            GComponent com = obj as GComponent;
            if (com != null)
            {
                foreach (GObject c in com.mChildren.ToArray())
                {
                    NotifyStage(c, type);
                }
            }
        }

        public GObject GetChildAt(int index)
        {
            if (index < 0 || index >= mChildren.Count)
            {
                throw new System.ArgumentOutOfRangeException("index", "Invalid child index: " + index + ">" + mChildren.Count + " in " + name);
            }
            return mChildren[index];
        }

        public GObject GetChild(string name)
        {
            foreach (GObject c in mChildren)
            {
                if (c.name == name)
                {
                    return c;
                }
            }
            return null;
        }

        public GObject GetChildById(string id)
        {
            foreach (GObject c in mChildren)
            {
                if (c.id == id)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>A descendant by a dotted path of names ("a.b.c").</summary>
        public GObject GetChildByPath(string path)
        {
            GObject obj = this;
            foreach (string part in path.Split('.'))
            {
                GComponent com = obj as GComponent;
                obj = com == null ? null : com.GetChild(part);
                if (obj == null)
                {
                    return null;
                }
            }
            return obj;
        }

        public GObject[] GetChildren()
        {
            return mChildren.ToArray();
        }

        public int GetChildIndex(GObject child)
        {
            return mChildren.IndexOf(child);
        }

        public void SetChildIndex(GObject child, int index)
        {
            int old = mChildren.IndexOf(child);
            if (old == -1)
            {
                throw new System.ArgumentException("Not a child of this container");
            }
            index = Mathf.Clamp(index, 0, mChildren.Count - 1);
            mChildren.RemoveAt(old);
            mChildren.Insert(index, child);
        }

        public void SwapChildren(GObject child1, GObject child2)
        {
            int i1 = mChildren.IndexOf(child1);
            int i2 = mChildren.IndexOf(child2);
            mChildren[i1] = child2;
            mChildren[i2] = child1;
        }

        public bool IsAncestorOf(GObject obj)
        {
            for (GObject p = obj == null ? null : obj.parent; p != null; p = p.parent)
            {
                if (p == this)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region controllers and transitions
        public void AddController(Controller controller)
        {
            controller.parent = this;
            mControllers.Add(controller);
        }

        public Controller GetControllerAt(int index)
        {
            return mControllers[index];
        }

        public Controller GetController(string name)
        {
            foreach (Controller c in mControllers)
            {
                if (c.name == name)
                {
                    return c;
                }
            }
            return null;
        }

        internal void AddTransition(Transition t)
        {
            mTransitions.Add(t);
        }

        public Transition GetTransitionAt(int index)
        {
            return mTransitions[index];
        }

        public Transition GetTransition(string name)
        {
            foreach (Transition t in mTransitions)
            {
                if (t.name == name)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>Called when a controller of this component changes page: buttons tied to it follow.</summary>
        internal virtual void ApplyController(Controller c)
        {
            foreach (GObject child in mChildren)
            {
                GButton btn = child as GButton;
                if (btn != null && btn.relatedController == c)
                {
                    btn.SetSelectedQuietly(c.selectedIndex == btn.relatedPageIndex);
                }
            }
        }
        #endregion

        /// <summary>Called by the package after the children, controllers and transitions are built.</summary>
        public virtual void ConstructFromXML(XML xml)
        {
        }

        /// <summary>Called every frame while the component is on stage and visible.</summary>
        protected virtual void OnUpdate()
        {
        }

        internal void TickUpdate()
        {
            if (!visible || isDisposed)
            {
                return;
            }
            try
            {
                OnUpdate();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
            if (mChildren.Count == 0)
            {
                return;
            }
            foreach (GObject c in mChildren.ToArray())
            {
                GComponent com = c as GComponent;
                if (com != null && com.parent == this)
                {
                    com.TickUpdate();
                }
            }
        }

        internal override GObject HitTest(Vector2 pt)
        {
            if (!visible || !touchable)
            {
                return null;
            }
            Vector2 p = new Vector2((pt.x - x) / (scaleX == 0 ? 1 : scaleX), (pt.y - y) / (scaleY == 0 ? 1 : scaleY));
            if (scrollPane != null)
            {
                p = new Vector2(p.x + scrollPane.posX, p.y + scrollPane.posY);
            }
            for (int i = mChildren.Count - 1; i >= 0; i--)
            {
                GObject hit = mChildren[i].HitTest(p);
                if (hit != null)
                {
                    return hit;
                }
            }
            return opaque && base.HitTest(pt) != null ? this : null;
        }

        public override void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            foreach (Transition t in mTransitions)
            {
                t.Stop(false, false);
            }
            base.Dispose();
            for (int i = mChildren.Count - 1; i >= 0; i--)
            {
                GObject c = mChildren[i];
                c.parent = null;
                c.Dispose();
            }
            mChildren.Clear();
        }

        internal override void SetupBeforeAdd(System.Xml.XmlElement e)
        {
            base.SetupBeforeAdd(e);
            if (e.HasAttribute("opaque"))
            {
                opaque = e.GetAttribute("opaque") != "false";
            }
        }
    }

    public class ScrollPane : EventDispatcher
    {
        private float mPosX;
        private float mPosY;

        public ScrollPane(GComponent owner)
        {
            this.owner = owner;
            touchEffect = true;
            bouncebackEffect = true;
        }

        public GComponent owner { get; private set; }
        public bool touchEffect { get; set; }
        public bool bouncebackEffect { get; set; }
        public bool pageMode { get; set; }
        public EventListener onScroll { get { return GetListener("onScroll"); } }
        public EventListener onScrollEnd { get { return GetListener("onScrollEnd"); } }
        public EventListener onPullDownRelease { get { return GetListener("onPullDownRelease"); } }
        public EventListener onPullUpRelease { get { return GetListener("onPullUpRelease"); } }

        public float viewWidth { get { return owner.width; } }
        public float viewHeight { get { return owner.height; } }

        public float contentWidth
        {
            get
            {
                float w = 0;
                foreach (GObject c in owner.mChildren)
                {
                    if (c.visible)
                    {
                        w = Mathf.Max(w, c.x + c.actualWidth);
                    }
                }
                return w;
            }
        }

        public float contentHeight
        {
            get
            {
                float h = 0;
                foreach (GObject c in owner.mChildren)
                {
                    if (c.visible)
                    {
                        h = Mathf.Max(h, c.y + c.actualHeight);
                    }
                }
                return h;
            }
        }

        private float OverlapX { get { return Mathf.Max(0, contentWidth - viewWidth); } }
        private float OverlapY { get { return Mathf.Max(0, contentHeight - viewHeight); } }

        public float posX { get { return mPosX; } set { SetPosX(value, false); } }
        public float posY { get { return mPosY; } set { SetPosY(value, false); } }

        public void SetPosX(float value, bool ani)
        {
            SetPos(Mathf.Clamp(value, 0, OverlapX), mPosY);
        }

        public void SetPosY(float value, bool ani)
        {
            SetPos(mPosX, Mathf.Clamp(value, 0, OverlapY));
        }

        private void SetPos(float px, float py)
        {
            if (px == mPosX && py == mPosY)
            {
                return;
            }
            mPosX = px;
            mPosY = py;
            onScroll.Call();
            onScrollEnd.Call();
        }

        public float percX
        {
            get { return OverlapX == 0 ? 0 : mPosX / OverlapX; }
            set { SetPercX(value, false); }
        }

        public float percY
        {
            get { return OverlapY == 0 ? 0 : mPosY / OverlapY; }
            set { SetPercY(value, false); }
        }

        public void SetPercX(float value, bool ani)
        {
            SetPosX(OverlapX * Mathf.Clamp01(value), ani);
        }

        public void SetPercY(float value, bool ani)
        {
            SetPosY(OverlapY * Mathf.Clamp01(value), ani);
        }

        public bool isBottomMost { get { return mPosY >= OverlapY; } }
        public bool isRightMost { get { return mPosX >= OverlapX; } }

        public int currentPageX
        {
            get { return viewWidth <= 0 ? 0 : Mathf.RoundToInt(mPosX / viewWidth); }
            set { SetPosX(value * viewWidth, false); }
        }

        public int currentPageY
        {
            get { return viewHeight <= 0 ? 0 : Mathf.RoundToInt(mPosY / viewHeight); }
            set { SetPosY(value * viewHeight, false); }
        }

        public void ScrollTop(bool ani = false)
        {
            SetPercY(0, ani);
        }

        public void ScrollBottom(bool ani = false)
        {
            SetPercY(1, ani);
        }

        public void ScrollLeft(bool ani = false)
        {
            SetPercX(0, ani);
        }

        public void ScrollRight(bool ani = false)
        {
            SetPercX(1, ani);
        }

        /// <summary>Scrolls just enough to show a child (or to put it first when setFirst).</summary>
        public void ScrollToView(GObject obj, bool ani = false, bool setFirst = false)
        {
            float px = mPosX;
            float py = mPosY;
            if (setFirst || obj.y < py)
            {
                py = obj.y;
            }
            else if (obj.y + obj.actualHeight > py + viewHeight)
            {
                py = obj.y + obj.actualHeight - viewHeight;
            }
            if (setFirst || obj.x < px)
            {
                px = obj.x;
            }
            else if (obj.x + obj.actualWidth > px + viewWidth)
            {
                px = obj.x + obj.actualWidth - viewWidth;
            }
            SetPos(Mathf.Clamp(px, 0, OverlapX), Mathf.Clamp(py, 0, OverlapY));
        }

        public bool IsChildInView(GObject obj)
        {
            return obj.y + obj.actualHeight > mPosY && obj.y < mPosY + viewHeight
                && obj.x + obj.actualWidth > mPosX && obj.x < mPosX + viewWidth;
        }
    }
}
