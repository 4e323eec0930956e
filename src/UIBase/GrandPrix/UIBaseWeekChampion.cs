/*
 * Typed view of the weekly champion block, which UIBaseGrandPrixPanel binds as its child 13,
 * exposing a loader plus nickname, score and time text.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GrandPrix
{
    public class UIBaseWeekChampion : GComponent
    {
        public const string URL = "ui://8qf5qrooh6ww8";

        public GLoader m_txtRewardIcon;
        public GTextField m_txtNickName;
        public GTextField m_txtScore;
        public GTextField m_txtTime;

        public UIBaseWeekChampion() : base() { }

        public static UIBaseWeekChampion CreateInstance()
        {
            return (UIBaseWeekChampion)UIPackage.CreateObject("GrandPrix", "WeekChampion");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0, 2 and 5 to 7 are unbound; these indices must follow the layout order.
            m_txtRewardIcon = (GLoader)GetChildAt(1);
            m_txtNickName = (GTextField)GetChildAt(3);
            m_txtScore = (GTextField)GetChildAt(4);
            m_txtTime = (GTextField)GetChildAt(8);
        }
    }
}
