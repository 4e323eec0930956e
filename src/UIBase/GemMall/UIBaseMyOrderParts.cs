/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
	/// <summary>
	/// Binds a four-field row component. Its fields are read from children 0 to 3 in order.
	/// </summary>
	public class UIBaseMyOrderParts : FairyGUI.GComponent
	{
		public const string URL = "ui://rs3ollz0jdvj2f";
		
		public GTextField m_txtName;
		public GTextField m_txtDate;
		public GTextField m_txtState;
		public GTextField m_txtOrderId;
		
		public static UIBaseMyOrderParts CreateInstance()
		{
		    return (UIBaseMyOrderParts)UIPackage.CreateObject("GemMall","MyOrderParts");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // The first four children must all be text fields in exactly this order. A child of
            // any other type there makes its cast throw.
            m_txtName = (GTextField)GetChildAt(0);
            m_txtDate = (GTextField)GetChildAt(1);
            m_txtState = (GTextField)GetChildAt(2);
            m_txtOrderId = (GTextField)GetChildAt(3);

		}
	}
}
