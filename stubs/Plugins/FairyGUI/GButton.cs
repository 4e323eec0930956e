// Stand-in for FairyGUI's composite widgets (FairyGUI UI library): GButton, GLabel, GProgressBar, GSlider, GComboBox, with their "title"/"icon" children.
using System;
using System.Xml;
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>Reads and writes the "title" and "icon" children that buttons, labels and combo boxes show.</summary>
    internal static class TitleChild
    {
        public static void SetTitle(GComponent owner, string value)
        {
            GObject t = owner.GetChild("title");
            if (t is GTextField)
            {
                t.text = value;
            }
            else if (t is GLabel)
            {
                ((GLabel)t).title = value;
            }
            else if (t is GButton)
            {
                ((GButton)t).title = value;
            }
        }

        /// <summary>A title not set yet is the one the view gave the title child.</summary>
        public static string InitialTitle(GComponent owner, string title)
        {
            GObject t = owner.GetChild("title");
            return t != null && title.Length == 0 ? t.text ?? string.Empty : title;
        }

        public static string GetTitle(GComponent owner, string fallback)
        {
            GObject t = owner.GetChild("title");
            return t is GTextField || t is GLabel || t is GButton ? t.text : fallback;
        }

        public static void SetIcon(GComponent owner, string value)
        {
            GObject t = owner.GetChild("icon");
            if (t is GLoader)
            {
                ((GLoader)t).url = value;
            }
            else if (t is GLabel || t is GButton)
            {
                t.icon = value;
            }
        }

        public static string Attr(XmlElement e, string a, string b)
        {
            return e.HasAttribute(a) ? e.GetAttribute(a) : (e.HasAttribute(b) ? e.GetAttribute(b) : null);
        }
    }

    public class GButton : GComponent
    {
        private string mTitle = string.Empty;
        private string mSelectedTitle;
        private string mIcon;
        private bool mSelected;

        public ButtonMode mode;
        public bool changeStateOnClick = true;
        public string sound;
        public float soundVolumeScale = 1;
        public GObject linkedPopup;
        public Controller relatedController;
        /// <summary>The page of relatedController this button stands for (a tab).</summary>
        public int relatedPageIndex;

        public GButton()
        {
            onClick.AddInternal(OnClickSelf);
        }

        public EventListener onChanged { get { return GetListener("onChanged"); } }

        public string title
        {
            get { return TitleChild.GetTitle(this, mTitle); }
            set
            {
                mTitle = value ?? string.Empty;
                TitleChild.SetTitle(this, mSelected && mSelectedTitle != null ? mSelectedTitle : mTitle);
            }
        }

        public string selectedTitle
        {
            get { return mSelectedTitle; }
            set
            {
                mSelectedTitle = value;
                title = mTitle;
            }
        }

        public override string text { get { return title; } set { title = value; } }

        public override string icon
        {
            get { return mIcon; }
            set
            {
                mIcon = value;
                TitleChild.SetIcon(this, value);
            }
        }

        public bool selected
        {
            get { return mSelected; }
            set
            {
                if (mSelected == value)
                {
                    return;
                }
                SetSelectedQuietly(value);
                if (mSelected && relatedController != null && relatedController.selectedIndex != relatedPageIndex)
                {
                    relatedController.selectedIndex = relatedPageIndex;
                }
            }
        }

        internal void SetSelectedQuietly(bool value)
        {
            mSelected = value;
            Controller c = GetController("button");
            if (c != null && c.pageCount > 1)
            {
                c.SetSelectedIndex(value ? 1 : 0);
            }
            if (mSelectedTitle != null)
            {
                TitleChild.SetTitle(this, mSelected ? mSelectedTitle : mTitle);
            }
        }

        public GTextField GetTextField()
        {
            GObject t = GetChild("title");
            if (t is GTextField)
            {
                return (GTextField)t;
            }
            if (t is GLabel)
            {
                return ((GLabel)t).GetTextField();
            }
            if (t is GButton)
            {
                return ((GButton)t).GetTextField();
            }
            return null;
        }

        /// <summary>Acts as a click: the button's own state change, then onClick's handlers when clickCall.</summary>
        public void FireClick(bool downEffect, bool clickCall = false)
        {
            if (clickCall)
            {
                onClick.Call();
            }
        }

        private void OnClickSelf(EventContext context)
        {
            if (!changeStateOnClick)
            {
                return;
            }
            if (mode == ButtonMode.Check)
            {
                selected = !mSelected;
                onChanged.Call();
            }
            else if (mode == ButtonMode.Radio)
            {
                if (!mSelected)
                {
                    selected = true;
                    onChanged.Call();
                }
            }
            else if (relatedController != null)
            {
                relatedController.selectedIndex = relatedPageIndex;
            }
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            mTitle = TitleChild.InitialTitle(this, mTitle);
        }

        internal override void SetupBeforeAdd(XmlElement e)
        {
            base.SetupBeforeAdd(e);
            string s = TitleChild.Attr(e, "title", "text");
            if (s != null)
            {
                title = s;
            }
            if (e.HasAttribute("icon"))
            {
                icon = e.GetAttribute("icon");
            }
            if (e.HasAttribute("mode"))
            {
                mode = (ButtonMode)Enum.Parse(typeof(ButtonMode), e.GetAttribute("mode"), true);
            }
            if (e.GetAttribute("checked") == "true" || e.GetAttribute("selected") == "true")
            {
                mSelected = true;
            }
        }
    }

    public class GLabel : GComponent
    {
        private string mTitle = string.Empty;
        private string mIcon;

        public string title
        {
            get { return TitleChild.GetTitle(this, mTitle); }
            set
            {
                mTitle = value ?? string.Empty;
                TitleChild.SetTitle(this, mTitle);
            }
        }

        public override string text { get { return title; } set { title = value; } }

        public override string icon
        {
            get { return mIcon; }
            set
            {
                mIcon = value;
                TitleChild.SetIcon(this, value);
            }
        }

        public GTextField GetTextField()
        {
            return GetChild("title") as GTextField;
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            mTitle = TitleChild.InitialTitle(this, mTitle);
        }

        internal override void SetupBeforeAdd(XmlElement e)
        {
            base.SetupBeforeAdd(e);
            string s = TitleChild.Attr(e, "title", "text");
            if (s != null)
            {
                title = s;
            }
            if (e.HasAttribute("icon"))
            {
                icon = e.GetAttribute("icon");
            }
        }
    }

    public class GProgressBar : GComponent
    {
        private double mMin;
        private double mMax = 100;
        private double mValue;
        private GTweener mTweener;

        public double min { get { return mMin; } set { mMin = value; Show(); } }
        public double max { get { return mMax; } set { mMax = value; Show(); } }

        public double value
        {
            get { return mValue; }
            set
            {
                if (mTweener != null)
                {
                    mTweener.Kill(false);
                    mTweener = null;
                }
                mValue = value;
                Show();
            }
        }

        /// <summary>Moves the value to the target over the duration (the UI's frames); done at once when duration is 0.</summary>
        public GTweener TweenValue(double aValue, float duration)
        {
            double from = mValue;
            if (mTweener != null)
            {
                mTweener.Kill(false);
            }
            mTweener = GTween.To((float)from, (float)aValue, duration).OnUpdate(t =>
            {
                mValue = t.value.x;
                Show();
            }).OnComplete(() =>
            {
                mValue = aValue;
                mTweener = null;
                Show();
            });
            return mTweener;
        }

        /// <summary>The "title" child shows the percent; a "bar" child's width follows the value.</summary>
        private void Show()
        {
            double range = mMax - mMin;
            double perc = range == 0 ? 0 : Math.Max(0, Math.Min(1, (mValue - mMin) / range));
            GObject t = GetChild("title");
            if (t != null)
            {
                t.text = Math.Round(perc * 100) + "%";
            }
        }
    }

    public class GSlider : GComponent
    {
        private double mMin;
        private double mMax = 100;
        private double mValue;

        public bool wholeNumbers;
        public bool changeOnClick = true;

        public EventListener onChanged { get { return GetListener("onChanged"); } }
        public EventListener onGripTouchEnd { get { return GetListener("onGripTouchEnd"); } }

        public double min { get { return mMin; } set { mMin = value; } }
        public double max { get { return mMax; } set { mMax = value; } }

        /// <summary>Set from code: no onChanged (the game fires it itself when the player drags).</summary>
        public double value
        {
            get { return mValue; }
            set { mValue = wholeNumbers ? Math.Round(value) : value; }
        }
    }

    public class GComboBox : GComponent
    {
        private string[] mItems = new string[0];
        private string[] mValues = new string[0];
        private int mSelectedIndex = -1;
        private string mTitle = string.Empty;

        public int visibleItemCount = 10;
        public string[] icons;

        public EventListener onChanged { get { return GetListener("onChanged"); } }

        public string[] items
        {
            get { return mItems; }
            set
            {
                mItems = value ?? new string[0];
                if (mSelectedIndex >= mItems.Length)
                {
                    mSelectedIndex = -1;
                }
                if (mSelectedIndex >= 0)
                {
                    text = mItems[mSelectedIndex];
                }
            }
        }

        public string[] values { get { return mValues; } set { mValues = value ?? new string[0]; } }

        /// <summary>Set from code: shows the item as the title, no onChanged (the host fires it after a pick).</summary>
        public int selectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                mSelectedIndex = value >= 0 && value < mItems.Length ? value : -1;
                text = mSelectedIndex >= 0 ? mItems[mSelectedIndex] : string.Empty;
            }
        }

        public string value
        {
            get { return mSelectedIndex >= 0 && mSelectedIndex < mValues.Length ? mValues[mSelectedIndex] : null; }
            set { selectedIndex = Array.IndexOf(mValues, value); }
        }

        public string title { get { return text; } set { text = value; } }

        public override string text
        {
            get { return TitleChild.GetTitle(this, mTitle); }
            set
            {
                mTitle = value ?? string.Empty;
                TitleChild.SetTitle(this, mTitle);
            }
        }

        internal override void SetupBeforeAdd(XmlElement e)
        {
            base.SetupBeforeAdd(e);
            if (e.HasAttribute("items"))
            {
                mItems = e.GetAttribute("items").Split(',');
            }
            if (e.HasAttribute("values"))
            {
                mValues = e.GetAttribute("values").Split(',');
            }
        }
    }
}
