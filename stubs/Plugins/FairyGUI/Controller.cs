// Stand-in for FairyGUI.Controller (FairyGUI UI library): a component's page switch (selectedIndex/selectedPage, onChanged).
using System.Collections.Generic;

namespace FairyGUI
{
    public class Controller : EventDispatcher
    {
        private readonly List<string> mPageNames = new List<string>();
        private int mSelectedIndex = -1;
        private int mPreviousIndex = -1;

        public Controller()
        {
            name = string.Empty;
        }

        public string name;
        public GComponent parent { get; internal set; }
        public EventListener onChanged { get { return GetListener("onChanged"); } }
        public int pageCount { get { return mPageNames.Count; } }
        public int previsousIndex { get { return mPreviousIndex; } }
        public int previousIndex { get { return mPreviousIndex; } }
        public string previousPage { get { return mPreviousIndex == -1 ? null : mPageNames[mPreviousIndex]; } }

        /// <summary>Setting a new page fires onChanged; an index outside the pages throws, as in FairyGUI.</summary>
        public int selectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                if (mSelectedIndex == value)
                {
                    return;
                }
                if (value < -1 || value >= mPageNames.Count)
                {
                    throw new System.IndexOutOfRangeException("Controller " + name + ": page " + value + " of " + mPageNames.Count);
                }
                mPreviousIndex = mSelectedIndex;
                mSelectedIndex = value;
                if (parent != null)
                {
                    parent.ApplyController(this);
                }
                onChanged.Call();
            }
        }

        /// <summary>Sets the page without firing onChanged.</summary>
        public void SetSelectedIndex(int value)
        {
            if (mSelectedIndex != value)
            {
                mPreviousIndex = mSelectedIndex;
                mSelectedIndex = value;
                if (parent != null)
                {
                    parent.ApplyController(this);
                }
            }
        }

        public string selectedPage
        {
            get { return mSelectedIndex == -1 ? null : mPageNames[mSelectedIndex]; }
            set
            {
                int i = mPageNames.IndexOf(value);
                selectedIndex = i == -1 ? 0 : i;
            }
        }

        public string GetPageName(int index)
        {
            return mPageNames[index];
        }

        public bool HasPage(string aName)
        {
            return mPageNames.IndexOf(aName) != -1;
        }

        public void AddPage(string aName)
        {
            mPageNames.Add(aName ?? string.Empty);
            if (mSelectedIndex == -1)
            {
                mSelectedIndex = 0;
            }
        }

        public void ClearPages()
        {
            mPageNames.Clear();
            mSelectedIndex = -1;
            mPreviousIndex = -1;
        }
    }
}
