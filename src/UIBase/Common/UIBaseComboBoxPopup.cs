/*
 * Gives a Common package component its own class and caches its list child by position, so callers
 * can fill the list directly.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseComboBoxPopup : GComponent
    {
        public const string URL = "ui://3vho0ilkuglb674";

        public GList m_list;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseComboBoxPopup()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseComboBoxPopup CreateInstance()
        {
            return (UIBaseComboBoxPopup)UIPackage.CreateObject("Common", "ComboBoxPopup");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 is skipped, and child 1 must be a GList or the explicit cast throws.
            this.m_list = (GList)base.GetChildAt(1);
        }
    }
}
