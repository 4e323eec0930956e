/*
 * Wraps the Login package's ZhanghaodengluPanel component and exposes seven of its children as
 * typed fields. CreateInstance builds it through the package, and FairyGUI then calls
 * ConstructFromXML, which fills the fields by child index.
 */
using Core.Panel;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Login
{
    public class UIBaseZhanghaodengluPanel : BasePanel
    {
        public const string URL = "ui://k1v7axzgn62s2d";

        public GComponent m_frameInfo;
        public GComponent m_zhaoHui;
        public GComponent m_kuaishuDenglu;
        public GTextInput m_haoMa;
        public GTextInput m_shuzhiZUhe;
        public GRichTextField m_yongHu;
        public GComponent m_gouXuan;

        public UIBaseZhanghaodengluPanel() { }

        public static UIBaseZhanghaodengluPanel CreateInstance()
        {
            // The cast works only when this class is registered as the extension for URL.
            // Otherwise CreateObject returns a plain component and the cast throws.
            return (UIBaseZhanghaodengluPanel)UIPackage.CreateObject("Login", "ZhanghaodengluPanel");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            m_frameInfo = (GComponent)GetChildAt(1);
            m_zhaoHui = (GComponent)GetChildAt(3);
            m_kuaishuDenglu = (GComponent)GetChildAt(4);
            m_haoMa = (GTextInput)GetChildAt(10);
            m_shuzhiZUhe = (GTextInput)GetChildAt(11);
            m_yongHu = (GRichTextField)GetChildAt(12);
            m_gouXuan = (GComponent)GetChildAt(13);
        }
    }
}
