/*
 * Shows two ten-row leaderboards, gold and rank, switched by the m_cTab controller, together with
 * the player's own row and a table of rank rewards. Data moves through events on mOwner. The panel
 * dispatches request events, and the owner answers with fill, refresh and last-page events that
 * read the shared RankingCache. OnOpen subscribes every handler and requests the gold board.
 * OnClose unsubscribes them and resets the paging fields. mPageIndex, mMaxPage and mHeadIndex are
 * shared by the paging handlers, RequestPage and ItemRenderer.
 */
using System.Collections.Generic;
using Core.Module;
using FairyGUI;
using FairyGUI.Extend;
using UIBase.Common;
using UIBase.Ranking;
using UnityEngine;

namespace Module.Ranking.View
{
	public class RankingPanel : UIBaseRankingPanel
	{
		private Module.Common.View.UserInfoTopBar mBaseInfo;
		private GButton mHelpBtn;
		private GButton mRewardBtn;
		private GButton mNextBtn;
		private UIBaseBtnTab mBtnGold;
		private UIBaseBtnTab mBtnMilitaryRank;
		private UIBaseRankGeren mSelf;
		/// <summary>
		/// True while gold is the last board requested. The two tab click handlers flip it, so
		/// clicking the tab that is already active sends no new request.
		/// </summary>
		private bool mGoldBtnDown;
		/// <summary>
		/// Upper bound for mPageIndex. RefreshRankingPanelHandler can raise it and
		/// IsTheLastPageHandler lowers it.
		/// </summary>
		private int mMaxPage;
		/// <summary>
		/// Zero-based page number; RequestPage turns it into the first rank to fetch.
		/// </summary>
		private int mPageIndex;
		/// <summary>
		/// Rank number of the first row in mRankList; ItemRenderer adds it to the row index.
		/// </summary>
		private int mHeadIndex;
		private List<SortListRank> mRankList;
		private GList mGListRank;
		private GListExt<SortListRank> mGListExtRank;
		private List<LadderAwardData> mAwardList;
		private GListExt<LadderAwardData> mGListExtAward;
		private EventListener mPullUpEvent;
		private EventListener mPullDownEvent;

		protected override void OnInit()
		{
			mBtnGold = m_btnGold as UIBaseBtnTab;
			mBtnMilitaryRank = m_btnMilitaryRank as UIBaseBtnTab;
			mBaseInfo = m_baseInfo as Module.Common.View.UserInfoTopBar;
			mHelpBtn = m_btnHelp.asButton;
			mRewardBtn = m_btnReward.asButton;
			mNextBtn = m_btnNext.asButton;
			mSelf = m_self;

			mGListRank = m_lstRank;
			// A virtual list reuses item objects, so ItemRenderer must set every field on each
			// call.
			mGListRank.SetVirtual();
			// The pull events are cached so that OnOpen and OnClose add and remove listeners on
			// the same objects.
			mPullUpEvent = mGListRank.scrollPane.onPullUpRelease;
			mPullDownEvent = mGListRank.scrollPane.onPullDownRelease;

			mGListExtRank = new GListExt<SortListRank>(mGListRank, ItemRenderer, false, true);
			mGListExtAward = new GListExt<LadderAwardData>(m_listAward, RankAwardItemRenderer, false, true);
		}

		public override bool OnOpen(object[] paramList)
		{
			Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.CustomEventBegin("EnterGameRankingPanel");

			mBaseInfo.m_btnBack.onClick.Add(ClosePanel);
			mHelpBtn.onClick.Add(ShowHelp);
			mRewardBtn.onClick.Add(GetAwardsBtn);
			mNextBtn.onClick.Add(OnPullDownNext);
			m_btnMilitaryRank.onClick.Add(ClickMilitaryRank);
			m_btnGold.onClick.Add(ClickGoldRank);
			mPullUpEvent.Add(OnPullUpList);
			mPullDownEvent.Add(OnPullDownList);

			// These four events are how the owner pushes data into the panel; OnClose removes the
			// same names.
			mOwner.AddEventListener("RankingEvent_FillRankingPanel", new System.Action<CallbackVo>(FillRankingPanelHandler));
			mOwner.AddEventListener("RankingEvent_RefreshRankingPanel", new System.Action<CallbackVo>(RefreshRankingPanelHandler));
			mOwner.AddEventListener("RankingEvent_GetAwardsSuccess", new System.Action<CallbackVo>(GetAwardSuccessHandler));
			mOwner.AddEventListener("RankingEvent_IsTheLastPage", new System.Action<CallbackVo>(IsTheLastPageHandler));

			SetBaseInfo();
			// Sends the first gold request. It only passes its guard because mGoldBtnDown is false
			// here, either as the default or after the reset in OnClose.
			ClickGoldRank();
			return true;
		}

		protected override void OnClose()
		{
			Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.CustomEventEnd("EnterGameRankingPanel");

			mPageIndex = 0;
			mMaxPage = 1;
			mHeadIndex = 1;
			m_cTab.selectedIndex = 0;
			// Resetting this lets ClickGoldRank in the next OnOpen send its request.
			mGoldBtnDown = false;

			mBaseInfo.m_btnBack.onClick.Remove(ClosePanel);
			mHelpBtn.onClick.Remove(ShowHelp);
			mRewardBtn.onClick.Remove(GetAwardsBtn);
			mNextBtn.onClick.Remove(OnPullDownNext);
			m_btnMilitaryRank.onClick.Remove(ClickMilitaryRank);
			m_btnGold.onClick.Remove(ClickGoldRank);
			mPullUpEvent.Remove(OnPullUpList);
			mPullDownEvent.Remove(OnPullDownList);

			mOwner.RemoveEventListener("RankingEvent_FillRankingPanel", new System.Action<CallbackVo>(FillRankingPanelHandler));
			mOwner.RemoveEventListener("RankingEvent_RefreshRankingPanel", new System.Action<CallbackVo>(RefreshRankingPanelHandler));
			mOwner.RemoveEventListener("RankingEvent_GetAwardsSuccess", new System.Action<CallbackVo>(GetAwardSuccessHandler));
			mOwner.RemoveEventListener("RankingEvent_IsTheLastPage", new System.Action<CallbackVo>(IsTheLastPageHandler));
		}

		protected override void OnUpdate()
		{
			// 奖励倒计时
			var sortInfo = Data.AppCache.RankingCache.mySortInfo;
			// Counts down every cached award timer by the frame time and clamps it at zero. This
			// changes the shared cache, not a copy.
			for (int i = 0; i < sortInfo.Count; i++)
			{
				if (sortInfo[i].awardTime > 0f)
				{
					sortInfo[i].awardTime -= Time.deltaTime;
					sortInfo[i].awardTime = Mathf.Max(sortInfo[i].awardTime, 0f);
				}
			}

			// 红点提示
			mBtnGold.m_cMsg.selectedIndex = GameMgr.attentionPoint[5] ? 0 : 1;
			mBtnMilitaryRank.m_cMsg.selectedIndex = GameMgr.attentionPoint[6] ? 0 : 1;

			int lastRank = -1;
			if (m_cTab.selectedIndex == 0)
				lastRank = GameMgr.lastGoldRank;
			else
				lastRank = GameMgr.lastPointRank;

			// If there is no past rank, the method returns early. m_cSubTab then keeps whatever
			// FillRankingPanelHandler set.
			if (lastRank <= 0)
				return;

			int tabIndex = m_cTab.selectedIndex;
			// mySortInfo is indexed by tab, so tab 0 reads entry 0 and tab 1 reads entry 1, the
			// same mapping FillRankingPanelHandler uses.
			float remainTime = sortInfo[tabIndex].awardTime;
			if (!(remainTime > 0f))
			{
				m_cSubTab.selectedIndex = 1;
				return;
			}

			m_cSubTab.selectedIndex = 2;
			// Example: 90061.7 truncates to 90061. That gives 1 day, leaving 3661; then 1 hour,
			// leaving 61; then 1 minute and 1 second. The text becomes "1天01:01:01后刷新".
			int seconds = (int)remainTime;
			int days = seconds / 86400;
			seconds -= days * 86400;
			int hours = seconds / 3600;
			seconds -= hours * 3600;
			int minutes = seconds / 60;
			seconds -= minutes * 60;

			if (days > 0)
				m_txtRemainTime.text = days + "天" + hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2") + "后刷新";
			else
				m_txtRemainTime.text = hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2") + "后刷新";
		}

		/// <summary>
		/// Only ranks 1 to 3 have an icon; every other value, including 0 and -1, gets an empty
		/// string.
		/// </summary>
		private string GetRankingIcon(int ranking)
		{
			switch (ranking)
			{
				case 1:
					return "ui://w8kqyycworsbf";
				case 2:
					return "ui://w8kqyycworsbn";
				case 3:
					return "ui://w8kqyycworsbh";
				default:
					return string.Empty;
			}
		}

		private void ItemRenderer(int index, SortListRank listData, GObject item, bool isSelect)
		{
			var rankItem = item as UIBaseRankQuanqu;
			// Skips indexes outside the current list, since the virtual list may still ask for
			// rows while mRankList is being replaced.
			if (index < 0 || index >= mRankList.Count)
				return;
			if (rankItem == null || listData == null)
				return;

			rankItem.m_cType.selectedIndex = m_cTab.selectedIndex;
			rankItem.m_texHeadIcon.url = Helpers.UserHelper.GetUserFaceIcon(listData.user_face);
			rankItem.m_txtNickName.text = listData.user_name;
			rankItem.m_texRankIcon.url = Helpers.UserHelper.GetRankIcon(listData.user_rank);
			rankItem.m_txtRankName.text = Core.Singleton<DataMgr>.Inst.GetRankData(listData.user_rank).name;
			rankItem.m_txtPoint.text = listData.user_rank_point.ToString();
			rankItem.m_txtUserId.text = string.Empty + listData.user_vip_lv;

			// Example: with mHeadIndex 21 and index 4, the row shows rank 25. Ranks 1 to 3 show an
			// icon instead of a number.
			int ranking = index + mHeadIndex;
			if (ranking > 3)
			{
				rankItem.m_cRank.selectedIndex = 1;
				rankItem.m_txtRanking.text = ranking.ToString();
			}
			else
			{
				rankItem.m_cRank.selectedIndex = 0;
				rankItem.m_texRanking.url = GetRankingIcon(ranking);
			}
		}

		private void RankAwardItemRenderer(int index, LadderAwardData itemData, GObject item, bool isSelect)
		{
			var awardItem = item as UIBaseRankAwardItem;
			if (awardItem == null || index < 0)
				return;

			// awardType is 1-based, while the controller index is 0-based.
			awardItem.m_cAwardType.selectedIndex = itemData.awardType - 1;

			string rankText;
			// Equal bounds give a single rank. min below max gives a range such as 11-20. min
			// above max gives an open-ended "and after" label.
			if (itemData.sortmin == itemData.sortmax)
				rankText = string.Format("第{0}名", itemData.sortmin);
			else if (itemData.sortmin < itemData.sortmax)
				rankText = string.Format("第{0}-{1}名", itemData.sortmin, itemData.sortmax);
			else
				rankText = string.Format("{0}名以后", itemData.sortmin);

			awardItem.m_txtRank.text = rankText;
			awardItem.m_txtAwardCount.text = itemData.award.ToString();
		}

		/// <summary>
		/// Handles the first page of a newly chosen board. It sets the tab, the player's own row
		/// and the past-rank line, resets paging to page 0 with head rank 1, loads the rows and
		/// reward configs, and scrolls to the top.
		/// </summary>
		private void FillRankingPanelHandler(CallbackVo callbackVo)
		{
			SortListTypes sortType;
			callbackVo.GetParams<SortListTypes>(out sortType);
			// The code uses the enum's integer value both as the tab index and as the mySortInfo
			// index.
			m_cTab.selectedIndex = (int)sortType;
			mSelf.m_cType.selectedIndex = (int)sortType;

			int myRank = -1;
			int lastRank = -1;
			if (sortType == SortListTypes.SLT_Gold)
			{
				myRank = Data.AppCache.RankingCache.mySortInfo[0].sort;
				lastRank = GameMgr.lastGoldRank;
				mSelf.m_txtPoint.text = GameMgr.gold.ToString();
			}
			else if (sortType == SortListTypes.SLT_Rank)
			{
				myRank = Data.AppCache.RankingCache.mySortInfo[1].sort;
				lastRank = GameMgr.lastPointRank;
				mSelf.m_txtPoint.text = GameMgr.rankPoint.ToString();
			}

			// A myRank left at -1 by an unmatched type falls into the icon branch and gets an
			// empty URL.
			if (myRank > 3)
			{
				mSelf.m_cRank.selectedIndex = 1;
				mSelf.m_txtRanking.text = myRank.ToString();
			}
			else
			{
				mSelf.m_cRank.selectedIndex = 0;
				mSelf.m_texRanking.url = GetRankingIcon(myRank);
			}

			if (lastRank <= 0)
			{
				m_cSubTab.selectedIndex = 0;
			}
			else
			{
				m_txtPastRank.text = "我的昨日排名：" + lastRank;
				float remainTime = Data.AppCache.RankingCache.mySortInfo[(int)sortType].awardTime;
				// Sub-tab 2 shows the past rank with a countdown, 1 shows it without one, and 0
				// shows neither.
				m_cSubTab.selectedIndex = remainTime > 0f ? 2 : 1;
			}

			mPageIndex = 0;
			mMaxPage = 1;
			mHeadIndex = 1;
			mRankList = Data.AppCache.RankingCache.sortListRanks;
			mGListExtRank.Data = mRankList;
			mAwardList = Core.Singleton<DataMgr>.Inst.GetLadderAwardCfgsByType(sortType);
			mGListExtAward.Data = mAwardList;
			mGListRank.ScrollToView(0);
		}

		private void RefreshRankingPanelHandler(CallbackVo callbackVo)
		{
			SortListTypes sortType;
			int headIndex;
			callbackVo.GetParams<SortListTypes, int>(out sortType, out headIndex);
			// Ignores responses for a board that is no longer the selected tab.
			if ((int)sortType != m_cTab.selectedIndex)
				return;

			mHeadIndex = headIndex;
			// Example: headIndex 21 gives page 2. A full list of 10 rows suggests another page,
			// making it 3. mMaxPage only grows here.
			int page = headIndex / 10;
			mRankList = Data.AppCache.RankingCache.sortListRanks;
			if (mRankList.Count == 10)
				page++;
			mMaxPage = Mathf.Max(page, mMaxPage);
			mGListExtRank.Data = mRankList;
			mGListRank.ScrollToView(0);
		}

		private void GetAwardSuccessHandler(CallbackVo callbackVo)
		{
		}

		private void IsTheLastPageHandler(CallbackVo callbackVo)
		{
			// Called when the owner reports no further rows, so the bound drops by one page.
			mMaxPage--;
		}

		/// <summary>
		/// Fills the player's row from GameMgr, with placeholder rank and points until
		/// FillRankingPanelHandler supplies real values.
		/// </summary>
		private void SetBaseInfo()
		{
			mSelf.m_texHeadIcon.url = Helpers.UserHelper.GetUserFaceIcon(GameMgr.curFace);
			mSelf.m_texRankIcon.url = Helpers.UserHelper.GetRankIcon(GameMgr.rank);
			mSelf.m_txtRankName.text = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).name;
			mSelf.m_txtNickName.text = GameMgr.userName;
			mSelf.m_txtUserId.text = string.Empty + GameMgr.vipLvl;
			mSelf.m_cRank.selectedIndex = 1;
			mSelf.m_txtRanking.text = ".";
			mSelf.m_txtPoint.text = "— —";
		}

		private void ClosePanel()
		{
			AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
			Close();
		}

		private void ShowHelp()
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			mPanelMgr.OpenPanel("RankHelpPanel", null);
		}

		private void ClickGoldRank()
		{
			// Prevents re-requesting gold while it is already the active board.
			if (mGoldBtnDown)
				return;

			Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.CustomEvent("点击财富排行榜", null);
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			mOwner.DispatchEvent("RankingEvent_RequestRankType", SortListTypes.SLT_Gold);
			mGoldBtnDown = true;
		}

		private void ClickMilitaryRank()
		{
			if (!mGoldBtnDown)
				return;

			Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.CustomEvent("点击军衔排行榜", null);
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			mOwner.DispatchEvent("RankingEvent_RequestRankType", SortListTypes.SLT_Rank);
			mGoldBtnDown = false;
		}

		private void OnPullUpList()
		{
			// Advances optimistically; if that passes mMaxPage, it rolls back, shows a tip and
			// sends no request.
			mPageIndex++;
			if (mPageIndex > mMaxPage)
			{
				mPageIndex = mMaxPage;
				Helpers.TipsHelper.PopTips("已经到最最后一页了", null);
				return;
			}
			RequestPage();
		}

		private void OnPullDownList()
		{
			// Steps back; at page 0 it stays put and shows a tip instead of requesting.
			mPageIndex--;
			if (mPageIndex < 0)
			{
				mPageIndex = 0;
				Helpers.TipsHelper.PopTips("已经到第一页了", null);
				return;
			}
			RequestPage();
		}

		private void OnPullDownNext()
		{
			// The same bounded advance as OnPullUpList, driven by the next button.
			mPageIndex++;
			if (mPageIndex > mMaxPage)
			{
				mPageIndex = mMaxPage;
				Helpers.TipsHelper.PopTips("已经到最后一页了", null);
				return;
			}
			RequestPage();
		}

		private void RequestPage()
		{
			int tabIndex = m_cTab.selectedIndex;
			// Example: page 2 requests from rank 21. That value comes back as headIndex in
			// RefreshRankingPanelHandler.
			int startIndex = mPageIndex * 10 + 1;
			mOwner.DispatchEvent("RankingEvent_RequestNextRanking", new object[] { (SortListTypes)tabIndex, startIndex });
		}

		private void GetAwardsBtn()
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			int tabIndex = m_cTab.selectedIndex;
			// Sends the tab index as a plain int to identify which board's reward to claim.
			mOwner.DispatchEvent("RankingEvent_RequestGetAdward", tabIndex);
		}
	}
}
