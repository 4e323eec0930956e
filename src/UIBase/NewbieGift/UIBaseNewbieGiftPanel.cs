/*
 * Wraps the NewbieGiftPanel component. After the base class builds its children, ConstructFromXML
 * binds one controller, one transition and fifteen children to fields by index. Callers reach the
 * close button, the day and time texts with their group, three gift name texts, four GiftMoney
 * texts and four buy buttons through these fields.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.NewbieGift
{
    public class UIBaseNewbieGiftPanel : BasePanel
    {
        public const string URL = "ui://t8k26z96kxwx2";

        public Controller m_cType;
        public GComponent m_btnClose;
        public GTextField m_txtDays;
        public GTextField m_txtTime;
        public GGroup m_groupTime;
        public GTextField m_txtGiftName01;
        public GTextField m_txtGiftName02;
        public GTextField m_txtGiftName03;
        public GTextField m_txtGiftMoney01;
        public GTextField m_txtGiftMoney02;
        public GTextField m_txtGiftMoney03;
        public GComponent m_btnGiftBuy01;
        public GComponent m_btnGiftBuy02;
        public GComponent m_btnGiftBuy03;
        public GComponent m_btnGiftBuy04;
        public GTextField m_txtGiftMoney04;
        public Transition m_t0;

        public UIBaseNewbieGiftPanel() { }

        public static UIBaseNewbieGiftPanel CreateInstance()
        {
            return (UIBaseNewbieGiftPanel)UIPackage.CreateObject("NewbieGift", "NewbieGiftPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers, children and transitions are separate indexed lists, so index 0 here
            // and in GetTransitionAt refer to different objects.
            m_cType = GetControllerAt(0);
            m_btnClose = (GComponent)GetChildAt(3);
            m_txtDays = (GTextField)GetChildAt(5);
            m_txtTime = (GTextField)GetChildAt(7);
            m_groupTime = (GGroup)GetChildAt(8);
            m_txtGiftName01 = (GTextField)GetChildAt(10);
            m_txtGiftName02 = (GTextField)GetChildAt(11);
            m_txtGiftName03 = (GTextField)GetChildAt(12);
            // Children 13 to 15 sit between the name and money texts and are not bound.
            m_txtGiftMoney01 = (GTextField)GetChildAt(16);
            m_txtGiftMoney02 = (GTextField)GetChildAt(17);
            m_txtGiftMoney03 = (GTextField)GetChildAt(18);
            m_btnGiftBuy01 = (GComponent)GetChildAt(19);
            m_btnGiftBuy02 = (GComponent)GetChildAt(20);
            m_btnGiftBuy03 = (GComponent)GetChildAt(21);
            m_btnGiftBuy04 = (GComponent)GetChildAt(22);
            // The fourth money text is at index 27, past the buttons at 19 to 22, so its index
            // does not follow the 16 to 18 run.
            m_txtGiftMoney04 = (GTextField)GetChildAt(27);
            m_t0 = GetTransitionAt(0);
        }
    }
}
