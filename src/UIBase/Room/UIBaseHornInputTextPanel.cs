/*
 * Binds a Core.Panel.BasePanel built from Room/HornInputTextPanel, exposing a window component, a
 * text input, a send component and a count text field. The fields are null until ConstructFromXML
 * has run.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseHornInputTextPanel : Core.Panel.BasePanel
    {
        public const string URL = "ui://6oh2bnb5fbky7n";

        public GComponent m_windows;
        public GTextInput m_txtHornInput;
        public GComponent m_btnSendHorn;
        public GTextField m_txtHornNum;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseHornInputTextPanel()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseHornInputTextPanel CreateInstance()
        {
            return (UIBaseHornInputTextPanel)UIPackage.CreateObject("Room", "HornInputTextPanel");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            m_windows = (GComponent)GetChildAt(1);
            // Child 3 must be an input text in the package, because a plain GTextField at this
            // index would make the GTextInput cast throw; child 2 is not bound.
            m_txtHornInput = (GTextInput)GetChildAt(3);
            m_btnSendHorn = (GComponent)GetChildAt(4);
            m_txtHornNum = (GTextField)GetChildAt(5);
        }
    }
}
