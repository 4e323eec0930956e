// Stand-in for FairyGUI small types (FairyGUI UI library): Timers (run on the UI tick), enums and the item-renderer delegate.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void TimerCallback(object param);

    public delegate void ListItemRenderer(int index, GObject item);

    public delegate string ListItemProvider(int index);

    public enum AlignType
    {
        Left,
        Center,
        Right
    }

    public enum VertAlignType
    {
        Top,
        Middle,
        Bottom
    }

    public enum RelationType
    {
        Width,
        Height,
        Size,
        Center_Center,
        Middle_Middle,
        Right_Right,
        Bottom_Bottom
    }

    public enum ButtonMode
    {
        Common,
        Check,
        Radio
    }

    public enum ListLayoutType
    {
        SingleColumn,
        SingleRow,
        FlowHorizontal,
        FlowVertical,
        Pagination
    }

    public enum ListSelectionMode
    {
        Single,
        Multiple,
        Multiple_SingleClick,
        None
    }

    public enum AutoSizeType
    {
        None,
        Both,
        Height,
        Shrink
    }

    public enum FillType
    {
        None,
        Scale,
        ScaleMatchHeight,
        ScaleMatchWidth,
        ScaleFree,
        ScaleNoBorder
    }

    /// <summary>Calls back after a delay or every interval, counted in the UI's frames.</summary>
    public class Timers
    {
        private class Item
        {
            public float Interval;
            public int Repeat;
            public TimerCallback Callback;
            public object Param;
            public float Elapsed;
            public bool Removed;
        }

        private static Timers sInst;
        private readonly List<Item> mItems = new List<Item>();

        public static Timers inst
        {
            get
            {
                if (sInst == null)
                {
                    sInst = new Timers();
                }
                return sInst;
            }
        }

        /// <summary>repeat 0 means forever.</summary>
        public void Add(float interval, int repeat, TimerCallback callback)
        {
            Add(interval, repeat, callback, null);
        }

        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam)
        {
            Item item = Find(callback);
            if (item == null)
            {
                item = new Item();
                mItems.Add(item);
            }
            item.Interval = interval;
            item.Repeat = repeat;
            item.Callback = callback;
            item.Param = callbackParam;
            item.Elapsed = 0;
            item.Removed = false;
        }

        public void CallLater(TimerCallback callback)
        {
            Add(0.001f, 1, callback);
        }

        public void CallLater(TimerCallback callback, object callbackParam)
        {
            Add(0.001f, 1, callback, callbackParam);
        }

        public void AddUpdate(TimerCallback callback)
        {
            Add(0.001f, 0, callback);
        }

        public bool Exists(TimerCallback callback)
        {
            return Find(callback) != null;
        }

        public void Remove(TimerCallback callback)
        {
            Item item = Find(callback);
            if (item != null)
            {
                item.Removed = true;
                mItems.Remove(item);
            }
        }

        private Item Find(TimerCallback callback)
        {
            foreach (Item item in mItems)
            {
                if (item.Callback == callback)
                {
                    return item;
                }
            }
            return null;
        }

        internal void Update(float dt)
        {
            if (mItems.Count == 0)
            {
                return;
            }
            foreach (Item item in mItems.ToArray())
            {
                if (item.Removed)
                {
                    continue;
                }
                item.Elapsed += dt;
                if (item.Elapsed < item.Interval)
                {
                    continue;
                }
                item.Elapsed -= item.Interval;
                if (item.Elapsed < 0 || item.Elapsed > item.Interval)
                {
                    item.Elapsed = 0;
                }
                if (item.Repeat > 0 && --item.Repeat == 0)
                {
                    item.Removed = true;
                    mItems.Remove(item);
                }
                item.Callback(item.Param);
            }
        }
    }
}
