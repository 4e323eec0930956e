/*
 * Typed wrapper for a small Common component with an icon loader and a count text. Both are read
 * from fixed child slots after the base class builds the component from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseBoxGoods : GComponent
    {
        public const string URL = "ui://3vho0ilk6qd53q";

        public GLoader m_texIcon;
        public GTextField m_txtCount;
        public UIBaseBoxGoods()
        {
        }

        public static UIBaseBoxGoods CreateInstance()
        {
            return (UIBaseBoxGoods)UIPackage.CreateObject("Common", "BoxGoods");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_texIcon = (GLoader)GetChildAt(1);
            // Slots 1 and 4 are bound. Slots 0, 2 and 3 are skipped, so only these two must keep
            // their types.
            m_txtCount = (GTextField)GetChildAt(4);
        }
    }
}
