// Stand-in for FairyGUI.GList (FairyGUI UI library): items from a pool, itemRenderer/numItems, selection, onClickItem; a virtual list is kept as a plain one.
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace FairyGUI
{
    public class GList : GComponent
    {
        private readonly Dictionary<string, Stack<GObject>> mPool = new Dictionary<string, Stack<GObject>>();
        private readonly List<GObject> mSelected = new List<GObject>();
        private ListLayoutType mLayout;

        public string defaultItem;
        public ListItemRenderer itemRenderer;
        public ListItemProvider itemProvider;
        public ListSelectionMode selectionMode;
        public int lineGap;
        public int columnGap;
        public bool autoResizeItem = true;
        public bool foldInvisibleItems;
        public bool scrollItemToViewOnClick = true;
        public AlignType align;
        public VertAlignType verticalAlign;

        public GList()
        {
            EnsureScrollPane();
            opaque = true;
        }

        public EventListener onClickItem { get { return GetListener("onClickItem"); } }
        public EventListener onRightClickItem { get { return GetListener("onRightClickItem"); } }
        public bool isVirtual { get; private set; }
        public int columnCount { get; set; }
        public int lineCount { get; set; }

        public ListLayoutType layout
        {
            get { return mLayout; }
            set
            {
                mLayout = value;
                ArrangeItems();
            }
        }

        #region pool
        public GObject GetFromPool(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                url = defaultItem;
            }
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            url = UIPackage.NormalizeURL(url);
            Stack<GObject> stack;
            if (mPool.TryGetValue(url, out stack) && stack.Count > 0)
            {
                GObject obj = stack.Pop();
                obj.visible = true;
                return obj;
            }
            return UIPackage.CreateObjectFromURL(url);
        }

        public void ReturnToPool(GObject obj)
        {
            string url = obj.resourceURL ?? string.Empty;
            Stack<GObject> stack;
            if (!mPool.TryGetValue(url, out stack))
            {
                stack = new Stack<GObject>();
                mPool[url] = stack;
            }
            stack.Push(obj);
        }

        public GObject AddItemFromPool()
        {
            return AddItemFromPool(null);
        }

        public GObject AddItemFromPool(string url)
        {
            GObject obj = GetFromPool(url);
            if (obj == null)
            {
                throw new System.Exception("GList " + name + ": no item for url '" + (url ?? defaultItem) + "'");
            }
            return AddChild(obj);
        }

        public void RemoveChildToPoolAt(int index)
        {
            ReturnToPool(RemoveChildAt(index));
        }

        public void RemoveChildToPool(GObject child)
        {
            RemoveChild(child);
            ReturnToPool(child);
        }

        public void RemoveChildrenToPool()
        {
            RemoveChildrenToPool(0, -1);
        }

        public void RemoveChildrenToPool(int beginIndex, int endIndex)
        {
            if (endIndex < 0 || endIndex >= numChildren)
            {
                endIndex = numChildren - 1;
            }
            for (int i = beginIndex; i <= endIndex; i++)
            {
                RemoveChildToPoolAt(beginIndex);
            }
        }
        #endregion

        #region children
        public override GObject AddChildAt(GObject child, int index)
        {
            base.AddChildAt(child, index);
            GButton button = child as GButton;
            if (button != null)
            {
                button.SetSelectedQuietly(mSelected.Contains(child));
                button.changeStateOnClick = false;
            }
            child.onClick.AddInternal(OnClickItem);
            ArrangeItems();
            return child;
        }

        public override GObject RemoveChildAt(int index, bool dispose = false)
        {
            GObject child = base.RemoveChildAt(index, dispose);
            child.onClick.RemoveInternal(OnClickItem);
            mSelected.Remove(child);
            ArrangeItems();
            return child;
        }

        /// <summary>How many items: adds or pools items to match, then renders each one with itemRenderer.</summary>
        public int numItems
        {
            get { return numChildren; }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                while (numChildren > value)
                {
                    RemoveChildToPoolAt(numChildren - 1);
                }
                for (int i = numChildren; i < value; i++)
                {
                    AddItemFromPool(itemProvider != null ? itemProvider(i) : null);
                }
                RenderItems();
            }
        }

        private void RenderItems()
        {
            if (itemRenderer != null)
            {
                for (int i = 0; i < numChildren; i++)
                {
                    itemRenderer(i, GetChildAt(i));
                }
            }
            ArrangeItems();
        }

        public void SetVirtual()
        {
            isVirtual = true;
        }

        public void SetVirtualAndLoop()
        {
            isVirtual = true;
        }

        public void RefreshVirtualList()
        {
            RenderItems();
        }

        public int ChildIndexToItemIndex(int index)
        {
            return index;
        }

        public int ItemIndexToChildIndex(int index)
        {
            return index;
        }

        /// <summary>Places the items by the layout (rows, columns or flow) with the gaps.</summary>
        private void ArrangeItems()
        {
            float cx = 0;
            float cy = 0;
            float lineSize = 0;
            int inLine = 0;
            foreach (GObject c in mChildren)
            {
                if (foldInvisibleItems && !c.visible)
                {
                    continue;
                }
                switch (mLayout)
                {
                    case ListLayoutType.SingleColumn:
                        c.SetXY(c.x, cy);
                        cy += c.actualHeight + lineGap;
                        break;
                    case ListLayoutType.SingleRow:
                        c.SetXY(cx, c.y);
                        cx += c.actualWidth + columnGap;
                        break;
                    case ListLayoutType.FlowVertical:
                        if (inLine > 0 && (lineCount > 0 ? inLine >= lineCount : cy + c.actualHeight > height))
                        {
                            cy = 0;
                            cx += lineSize + columnGap;
                            lineSize = 0;
                            inLine = 0;
                        }
                        c.SetXY(cx, cy);
                        cy += c.actualHeight + lineGap;
                        lineSize = Mathf.Max(lineSize, c.actualWidth);
                        inLine++;
                        break;
                    default:
                        if (inLine > 0 && (columnCount > 0 ? inLine >= columnCount : cx + c.actualWidth > width))
                        {
                            cx = 0;
                            cy += lineSize + lineGap;
                            lineSize = 0;
                            inLine = 0;
                        }
                        c.SetXY(cx, cy);
                        cx += c.actualWidth + columnGap;
                        lineSize = Mathf.Max(lineSize, c.actualHeight);
                        inLine++;
                        break;
                }
            }
        }

        public void ResizeToFit(int itemCount = int.MaxValue, int minSize = 0)
        {
            ArrangeItems();
            float w = 0;
            float h = 0;
            int n = Mathf.Min(itemCount, numChildren);
            for (int i = 0; i < n; i++)
            {
                GObject c = mChildren[i];
                w = Mathf.Max(w, c.x + c.actualWidth);
                h = Mathf.Max(h, c.y + c.actualHeight);
            }
            if (mLayout == ListLayoutType.SingleColumn || mLayout == ListLayoutType.FlowHorizontal)
            {
                SetSize(width, Mathf.Max(h, minSize));
            }
            else
            {
                SetSize(Mathf.Max(w, minSize), height);
            }
        }
        #endregion

        #region selection
        public int selectedIndex
        {
            get
            {
                foreach (GObject c in mChildren)
                {
                    if (mSelected.Contains(c))
                    {
                        return mChildren.IndexOf(c);
                    }
                }
                return -1;
            }
            set
            {
                if (value >= 0 && value < numChildren)
                {
                    if (selectionMode != ListSelectionMode.Single)
                    {
                        ClearSelection();
                    }
                    AddSelection(value, false);
                }
                else
                {
                    ClearSelection();
                }
            }
        }

        public List<int> GetSelection()
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < mChildren.Count; i++)
            {
                if (mSelected.Contains(mChildren[i]))
                {
                    ret.Add(i);
                }
            }
            return ret;
        }

        public void AddSelection(int index, bool scrollItToView)
        {
            if (selectionMode == ListSelectionMode.None || index < 0 || index >= numChildren)
            {
                return;
            }
            if (selectionMode == ListSelectionMode.Single)
            {
                ClearSelection();
            }
            if (scrollItToView)
            {
                ScrollToView(index);
            }
            Select(mChildren[index], true);
        }

        public void RemoveSelection(int index)
        {
            if (index >= 0 && index < numChildren)
            {
                Select(mChildren[index], false);
            }
        }

        public void ClearSelection()
        {
            foreach (GObject c in mSelected.ToArray())
            {
                Select(c, false);
            }
        }

        public void SelectAll()
        {
            foreach (GObject c in mChildren)
            {
                Select(c, true);
            }
        }

        public void SelectNone()
        {
            ClearSelection();
        }

        private void Select(GObject item, bool value)
        {
            if (value)
            {
                if (!mSelected.Contains(item))
                {
                    mSelected.Add(item);
                }
            }
            else
            {
                mSelected.Remove(item);
            }
            GButton button = item as GButton;
            if (button != null)
            {
                button.SetSelectedQuietly(value);
            }
        }

        public bool IsSelected(GObject item)
        {
            return mSelected.Contains(item);
        }

        /// <summary>A click on an item: selects it by the selection mode, then fires onClickItem with the item as data.</summary>
        private void OnClickItem(EventContext context)
        {
            GObject item = context.sender as GObject;
            if (item == null || item.parent != this)
            {
                return;
            }
            if (selectionMode == ListSelectionMode.Single)
            {
                if (!mSelected.Contains(item))
                {
                    ClearSelection();
                    Select(item, true);
                }
            }
            else if (selectionMode != ListSelectionMode.None)
            {
                Select(item, !mSelected.Contains(item));
            }
            if (scrollItemToViewOnClick)
            {
                scrollPane.ScrollToView(item);
            }
            onClickItem.Call(item);
        }
        #endregion

        public void ScrollToView(int index)
        {
            ScrollToView(index, false, false);
        }

        public void ScrollToView(int index, bool ani)
        {
            ScrollToView(index, ani, false);
        }

        public void ScrollToView(int index, bool ani, bool setFirst)
        {
            if (index >= 0 && index < numChildren)
            {
                scrollPane.ScrollToView(mChildren[index], ani, setFirst);
            }
        }

        public override void Dispose()
        {
            foreach (Stack<GObject> stack in mPool.Values)
            {
                foreach (GObject obj in stack)
                {
                    obj.Dispose();
                }
            }
            mPool.Clear();
            base.Dispose();
        }

        internal override void SetupBeforeAdd(XmlElement e)
        {
            base.SetupBeforeAdd(e);
            if (e.HasAttribute("defaultItem"))
            {
                defaultItem = e.GetAttribute("defaultItem");
            }
            switch (e.GetAttribute("layout"))
            {
                case "row":
                    mLayout = ListLayoutType.SingleRow;
                    break;
                case "flow_hz":
                    mLayout = ListLayoutType.FlowHorizontal;
                    break;
                case "flow_vt":
                    mLayout = ListLayoutType.FlowVertical;
                    break;
                case "pagination":
                    mLayout = ListLayoutType.Pagination;
                    break;
            }
            switch (e.GetAttribute("selectionMode"))
            {
                case "multiple":
                    selectionMode = ListSelectionMode.Multiple;
                    break;
                case "multipleSingleClick":
                    selectionMode = ListSelectionMode.Multiple_SingleClick;
                    break;
                case "none":
                    selectionMode = ListSelectionMode.None;
                    break;
            }
            if (e.HasAttribute("lineGap"))
            {
                lineGap = (int)XmlUtil.Float(e.GetAttribute("lineGap"));
            }
            if (e.HasAttribute("colGap"))
            {
                columnGap = (int)XmlUtil.Float(e.GetAttribute("colGap"));
            }
            if (e.HasAttribute("lineItemCount"))
            {
                columnCount = (int)XmlUtil.Float(e.GetAttribute("lineItemCount"));
                lineCount = columnCount;
            }
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement ie = n as XmlElement;
                if (ie == null || ie.Name != "item")
                {
                    continue;
                }
                GObject obj = AddItemFromPool(ie.HasAttribute("url") ? ie.GetAttribute("url") : null);
                string t = TitleChild.Attr(ie, "title", "text");
                if (t != null)
                {
                    obj.text = t;
                }
                if (ie.HasAttribute("name"))
                {
                    obj.name = ie.GetAttribute("name");
                }
            }
            ArrangeItems();
        }
    }
}
