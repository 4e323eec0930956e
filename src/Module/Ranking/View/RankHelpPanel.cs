/*
 * Shows the ranking help panel: opening subscribes its close button, closing unsubscribes it, and
 * a click plays the button sound and then closes the panel.
 */
using UnityEngine;
using UIBase.Ranking;
using FairyGUI;
using Data;

namespace Module.Ranking.View
{
    /// <summary>
    /// 帮助界面
    /// </summary>
	public class RankHelpPanel : UIBaseRankHelpPanel
    {
        /// <summary>
        /// 初始化UI，只调动一次，不放在OnOpen是因为，这个界面没必要一直销毁再创建
        /// </summary>
        protected override void OnInit()
        {

        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override bool OnOpen(object[] paramList)
        {
            // Subscribed on every open rather than once in OnInit, so OnClose must remove this
            // same handler.
            m_helpCom.m_frameInfo.m_btnClose.onClick.Add(ClosePanle);
            return true;
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        protected override void OnClose()
        {
            // Pairs with the add in OnOpen, so a reused panel keeps one click subscription per
            // open-close cycle.
            m_helpCom.m_frameInfo.m_btnClose.onClick.Remove(ClosePanle);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void ClosePanle()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);
            Close();
        }
    }
}
