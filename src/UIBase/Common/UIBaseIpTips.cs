/*
 * Gives a Common package component its own class and caches the single text field that callers
 * write content into.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseIpTips : GComponent
    {
        public const string URL = "ui://3vho0ilkr39g66o";

        public GTextField m_txtContent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseIpTips()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseIpTips CreateInstance()
        {
            return (UIBaseIpTips)UIPackage.CreateObject("Common", "IpTips");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 has no field, so the text field has to stay at position 1 in the package.
            this.m_txtContent = (GTextField)base.GetChildAt(1);
        }
    }
}
