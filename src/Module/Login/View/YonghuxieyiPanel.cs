using System.Collections.Generic;
using FairyGUI;
using UIBase.Common;
using UIBase.Login;
using UnityEngine;

namespace Module.Login.View
{
	public class YonghuxieyiPanel : UIBaseYonghuxieyiPanel
	{
		public YonghuxieyiPanel()
		{
		}

		/// <summary>
		/// Hooks the frame's close button to ClosePanel each time the panel opens.
		/// </summary>
		public override bool OnOpen(object[] paramList)
		{
			(m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Add(this.ClosePanel);
			return true;
		}

		/// <summary>
		/// Removes the handler added in OnOpen, so reopening the panel does not attach ClosePanel
		/// twice.
		/// </summary>
		protected override void OnClose()
		{
			(m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Remove(this.ClosePanel);
		}
		


		private void ClosePanel()
		{
			// Plays the cancel sound before closing the panel.
			AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
			this.Close();
		}
	}
}
