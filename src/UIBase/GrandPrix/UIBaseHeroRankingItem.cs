/*
 * Typed view of one hero ranking row from the "GrandPrix" package, exposing its time, icon,
 * nickname and score widgets once ConstructFromXML has run.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GrandPrix
{
    public class UIBaseHeroRankingItem : GComponent
    {
        public const string URL = "ui://8qf5qrooh6ww4";

        public GTextField m_txtTime;
        public GLoader m_texIcon;
        public GTextField m_txtNickName;
        public GTextField m_txtScore;

        public UIBaseHeroRankingItem() : base() { }

        public static UIBaseHeroRankingItem CreateInstance()
        {
            return (UIBaseHeroRankingItem)UIPackage.CreateObject("GrandPrix", "HeroRankingItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 has no field; indices 1 to 4 must match the layout order, or the casts
            // throw.
            m_txtTime = (GTextField)GetChildAt(1);
            m_texIcon = (GLoader)GetChildAt(2);
            m_txtNickName = (GTextField)GetChildAt(3);
            m_txtScore = (GTextField)GetChildAt(4);
        }
    }
}
