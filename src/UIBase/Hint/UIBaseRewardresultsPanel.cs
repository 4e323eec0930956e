/*
 * Typed wrapper for the reward-results panel in the "Hint" package. It caches a type controller,
 * an OK button, count text and the graph named m_effect.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Hint
{
    public class UIBaseRewardresultsPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://lpsjm1y4d9o22";
        public Controller m_cType;
        public GComponent m_btnOk;
        public GTextField m_txtCount;
        public GGraph m_effect;

        public UIBaseRewardresultsPanel() : base() { }

        public static UIBaseRewardresultsPanel CreateInstance()
        {
            return (UIBaseRewardresultsPanel)UIPackage.CreateObject("Hint", "RewardresultsPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 to 2, 4 and 5 are unbound; a cast throws if the layout changes the type
            // found at an index.
            m_cType = GetControllerAt(0);
            m_btnOk = (GComponent)GetChildAt(3);
            m_txtCount = (GTextField)GetChildAt(6);
            m_effect = (GGraph)GetChildAt(7);
        }
    }
}
