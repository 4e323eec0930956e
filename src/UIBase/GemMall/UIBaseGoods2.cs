/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
	public class UIBaseGoods2 : FairyGUI.GComponent
	{
		public const string URL = "ui://rs3ollz0jdvj2c";
		
		public GLoader m_texIcon;
		public GTextField m_txtName;
		public GButton m_btn;
		
		public static UIBaseGoods2 CreateInstance()
		{
		    return (UIBaseGoods2)UIPackage.CreateObject("GemMall","Goods2");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // Index 0 is not bound. Positions 1 to 3 must hold a loader, a text field and a
            // button, in that order.
            m_texIcon = (GLoader)GetChildAt(1);
            m_txtName = (GTextField)GetChildAt(2);
            m_btn = (GButton)GetChildAt(3);

		}
	}
}
