/*
 * Wraps the Login package's ZhaohuimimaPanel component and binds three GComponent children and
 * four GTextInput children to fields by their position in the child list.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Login
{
    public class UIBaseZhaohuimimaPanel : BasePanel
    {
        public const string URL = "ui://k1v7axzgn62s21";

        public GComponent m_windows;
        public GComponent m_queRen;
        public GTextInput m_shoujiYanzhengma;
        public GComponent m_yanZheng;
        public GTextInput m_shouJiHaoMa;
        public GTextInput m_zhiMuZuHe1;
        public GTextInput m_zhiMuZuHe2;

        public UIBaseZhaohuimimaPanel() { }

        public static UIBaseZhaohuimimaPanel CreateInstance()
        {
            return (UIBaseZhaohuimimaPanel)UIPackage.CreateObject("Login", "ZhaohuimimaPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            // The base call must run first, because it creates the children that the GetChildAt
            // lookups below read.
            base.ConstructFromXML(xml);

            // These indices follow the editor's child order. Moving or inserting a child there
            // shifts them and can make a cast throw.
            m_windows = (GComponent)GetChildAt(1);
            m_queRen = (GComponent)GetChildAt(3);
            m_shoujiYanzhengma = (GTextInput)GetChildAt(6);
            m_yanZheng = (GComponent)GetChildAt(7);
            m_shouJiHaoMa = (GTextInput)GetChildAt(10);
            m_zhiMuZuHe1 = (GTextInput)GetChildAt(13);
            m_zhiMuZuHe2 = (GTextInput)GetChildAt(16);
        }
    }
}
