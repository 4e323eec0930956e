/*
 * Gives a Common package component its own class and caches an image, a text input and two
 * buttons, which together form a number entry control with step buttons.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseNumericUpDown : GComponent
    {
        public const string URL = "ui://3vho0ilkk8ge4w";

        public GImage m_zuanshiIcon;

        public GTextInput m_txtNum;

        public GButton m_btnSub;

        public GButton m_btnAdd;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseNumericUpDown()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseNumericUpDown CreateInstance()
        {
            return (UIBaseNumericUpDown)UIPackage.CreateObject("Common", "NumericUpDown");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Every child from 0 to 3 is bound, so inserting a child anywhere before index 3 in
            // the package shifts these lookups.
            this.m_zuanshiIcon = (GImage)base.GetChildAt(0);
            this.m_txtNum = (GTextInput)base.GetChildAt(1);
            // No click handlers are attached here, so the caller has to connect the two buttons to
            // m_txtNum.
            this.m_btnSub = (GButton)base.GetChildAt(2);
            this.m_btnAdd = (GButton)base.GetChildAt(3);
        }
    }
}
