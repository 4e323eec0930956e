using FairyGUI;
using UnityEngine;

namespace UIBase.Ranking
{
	public class UIBaseHelpCom : GComponent
	{
		public const string URL = "ui://w8kqyycwdjpz1t";

		public UIBase.Common.UIBaseInfoFrame m_frameInfo;

		public UIBaseHelpCom()
		{
		}

		public static UIBaseHelpCom CreateInstance()
		{
			// The cast succeeds only if this class is registered as the extension for "HelpCom" in
			// the "Ranking" package.
			return (UIBaseHelpCom)UIPackage.CreateObject("Ranking", "HelpCom");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// The info frame must be the first child in the component's layout, since reordering
			// children breaks this cast.
			m_frameInfo = (UIBase.Common.UIBaseInfoFrame)GetChildAt(0);
		}
	}
}
