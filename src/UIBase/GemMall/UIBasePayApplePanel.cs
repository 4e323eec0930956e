/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
	/// <summary>
	/// Binds the frame and two buttons of the PayApplePanel component. These come from children 1
	/// to 3.
	/// </summary>
	public class UIBasePayApplePanel : Core.Panel.BasePanel
	{
		public const string URL = "ui://rs3ollz0x4rn2n";
		
		public GComponent m_frameInfo;
		public GComponent m_btnApple;
		public GComponent m_btnIapp;
		
		public static UIBasePayApplePanel CreateInstance()
		{
		    return (UIBasePayApplePanel)UIPackage.CreateObject("GemMall","PayApplePanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // Child 0 is left unbound. Each of children 1 to 3 must be a GComponent, or its cast
            // throws.
            m_frameInfo = (GComponent)GetChildAt(1);
            m_btnApple = (GComponent)GetChildAt(2);
            m_btnIapp = (GComponent)GetChildAt(3);

		}
	}
}
