/*
 * Shows a paged warhead ranking list and a button that opens the item and buy panels. GListFlowExt
 * asks for rank ranges through RanksReqHandler, which sends a C2S11508 request. RanksRespHandler
 * puts each reply into the list, and ItemRenderer fills one row per entry. OnOpen hooks up the
 * switch listener and the buy button and starts the list; OnClose unhooks the button and clears
 * the loaded data.
 */
using System;
using Core;
using Core.Module;
using Core.Tween;
using Core.Utils;
using Data;
using Data.Model.Item;
using Data.Model.Warhead;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using Managers;
using Module.Friend;
using Module.Item;
using Notifys;
using Protocol.Common;
using Protocol.Item;
using UIBase.Warhead;
using UnityEngine;

namespace Module.Warhead.View
{
    public class WarheadRankPanel : UIBase.Warhead.UIBaseWarheadRankPanel
    {
        private GListFlowExt<DanTouRankInfo> mGListRanks;
        private WarheadCache mCache;

        public WarheadRankPanel()
        {
        }

        protected override void OnInit()
        {
            mCache = AppCache.WarheadCache;
            mGListRanks = new GListFlowExt<DanTouRankInfo>(m_listRanks, RanksReqHandler, ItemRenderer, 1, 10, false);
        }

        /// <summary>
        /// Called by the list with a starting rank and a count, and sends them as the request for
        /// that page.
        /// </summary>
        private void RanksReqHandler(int beginRank, int count)
        {
            var req = new C2S11508();
            req.BeginRank = beginRank;
            req.Count = count;
            
            NetMgr.Inst.Request<S2C11508>(req, RanksRespHandler);
        }

        private void RanksRespHandler(S2C11508 msg, Core.Net.ResponseVo responseVo)
        {
            // On a failed response the error is logged and nothing is inserted, so that range
            // stays empty.
            if (responseVo.HasError)
            {
                UnityEngine.Debug.LogError(responseVo.ErrorInfo);
                return;
            }
            
            // Uses the range echoed in the reply, not the one requested, to place the rows.
            mGListRanks.InsertData(msg.RankInfos, msg.BeginRank, msg.Count);
        }

        private void ItemRenderer(int index, DanTouRankInfo itemData, GObject item, bool isSelect)
        {
            UIBaseWarheadRankItem renderer = (UIBaseWarheadRankItem) item;
            if (renderer == null)
            {
                UnityEngine.Debug.LogError("realRank == null");
                return;
            }

            // The first three positions get their own "NO1" to "NO3" styles. Only the other rows
            // show a number, which is index plus one, so index 3 shows "4".
            switch (index)
            {
                case 0:
                    renderer.m_ctrlType.selectedPage = "NO1";
                    break;
                case 1:
                    renderer.m_ctrlType.selectedPage = "NO2";
                    break;
                case 2:
                    renderer.m_ctrlType.selectedPage = "NO3";
                    break;
                default:
                    renderer.m_ctrlType.selectedPage = "More";
                    renderer.m_txtRanking.text = (index + 1).ToString();
                    break;
            }

            // Removes CR and LF so the signature stays on one line. This changes the cached item
            // data itself.
            itemData.Signature = itemData.Signature.Replace("\r", string.Empty).Replace("\n", string.Empty);
            renderer.m_txtUserName.text = itemData.Name;
            renderer.m_txtSign.text = itemData.Signature;
            renderer.m_txtCount.text = itemData.Count.ToString();
            renderer.m_icoHead.url = UserHelper.GetUserFaceIcon(itemData.FaceId);
        }

        public override bool OnOpen(params object[] paramList)
        {
            mOwner.AddEventListener(CommonNotify.UpdateSwitch, UpdateSwitchHandler);

            m_btnBuyWarhead.onClick.Add(OpenBuyPanel);
            
            mGListRanks.Start();
            return true;
        }

        /// <summary>
        /// Closes the panel when the switch notification arrives and the cache reports the feature
        /// as not open.
        /// </summary>
        private void UpdateSwitchHandler(CallbackVo callbackVo)
        {
            if (!mCache.IsOpen)
            {
                Close();
            }
        }

        protected override void OnClose()
        {
            m_btnBuyWarhead.onClick.Remove(OpenBuyPanel);
            mGListRanks.ClearData();
        }

        private void OpenBuyPanel()
        {
            // Opens the item panel for item 1003. The buy panel opens for the same id only if the
            // item cache has an entry for it.
            ItemModule.Inst.ShowItemPanel(1003);

            var itemVo = ItemCache.Inst.GetItemVoById(1003);
            if (itemVo != null)
            {
                ItemModule.Inst.ShowBuyItemPanel(itemVo);
            }
        }
    }
}
