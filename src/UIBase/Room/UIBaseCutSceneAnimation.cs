/*
 * Wraps the Room/CutSceneAnimation component and exposes its loader child and its first transition
 * after FairyGUI builds the component from package XML.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Runtime.CompilerServices;

namespace UIBase.Room
{
    public class UIBaseCutSceneAnimation : GComponent
    {
        public const string URL = "ui://6oh2bnb5auee6c";

        public GLoader m_cutSceneAnimation;
        public Transition m_t0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UIBaseCutSceneAnimation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIBaseCutSceneAnimation CreateInstance()
        {
            return (UIBaseCutSceneAnimation)UIPackage.CreateObject("Room", "CutSceneAnimation");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConstructFromXML(XML xml)
        {
            // The base call creates the children and transitions, so both lookups below must come
            // after it.
            base.ConstructFromXML(xml);
            m_cutSceneAnimation = (GLoader)GetChildAt(0);
            m_t0 = GetTransitionAt(0);
        }
    }
}
