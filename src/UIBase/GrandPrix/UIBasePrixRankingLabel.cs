/*
 * Extends GLabel for the ranking labels on the Grand Prix panel, adding a typed reference to the
 * label's name text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GrandPrix
{
    public class UIBasePrixRankingLabel : GLabel
    {
        public const string URL = "ui://8qf5qrooh6ww6";

        public GTextField m_txtLabelName;

        public UIBasePrixRankingLabel() : base() { }

        public static UIBasePrixRankingLabel CreateInstance()
        {
            return (UIBasePrixRankingLabel)UIPackage.CreateObject("GrandPrix", "PrixRankingLabel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Only child 0 is bound; the cast throws if the layout changes its type.
            m_txtLabelName = (GTextField)GetChildAt(0);
        }
    }
}
