/*
 * Gives a Common package component its own class and caches two text fields and a group by
 * position, so callers can write the texts and reach the group directly.
 */
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    public class UIBaseHornInfo : GComponent
    {
        public const string URL = "ui://3vho0ilknhxu68o";

        public GTextField m_txtLabaInfo;

        public GTextField m_txtUserName;

        public GGroup m_HornPanel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseHornInfo()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseHornInfo CreateInstance()
        {
            return (UIBaseHornInfo)UIPackage.CreateObject("Common", "HornInfo");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 and 1 have no field. Children 2 and 3 must be GTextField instances or the
            // casts throw.
            this.m_txtLabaInfo = (GTextField)base.GetChildAt(2);
            this.m_txtUserName = (GTextField)base.GetChildAt(3);
            // Child 4 is cast to GGroup, so inserting a child before it in the package breaks this
            // cast.
            this.m_HornPanel = (GGroup)base.GetChildAt(4);
        }
    }
}
