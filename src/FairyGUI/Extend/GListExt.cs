using System;
using System.Collections.Generic;

namespace FairyGUI.Extend
{
    /// <summary>
    /// 数据驱动的GList: 设置Data即按数据个数渲染, 渲染器收到(序号, 数据, 条目, 是否选中).
    /// 选中项跟随GList自身的选择(点击即选中), 列表不可选时用SelectIndex记录的值.
    /// </summary>
    public class GListExt<T>
    {
        private readonly Action<int, T, GObject, bool> mRenderer;
        private readonly bool mScrollToTop;
        private readonly int mMinCount;
        private List<T> mData;
        private int mSelectIndex = -1;

        /// <param name="list">列表</param>
        /// <param name="renderer">条目渲染器</param>
        /// <param name="fillEmpty">数据不足时用空数据(default)补满列表原有的条目数(如背包的空格子)</param>
        /// <param name="scrollToTop">每次设置数据后滚动到第一项</param>
        public GListExt(GList list, Action<int, T, GObject, bool> renderer, bool fillEmpty = false, bool scrollToTop = false)
        {
            Owner = list;
            mRenderer = renderer;
            mScrollToTop = scrollToTop;
            mMinCount = fillEmpty ? list.numItems : 0;
            Owner.itemRenderer = RenderItem;
        }

        public GList Owner { get; private set; }

        public List<T> Data
        {
            get { return mData; }
            set
            {
                mData = value;
                Refresh();
                if (mScrollToTop && Owner.numItems > 0)
                {
                    Owner.ScrollToView(0);
                }
            }
        }

        public int SelectIndex
        {
            get
            {
                int sel = Owner.selectedIndex;
                return sel >= 0 ? sel : mSelectIndex;
            }
            set
            {
                mSelectIndex = value;
                Owner.selectedIndex = value;
                Refresh();
            }
        }

        public T SelectItem
        {
            get
            {
                int index = SelectIndex;
                if (mData == null || index < 0 || index >= mData.Count)
                {
                    return default(T);
                }
                return mData[index];
            }
        }

        private void Refresh()
        {
            int count = mData == null ? 0 : mData.Count;
            Owner.numItems = Math.Max(count, mMinCount);
        }

        private void RenderItem(int index, GObject item)
        {
            if (mRenderer == null)
            {
                return;
            }
            T data = mData != null && index < mData.Count ? mData[index] : default(T);
            mRenderer(index, data, item, index == SelectIndex);
        }
    }
}
