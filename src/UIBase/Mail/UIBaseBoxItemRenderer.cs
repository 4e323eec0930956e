/*
 * A Mail package component that holds an icon loader and a count text, found by child index once
 * the base construction has built the children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Mail
{
    public class UIBaseBoxItemRenderer : GComponent
    {
        public const string URL = "ui://i7ktbw7zhx0hk";

        public GLoader m_texIcon;
        public GTextField m_txtCount;

        public UIBaseBoxItemRenderer() { }

        public static UIBaseBoxItemRenderer CreateInstance()
        {
            return (UIBaseBoxItemRenderer)UIPackage.CreateObject("Mail", "BoxItemRenderer");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            m_texIcon = (GLoader)GetChildAt(1);
            // Children 0, 2 and 3 get no field.
            m_txtCount = (GTextField)GetChildAt(4);
        }
    }
}
