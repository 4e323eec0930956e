/*
 * Drives the grand prix screen, which has four main tabs (battle, ranking, hero list, rules) and a
 * week/today sub-tab inside the ranking tab. OnInit binds the widgets, loads the daily reward
 * tiers once and builds the list wrappers. OnOpen resets the tabs, wires the button and controller
 * handlers, asks the owning module for base info and week champions, and listens for the refresh
 * events that fill the shared fields mIsStart, mCountDown, mDayInfoList and mWeekInfoList. The
 * renderers and SetSelfBaseInfo read those fields. The two paged ranking lists pull pages from the
 * server through the request handlers and share one GList. OnClose undoes everything OnOpen
 * registered and drops the loaded pages, so the next open starts clean.
 */
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using Core.Module;
using Core.Net;
using FairyGUI;
using FairyGUI.Extend;
using Framework;
using Module.Account.Model;
using Module.Battle.Model;
using Module.Battle.View;
using Module.Common.Enum;
using Module.Common.Model;
using Module.Common.View;
using Protocol;
using Protocol.Common;
using Protocol.DJS;
using UIBase.Common;
using UIBase.GrandPrix;
using UIBase.Item;
using UnityEngine;
using Data.CfgData.Dao;
using Data.CfgData.Excel;
using Event.UI;
using Helpers;
using Managers;
using AppCache = Data.AppCache;
using DjsDao = Assets.Script.Data.CfgData.Dao.DjsDao;

namespace Module.Room.View
{
    /// <summary>
    /// Panel logic layered over the generated UIBaseGrandPrixPanel widget fields.
    /// </summary>
    public class GrandPrixPanel : UIBaseGrandPrixPanel
    {
        private UserInfoTopBar mUserInfo;                               // 玩家信息
        private UIBaseBtnTab mTabGrandPrix;                             // 大乱斗
        private UIBaseBtnTab mTabWeekRanking;                           // 排行榜
        private UIBaseBtnTab mTabHeroRanking;                           // 英雄榜
        private UIBaseBtnTab mTabOrderDesc;                             // 排行介绍
        private GButton	mSubTabWeek;			                        // 周排行
        private GButton	mSubTabToday;			                        // 日排行

        /// <summary>
        /// Gates the apply button: SetBaseInfo and OnUpdate both copy it into the button's enabled
        /// state.
        /// </summary>
        private bool mIsStart;											// 大乱斗是否开始
        /// <summary>
        /// Seconds left before mIsStart flips; only counted down while it is above zero.
        /// </summary>
        private float mCountDown;                                       // 开始倒计时

        #region 排行奖励
        /// <summary>
        /// Daily reward tiers loaded in OnInit. Row order drives the today-reward list, and the
        /// first-match tier search in the renderers relies on entries being ordered by ascending
        /// RankingMax.
        /// </summary>
        private List<DjsExcel> mDayDjsCfgList;							// 日排行奖励配置
        /// <summary>
        /// Filled by the daily-reward refresh event. It is read by position in
        /// DayRankRewardRenderer and matched by Id elsewhere.
        /// </summary>
        private List<DJSDayRewardInfo> mDayInfoList;					// 日排行奖励
        /// <summary>
        /// Filled by the week-reward refresh event. Only element 0, the weekly champion, and its
        /// first reward are ever read.
        /// </summary>
        private List<DJSWeekRewardInfo> mWeekInfoList;                      // 周排行奖励
        #endregion

        #region 英雄榜
        /// <summary>
        /// Taken from the battle cache each time the hero tab is opened, then sorted by week.
        /// </summary>
        private List<DJSWeekChampionInfo> mWeekChampions;						// 英雄榜列表
        private GListExt<DJSWeekChampionInfo> mGListExtWeekChampions;           // 英雄榜滚动列表
        #endregion

        #region 排行榜
        private List<DjsRankItemInfo> mRankList;														// 排行榜
        /// <summary>
        /// The day and week flow lists both drive m_listPrixRanking. OnChangedSubTab pauses one
        /// before starting the other so they do not write rows into the same list at once.
        /// </summary>
        private GListFlowExt<DJSDayRankInfo> mDayRankList;						// 日排行列表
        private GListFlowExt<DJSWeekRankInfo> mWeekRankList;					// 周排行列表
        private int mPageIndex;																	// 排行榜页数
        #endregion

        protected override void OnInit()
        {
            mUserInfo = m_userInfoBar as UserInfoTopBar;

            mTabGrandPrix = m_btnTabGrandPrix as UIBaseBtnTab;
            mTabWeekRanking = m_btnTabWeekRanking as UIBaseBtnTab;
            mTabHeroRanking = m_btnTabHeroRanking as UIBaseBtnTab;
            mTabOrderDesc = m_btnTabOrderDesc as UIBaseBtnTab;

            // Each of the four main tabs has its m_cMsg controller set to state 1 during init.
            mTabOrderDesc.m_cMsg.selectedIndex = 1;         // 排行介绍页签

            mSubTabWeek = m_btnSubTabWeek.asButton;
            mSubTabToday = m_btnSubTabToday.asButton;

            #region 排行奖励
            // Config type 1 is the set used for today's ranking rewards. It is loaded only here,
            // so config changes need a new panel instance.
            mDayDjsCfgList = Core.Singleton<DjsDao>.Inst.GetDjsCfgsByType(1);
            #endregion

            #region 大乱斗数据
            // Diamond cost shown on the panel and passed into the confirm prompt. ApplyGrandPrix
            // checks the literal 5 on its own, so the two must be changed together.
            m_txtConsumeCount.text = "5";
            #endregion

            #region 开始部分
            mIsStart = false;
            #endregion

            mCountDown = 0f;

            #region 英雄榜渲染
            // Hero list wrapper: rows are rendered by WeekChampionsRenderer from whatever list is
            // assigned to its Data.
            mGListExtWeekChampions = new GListExt<DJSWeekChampionInfo>(m_listHeroRanking, WeekChampionsRenderer, false, true);
            #endregion

            #region 排行榜初始化

            // Caption labels are fixed once; SetBaseInfo later writes only their values.
            m_labTodayRanking.m_txtLabelName.text = "今日排名";

            m_labTodayScore.m_txtLabelName.text = "今日积分";

            m_labWeekRanking.m_txtLabelName.text = "本周排名";

            // Row count comes from RefreshDjsDailyRewardHandler, which sets numItems to the tier
            // count, so one row is drawn per config tier whatever the server sends.
            m_listTodayRanking.itemRenderer = DayRankRewardRenderer;

            // Flow list that calls ReqDayRanksHandler with a begin index and count whenever it
            // needs a page, then renders rows via DayRankItemRendererHandler.
            mDayRankList = new GListFlowExt<DJSDayRankInfo>(m_listPrixRanking, ReqDayRanksHandler, DayRankItemRendererHandler);

            // Same pattern for the week ranking, sharing the same GList as the day list.
            mWeekRankList = new GListFlowExt<DJSWeekRankInfo>(m_listPrixRanking, ReqWeekRanksHandler, WeekRankItemRendererHandler);
            #endregion

            mTabHeroRanking.m_cMsg.selectedIndex = 1;
            mTabWeekRanking.m_cMsg.selectedIndex = 1;
            mTabGrandPrix.m_cMsg.selectedIndex = 1;
        }

        //请求周排行
        private void ReqWeekRanksHandler(int beginIndex, int count)
        {
            // Page request: the reply comes back to WeekRanksRespHandler.
            C2S11601 req = new C2S11601();
            req.BeginRank = beginIndex;
            req.Count = count;
            NetMgr.Inst.Request<S2C11601>(req, WeekRanksRespHandler);
            // A second message is sent with every page request, with no callback attached here.
            C2S11608 req1 = new C2S11608();
            NetMgr.Inst.SendMsg(req1);
        }

        //收到周排行数据
        private void WeekRanksRespHandler(S2C11601 msg, ResponseVo responseVo)
        {
            // On error the page is dropped after logging, so no rows are inserted for that range.
            if (responseVo.HasError)
            {
                Debug.LogError(responseVo.ErrorInfo);
                return;
            }
            // Inserts using the BeginRank and Count echoed by the server, so the page lands where
            // the server placed it, not where it was asked for.
            mWeekRankList.InsertData(msg.RankInfos, msg.BeginRank, msg.Count);
        }

        //请求今日排行
        private void ReqDayRanksHandler(int beginIndex, int count)
        {
            // Today's page request, mirroring ReqWeekRanksHandler; the reply goes to
            // DayRankRespHandler.
            C2S11600 req = new C2S11600();
            req.BeginRank = beginIndex;
            req.Count = count;
            NetMgr.Inst.Request<S2C11600>(req, DayRankRespHandler);
            // Sent alongside each day page request with no callback here, like the week variant.
            C2S11607 req1 = new C2S11607();
            NetMgr.Inst.SendMsg(req1);
        }

        //收到今日排行数据
        private void DayRankRespHandler(S2C11600 msg, ResponseVo responseVo)
        {
            // Errors are logged and the page is skipped without touching the list.
            if (responseVo.HasError)
            {
                Debug.LogError(responseVo.ErrorInfo);
                return;
            }
            // Places the received rows at the server-reported begin rank.
            mDayRankList.InsertData(msg.RankInfos, msg.BeginRank, msg.Count);
        }

        public override bool OnOpen(object[] paramList)
        {
            // Tabs are reset before the onChanged handlers are added below, so these assignments
            // do not trigger OnChangedMainTab or OnChangedSubTab.
            m_cMainTab.selectedIndex = 0;
            m_cSubTab.selectedIndex = 0;

            #region 按钮事件
            // Every handler added here is removed in OnClose; keep the two lists in step or
            // handlers pile up across reopenings.
            mUserInfo.m_btnBack.onClick.Add(ClosePanel);
            m_btnApply.asButton.onClick.Add(ApplyGrandPrix);
            m_cMainTab.onChanged.Add(OnChangedMainTab);
            m_cSubTab.onChanged.Add(OnChangedSubTab);
            #endregion

            // These requests are answered through the RoomEvent_Refresh* events registered just
            // below.
            mOwner.DispatchEvent("RoomEvent_RequestDjsBaseInfo", null);
            mOwner.DispatchEvent("RoomEvent_RequestWeekChampions", null);

            mOwner.AddEventListener("RoomEvent_RefreshDjsBaseInfo", RefreshDjsBaseInfoHandler);
            mOwner.AddEventListener("RoomEvent_RefreshDjsDailyReward", RefreshDjsDailyRewardHandler);
            mOwner.AddEventListener("RoomEvent_RefreshDjsWeekReward", RefreshDjsWeekRewardHandler);
            mOwner.AddEventListener("RoomEvent_RefreshSelfRankingInfo", RefreshSelfRankingInfoHandler);

            // Fills the panel from the cached GrandPrixVo right away, before fresh base info
            // arrives.
            SetBaseInfo();

            // Starts paging for the current sub-tab, where index 0 is the week ranking.
            if (m_cSubTab.selectedIndex == 0)
            {
                mWeekRankList.Start();
            }
            else
            {
                mDayRankList.Start();
            }
            return true;
        }

        protected override void OnClose()
        {
            // Clears the start state and countdown so a stale timer cannot flip the button on the
            // next open.
            mIsStart = false;
            mCountDown = 0;

            // Mirrors the registrations made in OnOpen.
            mOwner.RemoveEventListener("RoomEvent_RefreshDjsBaseInfo", RefreshDjsBaseInfoHandler);
            mOwner.RemoveEventListener("RoomEvent_RefreshDjsDailyReward", RefreshDjsDailyRewardHandler);
            mOwner.RemoveEventListener("RoomEvent_RefreshDjsWeekReward", RefreshDjsWeekRewardHandler);
            mOwner.RemoveEventListener("RoomEvent_RefreshSelfRankingInfo", RefreshSelfRankingInfoHandler);

            #region 按钮事件
            m_cMainTab.onChanged.Remove(OnChangedMainTab);
            m_cSubTab.onChanged.Remove(OnChangedSubTab);

            m_btnApply.asButton.onClick.Remove(ApplyGrandPrix);

            mUserInfo.m_btnBack.onClick.Remove(ClosePanel);

            #endregion
            // Drops the loaded pages of both lists so the next open re-requests from the start.
            mDayRankList.ClearData();
            mWeekRankList.ClearData();

        }

        /// <summary>
        /// Per-frame countdown. For example, with mCountDown = 2 and mIsStart = false, after about
        /// 2 seconds of deltaTime it crosses zero, is clamped to 0, mIsStart becomes true and the
        /// apply button is enabled. It flips only once per countdown set by
        /// RefreshDjsBaseInfoHandler.
        /// </summary>
        protected override void OnUpdate()
        {
            if (mCountDown > 0)
            {
                mCountDown -= Time.deltaTime;

                if (mCountDown <= 0f)
                {
                    mCountDown = 0f;
                    mIsStart = !mIsStart;
                    m_btnApply.asButton.enabled = mIsStart;
                }
            }
        }

        #region 今日排名渲染

        /// <summary>
        /// Renders one reward tier row of today's list. The row index is a position in
        /// mDayDjsCfgList.
        /// </summary>
        private void DayRankRewardRenderer(int index, GObject item)
        {
            // Guards against rows beyond the tier list, for example if numItems is set from a
            // stale count.
            if (index < 0 || index >= mDayDjsCfgList.Count)
            {
                return;
            }

            UIBaseTodayRankingItem itemData = item as UIBaseTodayRankingItem;
            if (itemData == null)
            {
                return;
            }

            // Label is the single rank when min equals max, otherwise a range: RankingMin 4 and
            // RankingMax 10 gives "4-10".
            string strRanking = mDayDjsCfgList[index].RankingMin.ToString();
            if (mDayDjsCfgList[index].RankingMin != mDayDjsCfgList[index].RankingMax)
            {
                strRanking = mDayDjsCfgList[index].RankingMin + "-" + mDayDjsCfgList[index].RankingMax;
            }

            // Picks the rank style from RankingMax: values 1 to 3 map to controller pages 0 to 2,
            // and anything else, such as a 4-10 tier, uses page 3.
            int ranking = mDayDjsCfgList[index].RankingMax;
            if (ranking > 0 && ranking < 4)
            {
                itemData.m_Ranking.selectedIndex = ranking - 1;
            }
            else
            {
                itemData.m_Ranking.selectedIndex = 3;
            }
            itemData.m_txtRanking.text = strRanking;

            // Server entries are paired with tiers by position. Tiers without a matching entry
            // show a blank name, score "0" and no reward.
            if (index < mDayInfoList.Count)
            {
                DJSDayRewardInfo dayInfo = mDayInfoList[index];
                itemData.m_txtNickName.text = dayInfo.Name;
                itemData.m_txtScore.text = dayInfo.Score.ToString();

                // Icon comes from the config row whose Id matches the server entry, not from the
                // tier at this index.
                DjsExcel dayTemRewardData = Core.Singleton<DjsDao>.Inst.GetCfg((int)dayInfo.Id);
                if (dayTemRewardData != null)
                {
                    itemData.m_texRewardIcon.url = ItemHelper.GetUiIconUrl(dayTemRewardData.Icon);
                }
                else
                {
                    itemData.m_texRewardIcon.url = string.Empty;
                }

                // Only the first reward's count is shown, prefixed with "×".
                if (dayInfo.Rewards != null && dayInfo.Rewards.Count > 0)
                {
                    itemData.m_txtCount.text = "×" + dayInfo.Rewards[0].Count;
                }
                else
                {
                    itemData.m_txtCount.text = string.Empty;
                }
            }
            else
            {
                itemData.m_txtNickName.text = string.Empty;
                itemData.m_txtScore.text = "0";
                itemData.m_texRewardIcon.url = string.Empty;
                itemData.m_txtCount.text = string.Empty;
            }
        }
        #endregion

        #region 英雄榜渲染
        /// <summary>
        /// Renders one weekly champion: face icon, name, score and the week span.
        /// </summary>
        private void WeekChampionsRenderer(int index, DJSWeekChampionInfo itemData, GObject item, bool isSelect)
        {
            UIBaseHeroRankingItem grandPrixItem = item as UIBaseHeroRankingItem;
            if (index < 0)
            {
                return;
            }

            if (grandPrixItem != null)
            {
                grandPrixItem.m_texIcon.url = UserHelper.GetUserFaceIcon(itemData.FaceId);
                grandPrixItem.m_txtNickName.text = itemData.Name;
                grandPrixItem.m_txtScore.text = itemData.Score.ToString();
                string year1;
                string month1;
                string day1;
                StringBuilder time = new StringBuilder();
                // Splits the integer date into year, month and day strings. Only month and day are
                // used, giving text like "3.4-3.10".
                TimeHelper.IntDate2StringDate((int)itemData.BeginDate, out year1, out month1, out day1);
                time.Append(month1 + "." + day1);
                time.Append("-");
                string year2;
                string month2;
                string day2;
                TimeHelper.IntDate2StringDate((int)itemData.EndDate, out year2, out month2, out day2);

                time.Append(month2 + "." + day2);
                grandPrixItem.m_txtTime.text = time.ToString();
            }
        }

        #endregion

        #region 排行榜渲染
        /// <summary>
        /// Renders one row of the week ranking. The index is zero-based, so rank = index + 1.
        /// </summary>
        private void WeekRankItemRendererHandler(int index, DJSWeekRankInfo itemData, GObject item, bool isSelect)
        {
            UIBasePrixRankingItem extItem = item as UIBasePrixRankingItem;

            if (extItem == null)
            {
                return;
            }

            // A null item hides the row, for rows the flow list has not filled with data.
            extItem.visible = itemData != null;

            if (itemData == null)
            {
                return;
            }

            string iconUrl = string.Empty;
            int count = 0;
            int ranking = index + 1;

            // Only rank 1 can show a reward, taken from the champion entry mWeekInfoList[0] and
            // its first reward item.
            if (ranking == 1 && mWeekInfoList != null && mWeekInfoList.Count > 0
                && mWeekInfoList[0].Rewards != null && mWeekInfoList[0].Rewards.Count > 0)
            {
                ItemExcel itemData1 = Core.Singleton<ItemDao>.Inst.GetCfg(mWeekInfoList[0].Rewards[0].Id);
                if (itemData1 != null)
                {
                    iconUrl = ItemHelper.GetUiIconUrl(itemData1.icon);
                    count = mWeekInfoList[0].Rewards[0].Count;
                }
            }

            // Style page follows rank, capped at 4: ranks 1 to 3 get their own pages and rank 7
            // gets page 4.
            extItem.m_cType.selectedIndex = ranking > 4 ? 4 : ranking;

            UIBaseItem extReward = extItem.m_Reward as UIBaseItem;
            if (extReward != null)
            {
                // The reward widget is hidden when no icon was resolved, though the count text is
                // still written (0 in that case).
                extReward.visible = !string.IsNullOrEmpty(iconUrl);
                extReward.m_Icon.url = iconUrl;
                extReward.m_txtItemNum.text = count.ToString();
            }

            extItem.m_txtRanking.text = ranking.ToString();

            extItem.m_txtScore.text = itemData.Score.ToString();

            extItem.m_texHeadIcon.url = UserHelper.GetUserFaceIcon(itemData.FaceId);
            extItem.m_txtNickName.text = itemData.Name;

            extItem.m_txtVipLv.text = itemData.Vip.ToString();

            extItem.m_texMedalIcon.url = UserHelper.GetRankIcon(itemData.Rank);
            // Medal name falls back to empty when the rank has no config entry.
            RankData data = Core.Singleton<DataMgr>.Inst.GetRankData(itemData.Rank);
            extItem.m_txtMedalName.text = data != null ? data.name : string.Empty;
        }

        /// <summary>
        /// Renders one row of today's ranking. Unlike the week list, every rank can earn a tier
        /// reward.
        /// </summary>
        private void DayRankItemRendererHandler(int index, DJSDayRankInfo itemData, GObject item, bool isSelect)
        {
            UIBasePrixRankingItem extItem = item as UIBasePrixRankingItem;

            if (extItem == null)
            {
                return;
            }

            extItem.visible = itemData != null;
            if (itemData == null)
            {
                return;
            }

            string iconUrl = string.Empty;
            var count = 0;
            int ranking = index + 1;

            // Same style cap as the week list: rank 1 to 3 map directly, 4 and above map to 4.
            extItem.m_cType.selectedIndex = ranking > 4 ? 4 : ranking;

            int rewardId = 0;
            bool isnear = false;
            // Finds the first tier whose RankingMax covers the rank. With tier maxima 1, 2, 3, 10,
            // 50, rank 7 stops at the tier with max 10. Ranks above the last maximum get no
            // reward.
            foreach (var config in mDayDjsCfgList)
            {
                if (ranking <= config.RankingMax)
                {
                    isnear = true;
                    rewardId = config.Id;
                    break;
                }
            }

            if (isnear)
            {
                // Looks up the server reward entry whose Id equals the chosen tier's Id, and uses
                // its first reward item.
                foreach (var dayInfo in mDayInfoList)
                {
                    if (dayInfo.Id != rewardId)
                    {
                        continue;
                    }

                    if (dayInfo.Rewards != null && dayInfo.Rewards.Count > 0)
                    {
                        var itemData1 = Core.Singleton<ItemDao>.Inst.GetCfg(dayInfo.Rewards[0].Id);
                        if (itemData1 != null)
                        {
                            iconUrl = ItemHelper.GetUiIconUrl(itemData1.icon);
                            count = dayInfo.Rewards[0].Count;
                        }
                    }
                    break;
                }
            }

            // The reward widget is shown only when an icon URL was resolved above.
            UIBaseItem extReward = extItem.m_Reward as UIBaseItem;
            if (extReward != null)
            {
                extReward.visible = !string.IsNullOrEmpty(iconUrl);
                extReward.m_Icon.url = iconUrl;
                extReward.m_txtItemNum.text = count.ToString();
            }

            extItem.m_txtRanking.text = ranking.ToString();

            extItem.m_txtScore.text = itemData.Score.ToString();

            extItem.m_texHeadIcon.url = UserHelper.GetUserFaceIcon(itemData.FaceId);
            extItem.m_txtNickName.text = itemData.Name;

            extItem.m_txtVipLv.text = itemData.Vip.ToString();

            extItem.m_texMedalIcon.url = UserHelper.GetRankIcon(itemData.Rank);
            RankData data = Core.Singleton<DataMgr>.Inst.GetRankData(itemData.Rank);
            extItem.m_txtMedalName.text = data != null ? data.name : string.Empty;
        }
        #endregion

        #region 事件响应
        /// <summary>
        /// Parameters arrive in the order (start flag, countdown seconds). SetBaseInfo runs before
        /// the countdown is stored, so the button reflects the new flag immediately and OnUpdate
        /// flips it when the countdown ends.
        /// </summary>
        private void RefreshDjsBaseInfoHandler(CallbackVo callbackVo)
        {
            callbackVo.GetParams(out mIsStart, out int countDown);
            SetBaseInfo();
            mCountDown = countDown;
        }

        /// <summary>
        /// Redraws today's reward rows. The count comes from the config tiers; the received list
        /// only fills them.
        /// </summary>
        private void RefreshDjsDailyRewardHandler(CallbackVo callbackVo)
        {
            callbackVo.GetParams(out mDayInfoList);
            m_listTodayRanking.numItems = mDayDjsCfgList.Count;
        }

        /// <summary>
        /// Updates the weekly champion header from the first entry. An empty or null list resets it
        /// to a blank name, score "0" and no icon.
        /// </summary>
        private void RefreshDjsWeekRewardHandler(CallbackVo callbackVo)
        {
            callbackVo.GetParams(out mWeekInfoList);
            if (mWeekInfoList != null && mWeekInfoList.Count > 0)
            {
                m_WeekChampion.m_txtNickName.text = mWeekInfoList[0].Name;
                m_WeekChampion.m_txtScore.text = mWeekInfoList[0].Score.ToString();
                if (mWeekInfoList[0].Rewards != null && mWeekInfoList[0].Rewards.Count > 0)
                {
                    ItemExcel itemData = Core.Singleton<ItemDao>.Inst.GetCfg(mWeekInfoList[0].Rewards[0].Id);
                    m_WeekChampion.m_txtRewardIcon.url = ItemHelper.GetUiIconUrl(itemData.icon);
                }
                else
                {
                    m_WeekChampion.m_txtRewardIcon.url = string.Empty;
                }
            }
            else
            {
                m_WeekChampion.m_txtNickName.text = string.Empty;
                m_WeekChampion.m_txtScore.text = "0";
                m_WeekChampion.m_txtRewardIcon.url = string.Empty;
            }
        }

        /// <summary>
        /// 刷新自己的信息
        /// </summary>
        /// <param name="callbackVo"></param>
        private void RefreshSelfRankingInfoHandler(CallbackVo callbackVo)
        {
            // 0 means the week sub-tab and 1 means today's. Updates for the sub-tab not currently
            // shown are ignored.
            int type;                                                       // 页签类型
            callbackVo.GetParams(out type);
            if (type == m_cSubTab.selectedIndex)
            {
                if (type == 0)                                              // 本周排行页签
                {
                    // Week rank is shown only within 1 to 50; anything else, including 0, shows
                    // the not-ranked text.
                    if (AppCache.BattleCache.GrandPrixVo.WeekRanking > 0 && AppCache.BattleCache.GrandPrixVo.WeekRanking <= 50)
                    {
                        m_selfRankingInfo.m_txtRanking.text = AppCache.BattleCache.GrandPrixVo.WeekRanking.ToString();
                    }
                    else
                    {
                        m_selfRankingInfo.m_txtRanking.text = "未上榜";
                    }
                    m_selfRankingInfo.m_txtScore.text = AppCache.BattleCache.GrandPrixVo.WeekScore.ToString();
                }
                else if (type == 1)                                         // 今日排行页签
                {
                    // Today's rank uses a wider 1 to 100 window; the score shown is the day's best
                    // score.
                    if (AppCache.BattleCache.GrandPrixVo.TodayRanking > 0 && AppCache.BattleCache.GrandPrixVo.TodayRanking <= 100)
                    {
                        m_selfRankingInfo.m_txtRanking.text = AppCache.BattleCache.GrandPrixVo.TodayRanking.ToString();
                    }
                    else
                    {
                        m_selfRankingInfo.m_txtRanking.text = "未上榜";
                    }
                    m_selfRankingInfo.m_txtScore.text = AppCache.BattleCache.GrandPrixVo.DayMaxScore.ToString();
                }
                // Refreshes the face, name, VIP, medal and reward parts for the same sub-tab.
                SetSelfBaseInfo();
            }
        }

        // 设置自己的信息
        private void SetSelfBaseInfo()
        {
            ((UIBaseItem)m_selfRankingInfo.m_Reward).visible = false;

            // Identity fields come from GameMgr's current-player values, not from the ranking
            // data.
            m_selfRankingInfo.m_texHeadIcon.url = UserHelper.GetUserFaceIcon(GameMgr.curFace);

            m_selfRankingInfo.m_txtNickName.text = GameMgr.userName;

            m_selfRankingInfo.m_txtVipLv.text = GameMgr.vipLvl.ToString();

            m_selfRankingInfo.m_texMedalIcon.url = UserHelper.GetRankIcon(GameMgr.rank);
            RankData curRankData = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank);
            m_selfRankingInfo.m_txtMedalName.text = curRankData != null ? curRankData.name : string.Empty;


            // Stay empty and 0 unless a reward is found. They are written to the widget at the end
            // either way, while the widget stays hidden.
            var iconUrl = string.Empty;
            var count = 0;

            #region 页签刷新
            // On the week sub-tab, only a week rank of exactly 1 earns the champion's first
            // reward.
            if (m_cSubTab.selectedIndex == 0)                                   // 本周排行页签
            {
                if (AppCache.BattleCache.GrandPrixVo.WeekRanking == 1 && mWeekInfoList != null && mWeekInfoList.Count > 0
                    && mWeekInfoList[0].Rewards != null && mWeekInfoList[0].Rewards.Count > 0)
                {
                    ItemExcel itemData1 = Core.Singleton<ItemDao>.Inst.GetCfg(mWeekInfoList[0].Rewards[0].Id);
                    if (itemData1 != null)
                    {
                        iconUrl = ItemHelper.GetUiIconUrl(itemData1.icon);
                        count = mWeekInfoList[0].Rewards[0].Count;
                        ((UIBaseItem)m_selfRankingInfo.m_Reward).visible = true;
                    }
                }
            }
            else if (m_cSubTab.selectedIndex == 1)                              // 今日排行页签
            {
                //排行奖励
                int dayscoreIndex = 0;
                // Same first-match tier search as DayRankItemRendererHandler, plus a requirement
                // that TodayRanking is above 0, so an unranked player gets no tier.
                bool isNear = false;

                // For example, with tier maxima 1, 2, 3, 10 and TodayRanking 5, the search stops
                // at the max-10 tier and its Id is matched below.
                foreach (var config in mDayDjsCfgList)
                {
                    if (AppCache.BattleCache.GrandPrixVo.TodayRanking > 0 && AppCache.BattleCache.GrandPrixVo.TodayRanking <= config.RankingMax)
                    {
                        isNear = true;
                        dayscoreIndex = config.Id;
                        break;
                    }
                }

                if (isNear)
                {
                    // Finds the server reward entry for that tier Id and stops at the first match,
                    // whether or not it has rewards.
                    foreach (var dayInfo in mDayInfoList)
                    {
                        if (dayInfo.Id != dayscoreIndex)
                        {
                            continue;
                        }

                        if (dayInfo.Rewards != null && dayInfo.Rewards.Count > 0)
                        {
                            ItemExcel itemData1 = Core.Singleton<ItemDao>.Inst.GetCfg(dayInfo.Rewards[0].Id);
                            if (itemData1 != null)
                            {
                                iconUrl = ItemHelper.GetUiIconUrl(itemData1.icon);
                                count = dayInfo.Rewards[0].Count;
                                ((UIBaseItem)m_selfRankingInfo.m_Reward).visible = true;
                            }
                        }
                        break;
                    }
                }
            }
            #endregion

            ((UIBaseItem)m_selfRankingInfo.m_Reward).m_Icon.url = iconUrl;
            ((UIBaseItem)m_selfRankingInfo.m_Reward).m_txtItemNum.text = count.ToString();
        }

        /// <summary>
        /// 设置大乱斗信息
        /// </summary>
        private void SetBaseInfo()
        {
            // Shows the raw BeginDate and EndDate joined by "-", with no date formatting.
            m_WeekChampion.m_txtTime.text = (AppCache.BattleCache.GrandPrixVo.BeginDate + "-" + AppCache.BattleCache.GrandPrixVo.EndDate).ToString();

            // Uses the same 1 to 50 week window and 1 to 100 day window as the self-info row.
            if (AppCache.BattleCache.GrandPrixVo.WeekRanking > 0 && AppCache.BattleCache.GrandPrixVo.WeekRanking <= 50)
            {
                m_labWeekRanking.text = AppCache.BattleCache.GrandPrixVo.WeekRanking.ToString();
            }
            else
            {
                m_labWeekRanking.text = "未上榜";
            }

            if (AppCache.BattleCache.GrandPrixVo.TodayRanking > 0 && AppCache.BattleCache.GrandPrixVo.TodayRanking <= 100)
            {
                m_labTodayRanking.text = AppCache.BattleCache.GrandPrixVo.TodayRanking.ToString();
            }
            else
            {
                m_labTodayRanking.text = "未上榜";
            }

            m_labTodayScore.text = AppCache.BattleCache.GrandPrixVo.DayMaxScore.ToString();

            // Three button states. Remaining bullets mean continue, with no cost shown. Applied
            // with no bullets means start, showing the diamond cost. Not yet applied means a free
            // attempt. ApplyGrandPrix uses the same IsApplied-and-zero-bullets test to decide when
            // to charge.
            if (AppCache.BattleCache.GrandPrixVo.BulletCount != 0)
            {
                m_txtConsumeTag.visible = false;
                m_consumeIcon.visible = false;
                m_txtConsumeCount.visible = false;
                m_btnApply.asButton.text = "继续挑战";
            }
            else if (AppCache.BattleCache.GrandPrixVo.IsApplied)
            {
                m_txtConsumeTag.visible = true;
                m_consumeIcon.visible = true;
                m_txtConsumeCount.visible = true;
                m_btnApply.asButton.text = "开始挑战";
            }
            else
            {
                #region 免费设置
                m_txtConsumeTag.visible = false;
                m_consumeIcon.visible = false;
                m_txtConsumeCount.visible = false;
                m_btnApply.asButton.text = "免费挑战";
                #endregion
            }

            // The button is enabled only while mIsStart is true, whatever text it shows.
            m_btnApply.asButton.enabled = mIsStart;
        }
        #endregion

        #region
        //周期排序工具
        private int SortWeekChampions(DJSWeekChampionInfo cur, DJSWeekChampionInfo next)
        {
            // Orders ascending by Week; the difference is cast to int for the comparison result.
            return (int)(cur.Week - next.Week);
        }

        private void OnChangedMainTab()
        {
            // Every tab change plays the button sound, including changes made from code.
            AudioMgr.GetInstance().PlaySound("button", false, true);
            int index = m_cMainTab.selectedIndex;
            switch (index)
            {
                case 0:     // 大乱斗
                    // Returning to the battle tab re-requests base info, which arrives through
                    // RefreshDjsBaseInfoHandler.
                    mOwner.DispatchEvent("RoomEvent_RequestDjsBaseInfo", null);
                    break;
                case 1:     // 排行榜
                    // Resetting the sub-tab fires OnChangedSubTab when the index actually changes,
                    // which pauses the day list and starts the week list.
                    m_cSubTab.selectedIndex = 0;
                    SetSelfBaseInfo();
                    break;
                case 2:     // 英雄榜
                    // The cached list is sorted in place by week before it is bound to the hero
                    // list.
                    mWeekChampions = AppCache.BattleCache.GrandPrixVo.WeekChampionList;
                    mWeekChampions.Sort(SortWeekChampions);
                    mGListExtWeekChampions.Data = mWeekChampions;
                    break;
                case 3:     // 排行介绍
                    break;
                default:
                    Debug.LogWarning("错误标签页索引 index=" + index);
                    break;
            }
        }

        //开始排行榜监听
        private void OnChangedSubTab()
        {
            // Pauses the hidden list and auto-starts the visible one, so only one list fetches
            // pages into the shared GList.
            AudioMgr.GetInstance().PlaySound("button", false, true);
            if (m_cSubTab.selectedIndex == 0)
            {
                mDayRankList.Pause = true;
                mWeekRankList.AutoStart();
            }
            else
            {
                mWeekRankList.Pause = true;
                mDayRankList.AutoStart();
            }
        }

        private void ClosePanel()
        {
            // Closing runs OnClose, which removes the handlers and clears both ranking lists.
            AudioMgr.GetInstance().PlaySound("cancel", false, true);
            Close();
        }

        // 报名大乱斗
        private void ApplyGrandPrix()
        {
            // Paid entry applies only when the player has already applied and has no bullets left,
            // matching the start state in SetBaseInfo. Every other state enters directly.
            if (AppCache.BattleCache.GrandPrixVo.IsApplied && AppCache.BattleCache.GrandPrixVo.BulletCount == 0)
            {
                // At least 5 diamonds are needed for the paid entry. With fewer, only an
                // informational box is shown and nothing is entered.
                if (GameMgr.diamond >= 5)
                {
                    // Prompt 2060 receives the displayed cost text as its argument; entry happens
                    // only if the player confirms via ConfirmEnterDjs.
                    Helpers.TipsHelper.ShowMsgBoxByTips(2060, new object[] { m_txtConsumeCount.text }, "提示", ConfirmEnterDjs, MsgBox.Button.OkCancel, "确认", "取消");
                }
                else
                {
                    Helpers.TipsHelper.ShowMsgBox("您的钻石数量不足！", "提示", null, MsgBox.Button.Ok, "确认", "取消");
                }
            }
            else
            {
                EnterDjs();
            }
        }

        /// <summary>
        /// 确定报名大乱斗
        /// </summary>
        /// <param name="button"></param>
        private void ConfirmEnterDjs(MsgBox.Button button)
        {
            // Cancel or any other button leaves the panel open without entering.
            if (button == MsgBox.Button.Ok)
            {
                EnterDjs();
            }
        }

        private void EnterDjs()
        {
            // The panel is closed, running its OnClose cleanup, before the room entry request is
            // sent.
            Close();
            Core.MonSingleton<RoomModule>.Inst.ReqEnterRoom(1);
        }
        #endregion
    }
}
