/*
 * Keeps a client-side ranking list in sync with server replies and opens the panel that shows it.
 * ReqUpdateRanks sends a ranking request, and the matching reply reaches UpdateRanksHandler. That
 * handler writes each entry into the shared cache's Ranks list at its zero-based position, also
 * copies entries for the first three places into SmallRanks, and then notifies listeners which
 * slice changed. Lists are padded with nulls first, so places not yet received stay null. OnInit
 * must run before any reply arrives, since it sets the cache and registers the listener.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.Loader;
using Core.Module;
using Core.Net;
using Core.Panel;
using Core.Utils;
using Data;
using Data.Model.Item;
using Data.Model.Warhead;
using FairyGUI;
using Helpers;
using Managers;
using Module.Battle;
using Module.Battle.EntityComps;
using Module.Chat;
using Module.Item;
using Notifys;
using Protocol.Common;
using Protocol.Item;
using UIBase.Warhead;
using UnityEngine;

namespace Module.Warhead
{
    public class WarheadModule : BaseModule<WarheadModule>
    {
        private WarheadCache mCache;

        public WarheadModule()
        {
        }

        protected override string GetId()
        {
            return "Warhead";
        }

        protected override void OnInit()
        {
            mCache = AppCache.WarheadCache;
            
            WarheadBinder.BindAll();
            RegisterPanel<Module.Warhead.View.WarheadRankPanel>("Warhead.WarheadRankPanel", "ui://lgv36dn0emdh0",
                LayerType.Panel);

            AddMsgListener<S2C11508>(UpdateRanksHandler);

            RegisterNotify(CommonNotify.UpdateSwitch, UiNotifyHandler);
        }

        private void UpdateRanksHandler(S2C11508 msg)
        {
            List<DanTouRankInfo> ranks = mCache.Ranks;
            // Zero-based index of the last entry in this reply: BeginRank 1 with 3 entries gives
            // 2.
            int lastRank = msg.BeginRank + msg.RankInfos.Count - 1 - 1;

            // Only replies that start within the first three places touch SmallRanks.
            if (msg.BeginRank < 4)
            {
                int smallRanksCount = System.Math.Min(2, lastRank);
                List<DanTouRankInfo> smallRanks = mCache.SmallRanks;
                CheckAndFullRank(smallRanks, smallRanksCount);

                // Counts the reply entries that fall in places one to three: BeginRank 3 with 5
                // entries gives min(5, 1) = 1, so only index 2 is filled.
                int notInRanksCount = System.Math.Min(msg.RankInfos.Count, smallRanksCount - (msg.BeginRank - 1) + 1);
                for (int i = 0; i < notInRanksCount; i++)
                {
                    int rank = msg.BeginRank + i - 1;
                    smallRanks[rank] = msg.RankInfos[i];
                }
            }

            CheckAndFullRank(ranks, lastRank);
            for (int i = 0; i < msg.RankInfos.Count; i++)
            {
                int rank = msg.BeginRank + i - 1;   // 服务器发过来的rank是第一名值为1
                ranks[rank] = msg.RankInfos[i];
            }
            
            SendNotify("WarheadNotify_UpdateRanks", new int[] {msg.BeginRank, msg.RankInfos.Count});
        }

        private void CheckAndFullRank(List<DanTouRankInfo> list, int index)
        {
            // Pads with nulls until index is valid and keeps existing entries: a list of 1 with
            // index 2 gets two nulls.
            int addNum = index - list.Count + 1;
            if (addNum > 0)
            {
                for (int i = 0; i < addNum; i++)
                {
                    list.Add(null);
                }
            }
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// The defaults ask for the first three places, and the reply is handled by
        /// UpdateRanksHandler.
        /// </summary>
        public void ReqUpdateRanks(int beginRank = 1, int count = 3)
        {
            var req = new C2S11508();
            req.BeginRank = beginRank;
            req.Count = count;
            
            SendMsg(req);
        }

        public void ShowRanksPanel()
        {
            OpenPanel("WarheadRankPanel", null);
        }
    }
}
