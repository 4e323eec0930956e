using System;
using System.Collections.Generic;

namespace FairyGUI.Extend
{
    /// <summary>
    /// 分页加载的GList: Start后请求第一页(reqPage(begin, count)), 数据回来后InsertData;
    /// 列表滚动到底部时请求下一页, 某页不满pageSize条即认为没有更多.
    /// 几个FlowExt可以共用一个GList: Pause的不渲染也不请求, AutoStart接管列表(没开始过的先Start).
    /// </summary>
    public class GListFlowExt<T>
    {
        private readonly GList mList;
        private readonly Action<int, int> mReqPage;
        private readonly Action<int, T, GObject, bool> mRenderer;
        private readonly ListItemRenderer mItemRenderer;
        private readonly int mBeginIndex;
        private readonly int mPageSize;
        private readonly List<T> mData = new List<T>();

        private bool mStarted;
        private bool mPause;
        private bool mRequesting;
        private bool mHasMore;

        /// <param name="list">列表</param>
        /// <param name="reqPage">请求一页: (起始序号, 条数)</param>
        /// <param name="renderer">条目渲染器</param>
        /// <param name="beginIndex">第一条的序号(排名从1开始时为1)</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="isVirtual">是否用虚拟列表</param>
        public GListFlowExt(GList list, Action<int, int> reqPage, Action<int, T, GObject, bool> renderer,
            int beginIndex = 0, int pageSize = 10, bool isVirtual = true)
        {
            mList = list;
            mReqPage = reqPage;
            mRenderer = renderer;
            mBeginIndex = beginIndex;
            mPageSize = Math.Max(1, pageSize);
            mItemRenderer = RenderItem;
            if (isVirtual)
            {
                mList.SetVirtual();
            }
            mList.scrollPane.onScroll.Add(OnScroll);
        }

        public bool Pause
        {
            get { return mPause; }
            set
            {
                mPause = value;
                if (!mPause && mStarted)
                {
                    Attach();
                }
            }
        }

        /// <summary> 清空数据并从第一页开始 </summary>
        public void Start()
        {
            ClearData();
            mStarted = true;
            mPause = false;
            mHasMore = true;
            Attach();
            RequestNext();
        }

        /// <summary> 没开始过就Start, 否则恢复(取消暂停)并显示已有数据 </summary>
        public void AutoStart()
        {
            if (!mStarted)
            {
                Start();
                return;
            }
            Pause = false;
        }

        public void ClearData()
        {
            mData.Clear();
            mStarted = false;
            mRequesting = false;
            mHasMore = false;
            if (mList.itemRenderer == mItemRenderer)
            {
                mList.numItems = 0;
            }
        }

        /// <summary> 一页数据到达: begin为请求时的起始序号 </summary>
        public void InsertData(List<T> data, int begin, int count)
        {
            if (!mStarted)
            {
                return;
            }
            mRequesting = false;

            int received = data == null ? 0 : data.Count;
            int n = count > 0 ? Math.Min(count, received) : received;
            int pos = begin - mBeginIndex;
            if (pos < 0 || pos > mData.Count)
            {
                pos = mData.Count;
            }
            for (int i = 0; i < n; i++)
            {
                if (pos + i < mData.Count)
                {
                    mData[pos + i] = data[i];
                }
                else
                {
                    mData.Add(data[i]);
                }
            }
            mHasMore = received >= mPageSize;

            if (!mPause)
            {
                Attach();
            }
        }

        private void Attach()
        {
            mList.itemRenderer = mItemRenderer;
            mList.numItems = mData.Count;
        }

        private void RequestNext()
        {
            if (mReqPage == null)
            {
                return;
            }
            mRequesting = true;
            mReqPage(mBeginIndex + mData.Count, mPageSize);
        }

        private void OnScroll()
        {
            if (!mStarted || mPause || mRequesting || !mHasMore)
            {
                return;
            }
            if (mList.scrollPane.isBottomMost)
            {
                RequestNext();
            }
        }

        private void RenderItem(int index, GObject item)
        {
            if (mRenderer == null || index < 0 || index >= mData.Count)
            {
                return;
            }
            mRenderer(index, mData[index], item, false);
        }
    }
}
