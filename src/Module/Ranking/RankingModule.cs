/*
 * Connects the ranking panels to the server. Panel events such as RankingEvent_RequestRankType,
 * RankingEvent_RequestNextRanking and RankingEvent_RequestGetAdward become C2S requests. The
 * matching S2C handlers write their results into the shared RankingCache (sortListRanks and
 * mySortInfo), DataMgr's ladder award table and GameMgr fields. Each handler then dispatches an
 * event so the panel redraws from that cache. Index 0 of mySortInfo holds the gold ranking and
 * index 1 the military-rank ranking, and every handler below relies on that layout.
 */
using static Data.AppCache;

namespace Module.Ranking
{
    using Core.Const;
    using Core.DataConfig;
    using Core.Module;
    using Core.Net;
    using Core.Panel;
    using FairyGUI;
    using Managers;
    using Module.Hint;
    using Module.Item;
    using Module.Ranking.View;
    using Module.Statistics;
    using Protocol.Common;
    using Protocol.Rank;
    using System;
    using UIBase.Ranking;
    using UI.Ranking;

    /// <summary>
    /// Module whose event and message hooks live only between OnInit and OnDispose; responses that
    /// arrive outside that window are not handled here.
    /// </summary>
    public class RankingModule : BaseModule<RankingModule>
    {
        /// <summary>
        /// Module key "Ranking", returned to BaseModule.
        /// </summary>
        protected override string GetId()
        {
            return "Ranking";
        }
    
        protected override void OnInit()
        {
            // Event
            AddEventListener("RankingEvent_RequestNextRanking", new Action<CallbackVo>(this.RequestNextRankingHandler));
            AddEventListener("RankingEvent_RequestGetAdward", new Action<CallbackVo>(this.RequestGetAwardHandler));
            AddEventListener("RankingEvent_RequestRankType", new Action<CallbackVo>(this.RequestRankType));

            // Message
            this.AddMsgListener<S2C10800>(this.GetGoldSortHandler);
            this.AddMsgListener<S2C10801>(this.GetRankSortHandler);
            this.AddMsgListener<S2C10802>(this.GetVipSortHandler);
            this.AddMsgListener<S2C10803>(this.GetAchievementSortHandler);
            this.AddMsgListener<S2C10804>(this.LadderAwardGetHandler);
            this.AddMsgListener<S2C10805>(this.RspNextGoldRankingHandler);
            this.AddMsgListener<S2C10806>(this.RspNextMilitaryRankRankingHandler);

            // UI Binder
            FairyGUI.UIPackage.AddPackage("UIRes/Ranking");
            UIBase.Ranking.RankingBinder.BindAll();

            // Panel
            this.RegisterPanel<RankingPanel>("Ranking.RankingPanel", "ui://w8kqyycwyspg4", LayerType.Panel);
            // RankingPanel is opened by ShowRankingPanel under the name "RankingPanel";
            // RankHelpPanel is only registered here.
            this.RegisterPanel<RankHelpPanel>("Ranking.RankHelpPanel", "ui://w8kqyycwyspg2", LayerType.Panel);
        }
    
        /// <summary>
        /// Unhooks exactly the handlers OnInit added, passing the same method groups so each
        /// removal matches its registration.
        /// </summary>
        protected override void OnDispose()
        {
            // message
            this.RemoveMsgListener<S2C10800>(this.GetGoldSortHandler);
            this.RemoveMsgListener<S2C10801>(this.GetRankSortHandler);
            this.RemoveMsgListener<S2C10802>(this.GetVipSortHandler);
            this.RemoveMsgListener<S2C10803>(this.GetAchievementSortHandler);
            this.RemoveMsgListener<S2C10804>(this.LadderAwardGetHandler);
            this.RemoveMsgListener<S2C10805>(this.RspNextGoldRankingHandler);
            this.RemoveMsgListener<S2C10806>(this.RspNextMilitaryRankRankingHandler);
            // event
            RemoveEventListener("RankingEvent_RequestNextRanking", this.RequestNextRankingHandler);
            RemoveEventListener("RankingEvent_RequestGetAdward", this.RequestGetAwardHandler);
            RemoveEventListener("RankingEvent_RequestRankType", this.RequestRankType);
        }

        /// <summary>
        /// Handles the full gold ranking. It upserts the reward tiers, stores the player's gold
        /// position in mySortInfo[0], rebuilds the visible list and then asks the panel to fill it
        /// as SLT_Gold.
        /// </summary>
        private void GetGoldSortHandler(S2C10800 msg)
        {
            // Each reward tier is looked up by RankId. An existing entry is overwritten in place;
            // otherwise a new entry is appended to DataMgr's ladderAwardData list. Tiers the
            // server omits keep their old values.
            foreach (RankAwardCfg i in msg.RankAwardCfg)
            {
                LadderAwardData j = Core.Singleton<DataMgr>.Inst.GetLadderAwardData(i.RankId);
                if (j == null)
                {
                    j = new LadderAwardData();
                    Core.Singleton<DataMgr>.Inst.ladderAwardData.data.Add(j);
                }
                j.sortmin = i.MinRank;
                j.sortmax = i.MaxRank;
                j.awardType = i.AwardType;
                j.award = i.AwardCount;
            }
            if (msg == null) return;
            GameMgr.lastGoldRank = msg.LastRank;
            Data.AppCache.RankingCache.mySortInfo[0].sort = msg.MySort;
            Data.AppCache.RankingCache.mySortInfo[0].awardTime = msg.AwardTime;
            if ((null != msg.UserList))
            {
                // The list is replaced, not merged. With three users in UserList the cache ends
                // with exactly those three entries. When UserList is null the previous list stays
                // and is shown again.
                Data.AppCache.RankingCache.sortListRanks.Clear();
                for (int i = 0; i < msg.UserList.Count; i++)
                {
                    SortListRank e = new SortListRank();
                    e.user_rank = msg.UserList[i].Rank;

                    e.user_id = msg.UserList[i].Uin;
                    e.user_name = msg.UserList[i].Name;
                    // For the gold ranking the displayed score is the user's gold amount.
                    e.user_rank_point = msg.UserList[i].UserGold;
                    e.user_face = msg.UserList[i].FaceId;
                    e.user_vip_lv = msg.UserList[i].Vip;
                    Data.AppCache.RankingCache.sortListRanks.Add(e);
                }
            }
            // Fires even when UserList is null, so the panel may redraw from the previous contents
            // of sortListRanks.
            DispatchEvent("RankingEvent_FillRankingPanel", SortListTypes.SLT_Gold);
        }

        /// <summary>
        /// Same flow as the gold handler, but it fills slot 1 of mySortInfo, records the player's
        /// own rank points in GameMgr.rankPoint and uses each user's RankPoint as the score.
        /// </summary>
        private void GetRankSortHandler(S2C10801 msg)
        {
            if (msg == null) return;
            foreach (RankAwardCfg i in msg.RankAwardCfg)
            {
                LadderAwardData j = Core.Singleton<DataMgr>.Inst.GetLadderAwardData(i.RankId);
                if (j == null)
                {
                    j = new LadderAwardData();
                    Core.Singleton<DataMgr>.Inst.ladderAwardData.data.Add(j);
                }
                j.sortmin = i.MinRank;
                j.sortmax = i.MaxRank;
                j.awardType = i.AwardType;
                j.award = i.AwardCount;
            }

            GameMgr.lastPointRank = msg.LastRank;
            Data.AppCache.RankingCache.mySortInfo[1].sort = msg.MySort;
            GameMgr.rankPoint = msg.UserRankPoint;
            Data.AppCache.RankingCache.mySortInfo[1].awardTime = msg.AwardTime;

            if ((null != msg.UserList))
            {
                Data.AppCache.RankingCache.sortListRanks.Clear();
                for (int i = 0; i < msg.UserList.Count; i++)
                {
                    SortListRank e = new SortListRank();
                    e.user_rank = msg.UserList[i].Rank;
                    e.user_id = msg.UserList[i].Uin;
                    e.user_name = msg.UserList[i].Name;
                    e.user_rank_point = msg.UserList[i].RankPoint;
                    e.user_face = msg.UserList[i].FaceId;
                    e.user_vip_lv = msg.UserList[i].Vip;
                    Data.AppCache.RankingCache.sortListRanks.Add(e);
                }
            }

            DispatchEvent("RankingEvent_FillRankingPanel",SortListTypes.SLT_Rank);
        }

        private void GetVipSortHandler(S2C10802 msg)
        {
        }

        private void GetAchievementSortHandler(S2C10803 msg)
        {
        }

        /// <summary>
        /// Applies a claimed ranking reward. It records the next claim time, clears the matching
        /// attention flag, sets the new currency total and shows the gained amount, then reports
        /// success and advances daily task 3 by 1.
        /// </summary>
        private void LadderAwardGetHandler(S2C10804 msg)
        {
            if (msg == null) return;
            int sortType = msg.SortType;
            int num = msg.AwardType;
            // sortType doubles as the mySortInfo index, so the server must send 0 or 1 here.
            Data.AppCache.RankingCache.mySortInfo[sortType].awardTime = msg.AwardTime;//可以领取时间
            int _setGold = 0;
            int _setGem = 0;
            int pointIndex = -1;

            switch (sortType)
            {
                case 0:
                    Core.MonSingleton<StatisticsModule>.Inst.CustomEvent("领取财富排行榜奖励", null);
                    pointIndex = 5;
                    break;
                case 1:
                    Core.MonSingleton<StatisticsModule>.Inst.CustomEvent("领取军衔排行榜奖励", null);
                    pointIndex = 6;
                    break;
            }
            // Clears attention slot 5 for the gold ranking or slot 6 for the military-rank
            // ranking.
            GameMgr.attentionPoint[pointIndex] = false;

            switch (num)
            {
                case 1:
                    // msg.Value is the new total, not the reward. The gain is therefore computed
                    // before SetGold overwrites the balance: with gold at 1000 and Value 1500, the
                    // panel shows 500. Swapping these two lines would always show 0.
                    _setGold = msg.Value - GameMgr.gold;
                    Core.MonSingleton<ItemModule>.Inst.SetGold(msg.Value, "排行榜奖励");
                    Core.MonSingleton<HintModule>.Inst.ShowRewardResultsPanel(_setGold.ToString(), 0);
                    break;
                // Award type 3 is gem and follows the same total-minus-current rule. Any other
                // type leaves the currencies untouched but still dispatches success and advances
                // the daily task.
                case 3:
                    _setGem = msg.Value - GameMgr.gem;
                    Core.MonSingleton<ItemModule>.Inst.SetGem(msg.Value, "排行榜奖励");
                    Core.MonSingleton<HintModule>.Inst.ShowRewardResultsPanel(_setGem.ToString(), 3);
                    break;
                default:
                    break;
            }

            DispatchEvent("RankingEvent_GetAwardsSuccess", null);
            DailyMgr.GetInstance().TaskExec(3, 1);
        }

        /// <summary>
        /// Gold paging response. A non-empty page replaces the cached list and carries BeginRank so
        /// the panel can place it. An empty or null page signals that no further page exists.
        /// </summary>
        private void RspNextGoldRankingHandler(S2C10805 msg)
        {
            if (msg.RankInfo != null && msg.RankInfo.Count > 0)
            {
                Data.AppCache.RankingCache.sortListRanks.Clear();
                for (int i = 0; i < msg.RankInfo.Count; i++)
                {
                    SortListRank e = new SortListRank();
                    e.user_rank = msg.RankInfo[i].Rank;
                    e.user_id = msg.RankInfo[i].Uin;
                    e.user_name = msg.RankInfo[i].Name;
                    e.user_rank_point = msg.RankInfo[i].UserGold;
                    e.user_face = msg.RankInfo[i].FaceId;
                    e.user_vip_lv = msg.RankInfo[i].Vip;
                    Data.AppCache.RankingCache.sortListRanks.Add(e);
                }
                DispatchEvent("RankingEvent_RefreshRankingPanel", SortListTypes.SLT_Gold,msg.BeginRank);
            }
            else
            {
                DispatchEvent("RankingEvent_IsTheLastPage", null);
            }
        }

        /// <summary>
        /// Military-rank counterpart of the gold paging handler, scoring entries by RankPoint and
        /// refreshing as SLT_Rank.
        /// </summary>
        private void RspNextMilitaryRankRankingHandler(S2C10806 msg)
        {
            if (msg.RankInfo != null && msg.RankInfo.Count > 0)
            {
                Data.AppCache.RankingCache.sortListRanks.Clear();

                for (int i = 0; i < msg.RankInfo.Count; i++)
                {
                    SortListRank e = new SortListRank();
                    e.user_rank = msg.RankInfo[i].Rank;
                    e.user_id = msg.RankInfo[i].Uin;
                    e.user_name = msg.RankInfo[i].Name;
                    e.user_rank_point = msg.RankInfo[i].RankPoint;
                    e.user_face = msg.RankInfo[i].FaceId;
                    e.user_vip_lv = msg.RankInfo[i].Vip;
                    Data.AppCache.RankingCache.sortListRanks.Add(e);
                }
                DispatchEvent("RankingEvent_RefreshRankingPanel", SortListTypes.SLT_Rank, msg.BeginRank);
            }
            else
            {
                DispatchEvent("RankingEvent_IsTheLastPage", null);
            }
        }

        /// <summary>
        /// Sends the initial request for the ranking type the panel passes in. VIP and achievement
        /// requests are sent as well, although their response handlers change no state. Any other
        /// value sends nothing.
        /// </summary>
        private void RequestRankType(CallbackVo callbackVo)
        {
            SortListTypes data;
            callbackVo.GetParams<SortListTypes>(out data);
            MessageBase msg = null;
            SortListTypes type = (SortListTypes)data;
            switch (type)
            {
                case SortListTypes.SLT_Gold:
                    msg = new C2S10800();
                    break;
                case SortListTypes.SLT_Rank:
                    msg = new C2S10801();
                    break;
                case SortListTypes.SLT_VIP:
                    msg = new C2S10802();
                    break;
                case SortListTypes.SLT_Achievement:
                    msg = new C2S10803();
                    break;
            }
            if (msg != null)
            {
                NetMgr.Inst.SendMsg(msg);
            }
            
        }

        /// <summary>
        /// Requests the next page of 10 entries starting at begin. Only the gold and military-rank
        /// rankings support paging; other types send nothing. The reply lands in one of the two
        /// paging handlers above.
        /// </summary>
        private void RequestNextRankingHandler(CallbackVo callbackVo)
        {
            SortListTypes type;
            int begin;
            callbackVo.GetParams<SortListTypes, int>(out type, out begin);
            MessageBase msg = null;
            if ((SortListTypes.SLT_Gold == type))
            {
                msg = new C2S10805()
                {
                    BeginRank = begin,
                    Count = 10
                };
            }
            else if ((SortListTypes.SLT_Rank == type))
            {
                msg = new C2S10806()
                {
                    BeginRank = begin,
                    Count = 10
                };
            }
            if (msg != null)
            {
                NetMgr.Inst.SendMsg(msg);
            }
        }

        /// <summary>
        /// Claims the reward for ranking slot sortType (0 gold, 1 military rank), which must be a
        /// valid mySortInfo index.
        /// </summary>
        private void RequestGetAwardHandler(CallbackVo callbackVo)
        {
            int sortType;
            callbackVo.GetParams<int>(out sortType);
            C2S10804 msg = new C2S10804()
            {
                Type = sortType
            };
            // The request goes out only when the cached awardTime is zero or negative. A positive
            // value, written by a sort or claim response, blocks the request on the client without
            // contacting the server.
            if ((Data.AppCache.RankingCache.mySortInfo[sortType].awardTime <= 0))
            {
                NetMgr.Inst.SendMsg(msg);
            }
        }

        /// <summary>
        /// Opens the main ranking panel with no arguments. The panel then dispatches its own events
        /// to fetch data.
        /// </summary>
        public void ShowRankingPanel()
        {
            OpenPanel("RankingPanel", null);
        }
    }
}
