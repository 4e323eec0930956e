/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
	/// <summary>
	/// Binds a second four-field row component. Its children 0 to 3 are all text fields.
	/// </summary>
	public class UIBaseMyOrderParts2 : FairyGUI.GComponent
	{
		public const string URL = "ui://rs3ollz0jdvj2g";
		
		public GTextField m_txtName;
		public GTextField m_txtCount;
		public GTextField m_txtDate;
		public GTextField m_txtAccountName;
		
		public static UIBaseMyOrderParts2 CreateInstance()
		{
		    return (UIBaseMyOrderParts2)UIPackage.CreateObject("GemMall","MyOrderParts2");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // These positions are tied to the child order. Inserting a child before index 3 shifts
            // every later field onto the wrong element or makes a cast throw.
            m_txtName = (GTextField)GetChildAt(0);
            m_txtCount = (GTextField)GetChildAt(1);
            m_txtDate = (GTextField)GetChildAt(2);
            m_txtAccountName = (GTextField)GetChildAt(3);

		}
	}
}
