/*
 * Exposes three child components of the Room/FunctionMenu resource as fields, which are set in
 * ConstructFromXML after the base class builds the children; UIBaseRoomListPanel holds this
 * component as its child 34.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseFunctionMenu : GComponent
    {
        public const string URL = "ui://6oh2bnb5kgm47p";

        public GComponent m_btnNotice;
        public GComponent m_btnCustomerService;
        public GComponent m_btnSet;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseFunctionMenu()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseFunctionMenu CreateInstance()
        {
            return (UIBaseFunctionMenu)UIPackage.CreateObject("Room", "FunctionMenu");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // These are typed as plain GComponent, so the casts succeed for any component at these
            // indices; child 0 is left unbound.
            m_btnNotice = (GComponent)GetChildAt(1);
            m_btnCustomerService = (GComponent)GetChildAt(2);
            m_btnSet = (GComponent)GetChildAt(3);
        }
    }
}
