/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
	/// <summary>
	/// Binds many controls that sit side by side in one component. These include five frames,
	/// several buttons, text inputs, an address list and three tips objects.
	/// </summary>
	public class UIBasePopupPanel : Core.Panel.BasePanel
	{
		public const string URL = "ui://rs3ollz0l5lt2";
		
		public Controller m_c1;
		public GComponent m_frameInfo;
		public GTextField m_txtExchageDesc1;
		public GComponent m_btnUnsetPwd;
		public GComponent m_btnUnsetPwdOk;
		public GComponent m_frameInfo_2;
		public GTextField m_txtExchageDesc2;
		public GTextField m_txtPwdErrorTips;
		public GComponent m_btnExchange;
		public GTextInput m_txtExchangePwd;
		public GComponent m_frameInfo_3;
		public GComponent m_btnRechargeBack;
		public GComponent m_btnRechargeComit;
		public GTextInput m_txtRechargePhone;
		public GComponent m_frameInfo_4;
		public GComponent m_btnAddrBack;
		public GComponent m_btnAddrComit;
		public GComponent m_frameInfo_5;
		public GComponent m_btnReceiverBack;
		public GComponent m_btnReceiverComit;
		public GTextInput m_txtReceiverAddr;
		public GTextInput m_txtReceiver;
		public GTextInput m_txtReceiverPhone;
		public GList m_lstAddr;
		public GComponent m_btnSetAddr;
		public FairyGUI.GGraph m_tipsMask;
		public FairyGUI.GComponent m_PopupTips;
		public FairyGUI.GComponent m_TextTips;
		
		public static UIBasePopupPanel CreateInstance()
		{
		    return (UIBasePopupPanel)UIPackage.CreateObject("GemMall","PopupPanel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

            // Controller 0 is the only controller this class reads. The child lookups after it are
            // independent of it.
            m_c1 = GetControllerAt(0);
            // The frames sit at children 1, 7, 15, 23 and 26, and the bound fields after each
            // follow it in child order. Reordering children in the component shifts all of these
            // indices.
            m_frameInfo = (GComponent)GetChildAt(1);
            m_txtExchageDesc1 = (GTextField)GetChildAt(2);
            m_btnUnsetPwd = (GComponent)GetChildAt(4);
            m_btnUnsetPwdOk = (GComponent)GetChildAt(5);
            m_frameInfo_2 = (GComponent)GetChildAt(7);
            m_txtExchageDesc2 = (GTextField)GetChildAt(8);
            m_txtPwdErrorTips = (GTextField)GetChildAt(10);
            m_btnExchange = (GComponent)GetChildAt(11);
            // The children bound as GTextInput must really be input fields. A plain text field at
            // one of these indices makes its cast throw.
            m_txtExchangePwd = (GTextInput)GetChildAt(13);
            m_frameInfo_3 = (GComponent)GetChildAt(15);
            m_btnRechargeBack = (GComponent)GetChildAt(17);
            m_btnRechargeComit = (GComponent)GetChildAt(18);
            m_txtRechargePhone = (GTextInput)GetChildAt(21);
            m_frameInfo_4 = (GComponent)GetChildAt(23);
            m_btnAddrBack = (GComponent)GetChildAt(24);
            m_btnAddrComit = (GComponent)GetChildAt(25);
            m_frameInfo_5 = (GComponent)GetChildAt(26);
            m_btnReceiverBack = (GComponent)GetChildAt(27);
            m_btnReceiverComit = (GComponent)GetChildAt(28);
            // Children 29 to 34 are left unbound, and the three receiver inputs follow at 35 to
            // 37.
            m_txtReceiverAddr = (GTextInput)GetChildAt(35);
            m_txtReceiver = (GTextInput)GetChildAt(36);
            m_txtReceiverPhone = (GTextInput)GetChildAt(37);
            m_lstAddr = (GList)GetChildAt(40);
            m_btnSetAddr = (GComponent)GetChildAt(41);
            // The three tips objects are the last bound children, at 43 to 45. Child 43 must be a
            // GGraph, and children 44 and 45 must be GComponents.
            m_tipsMask = (FairyGUI.GGraph)GetChildAt(43);
            m_PopupTips = (FairyGUI.GComponent)GetChildAt(44);
            m_TextTips = (FairyGUI.GComponent)GetChildAt(45);

		}
	}
}
