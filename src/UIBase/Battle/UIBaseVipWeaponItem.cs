/*
 * Typed wrapper for a Battle list-item component. ConstructFromXML reads one controller and six
 * children by index after the base has built them. Controller and child indices come from separate
 * lists, so controller 0 and child 1 are unrelated slots.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Battle
{
    public class UIBaseVipWeaponItem : GComponent
    {
        public const string URL = "ui://0r7ihs5wk5wc17";

        public Controller m_ctrlType;
        public GLoader m_texIcon;
        public GLoader m_iconWeapName;
        public GImage m_bg;
        public GImage m_bg_2;
        public GTextField m_txtVipLimit;
        public GComponent m_btn;
        public UIBaseVipWeaponItem()
        {
        }

        public static UIBaseVipWeaponItem CreateInstance()
        {
            return (UIBaseVipWeaponItem)UIPackage.CreateObject("Battle", "VipWeaponItem");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // GetControllerAt(0) takes the first controller declared on the component. Callers can
            // switch its selected page to change the item's state.
            m_ctrlType = GetControllerAt(0);
            m_texIcon = (GLoader)GetChildAt(1);
            m_iconWeapName = (GLoader)GetChildAt(5);
            m_bg = (GImage)GetChildAt(6);
            // m_bg and m_bg_2 are distinct images at adjacent slots 6 and 7. Both must stay
            // GImage, or the cast throws.
            m_bg_2 = (GImage)GetChildAt(7);
            m_txtVipLimit = (GTextField)GetChildAt(8);
            m_btn = (GComponent)GetChildAt(10);
        }
    }
}
