/*
 * Shows every rank tier with its icon, name and required points, reloaded from DataMgr each time
 * the panel opens. OnInit binds the list wrapper to ItemRenderer, and OnOpen refills the data,
 * scrolls to the top and hooks the frame's close button, which plays a cancel sound before
 * closing.
 */
using System.Collections.Generic;
using Core;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using UIBase.Common;
using UIBase.RoleInfo;

namespace Module.RoleInfo.View
{
	public class RankLevelHelpPanel : UIBaseRankLevelHelpPanel
	{
	    private GButton mBtnClose;
	    private GList mGList;
		/// <summary>
		/// Kept so ItemRenderer can check each index against the current data count.
		/// </summary>
		private List<RankData> mRankData;
		private GListExt<RankData> mGListExt;

		protected override void OnInit()
		{
		    mBtnClose = (m_frameInfo as UIBaseInfoFrame).m_btnClose;
            mGList = m_list;
            mGListExt = new GListExt<RankData>(mGList,ItemRenderer, false, true);
		}

		public override bool OnOpen(object[] paramList)
		{
            FillPanel();
		    // Scrolls back to the first tier on every open.
		    m_list.ScrollToView(0, true);
            mBtnClose.onClick.Add(ClosePanel);
			return true;
		}

		protected override void OnClose()
		{
            mBtnClose.onClick.Remove(ClosePanel);
		}

		private void ItemRenderer(int index,RankData rankData, GObject item, bool isSelect)
		{
			if (rankData == null) return;

			// Skips list items beyond the loaded rank data.
			if (index >= mRankData.Count) return;

		    UIBaselevelItem itemRender = item as UIBaselevelItem;
            // Icons are numbered from 1, so index 0 gets rank icon 1.
            itemRender.m_iconLevel.url = UserHelper.GetRankIcon(index + 1);
            itemRender.m_txtName.text = rankData.name;
            itemRender.m_txtRankPoint.text = rankData.need.ToString();
		}

		private void FillPanel()
		{
			mRankData = DataMgr.Inst.GetAllRankData();
		    mGListExt.Data = mRankData;
		}

		private void ClosePanel()
		{
			AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
			Close();
		}
	}
}
