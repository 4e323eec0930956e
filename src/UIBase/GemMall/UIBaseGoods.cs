/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
	/// <summary>
	/// Is a plain GComponent rather than a panel, so it can serve as a list item. Its fields are
	/// set only in ConstructFromXML.
	/// </summary>
	public class UIBaseGoods : FairyGUI.GComponent
	{
		public const string URL = "ui://rs3ollz0hl0n25";
		
		public Controller m_c1;
		public GLoader m_texIcon;
		public GTextField m_txtLimit;
		public GTextField m_txtAmount;
		public GTextField m_txtName;
		public GButton m_btn;
		
		public static UIBaseGoods CreateInstance()
		{
		    return (UIBaseGoods)UIPackage.CreateObject("GemMall","Goods");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // Reads controller 0 and children 1, 3, 6, 7 and 8 by position. Child 8 must be a
            // GButton, or its cast throws.
            m_c1 = GetControllerAt(0);
            m_texIcon = (GLoader)GetChildAt(1);
            m_txtLimit = (GTextField)GetChildAt(3);
            m_txtAmount = (GTextField)GetChildAt(6);
            m_txtName = (GTextField)GetChildAt(7);
            m_btn = (GButton)GetChildAt(8);

		}
	}
}
