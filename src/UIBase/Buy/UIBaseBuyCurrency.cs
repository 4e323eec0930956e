/*
 * Exposes typed fields for a Buy package component: an amount text, an icon loader, a buy button
 * and a second text field. They are looked up by child index after the base has built the
 * component from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Buy
{
    public class UIBaseBuyCurrency : GComponent
    {
        public const string URL = "ui://cxw4ciopv74gs";

        public GTextField m_txtAmount;
        public GLoader m_icon;
        public GComponent m_btnBuy;
        public GTextField m_txtRmb;
        public UIBaseBuyCurrency()
        {
        }

        public static UIBaseBuyCurrency CreateInstance()
        {
            return (UIBaseBuyCurrency)UIPackage.CreateObject("Buy", "BuyCurrency");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_txtAmount = (GTextField)GetChildAt(2);
            m_icon = (GLoader)GetChildAt(3);
            m_btnBuy = (GComponent)GetChildAt(5);
            // Child 7 is the last bound slot. Children 0, 1, 4 and 6 are not bound.
            m_txtRmb = (GTextField)GetChildAt(7);
        }
    }
}
