/*
 * Binds the Set/SetPanel screen, a Core.Panel.BasePanel with three component children and two
 * UIBasebarSetMusic sliders. Its URL is the key SetBinder.BindAll registers for this class.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Set
{
    public class UIBaseSetPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://3m08srjwfsae0";

        public GComponent m_frameInfo;
        public GComponent m_btnQuit;
        public GComponent m_btnBack;
        public UIBasebarSetMusic m_barEffect;
        public UIBasebarSetMusic m_barVolume;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseSetPanel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseSetPanel CreateInstance()
        {
            return (UIBaseSetPanel)UIPackage.CreateObject("Set", "SetPanel");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_frameInfo = (GComponent)GetChildAt(1);
            m_btnQuit = (GComponent)GetChildAt(2);
            m_btnBack = (GComponent)GetChildAt(3);
            // Children 5 and 6 cast to UIBasebarSetMusic only when SetBinder has registered that
            // class for the slider resource; child 4 is not bound.
            m_barEffect = (UIBasebarSetMusic)GetChildAt(5);
            m_barVolume = (UIBasebarSetMusic)GetChildAt(6);
        }
    }
}
