/*
 * A panel with two tabs that list item give records and item receive records. Both lists are paged
 * by GListFlowExt controllers drawn into the same m_list. Each controller asks its request handler
 * for a range, which sends a network request; the response handler then inserts that page back
 * into the controller. The m_cType page decides which controller runs and which is paused, both on
 * open and on each tab change.
 */
using Core.UI;
using Data;
using Data.Model.Item;
using Protocol.Common;
using Protocol.Item;
using System.Collections.Generic;
using UnityEngine;
using Managers;
using Core.Net;
using System;
using FairyGUI.Extend;
using UIBase.Item;
using Helpers;

namespace Module.Item.View
{
    public class ItemGiveRecordPanel : UIBaseItemGiveRecordPanel
    {
        private ItemCache mCache;
        /// <summary>
        /// Each controller pairs a request handler, which fetches a range, with a renderer that
        /// fills one row.
        /// </summary>
        private GListFlowExt<ItemGiveInfo> mGiveList;
        private GListFlowExt<ItemReceiveInfo> mRevLsit;
        public ItemGiveRecordPanel()
        {
        }
        protected override void OnInit()
        {
            mCache = AppCache.ItemCache;
            // Both controllers wrap the same m_list, which is why UpdateList pauses whichever tab
            // is not selected.
            mRevLsit = new GListFlowExt<ItemReceiveInfo>(m_list,RevListReqHandler, RevItemRenderer);
            mGiveList = new GListFlowExt<ItemGiveInfo>(m_list, GiveListReqHandler, GiveItemRenderer);
        }

        public override bool OnOpen(params object[] paramList)
        {
            // The handler is removed again in OnClose, so reopening the panel does not add a
            // second subscription.
            m_cType.onChanged.Add(UpdateList);
            // The page name is compared literally: any page other than "Give" shows the receive
            // list.
            if (m_cType.selectedPage == "Give")
            {
                mGiveList.Start();
            }
            else
            {
                mRevLsit.Start();
            }
            // Starts or resumes the selected list and pauses the other one.
            UpdateList();
            return true;
        }

        protected override void OnClose()
        {
            // Clearing both lists means a reopened panel reloads its records from the server.
            mGiveList.ClearData();
            mRevLsit.ClearData();
            m_cType.onChanged.Remove(UpdateList);
        }

        private void GiveListReqHandler(int beginIndex, int count)
        {
            C2S11506 req = new C2S11506();
            {
                req.BeginIndex = beginIndex;
                req.Count = count;
            }
            NetMgr.Inst.Request<S2C11506>(req, GiveListRespHandler);
        }

        /// <summary>
        /// On error it only logs, so that range gets no data; on success it inserts at the
        /// BeginIndex and Count echoed in the response.
        /// </summary>
        private void GiveListRespHandler(S2C11506 msg, ResponseVo responseVo)
        {
            if (responseVo.HasError)
            {
                Debug.LogError(responseVo.ErrorInfo);
                return;
            }
            mGiveList.InsertData(msg.Gives, msg.BeginIndex, msg.Count);
        }


        private void RevListReqHandler(int beginIndex, int count)
        {
            C2S11507 req = new C2S11507();
            {
                req.BeginIndex = beginIndex;
                req.Count = count;
            }
            NetMgr.Inst.Request<S2C11507>(req, RevListRespHandler);
        }

        private void RevListRespHandler(S2C11507 msg, ResponseVo responseVo)
        {
            if (responseVo.HasError)
            {
                Debug.LogError(responseVo.ErrorInfo);
                return;
            }
            mRevLsit.InsertData(msg.Recvs, msg.BeginIndex, msg.Count);
        }

        private void RevItemRenderer(int index, ItemReceiveInfo itemData, FairyGUI.GObject item, bool isSelect)
        {
            // A null item stays null through the direct cast and is caught by the check below.
            UIBaseGiveRecord uiBase = (UIBaseGiveRecord)item;
            if (uiBase == null)
                return;

            // Alternates row style by parity: rows 0, 1, 2 get 0, 1, 0. It is set before the data
            // check, so rows without data still alternate.
            uiBase.m_cType.selectedIndex = index % 2;
            // With no data, the row keeps whatever texts it already had.
            if (itemData == null)
                return;
            uiBase.m_txtUserName.text = itemData.Name;
            // The date value is formatted with "-" as the separator.
            uiBase.m_txtGiveTime.text = TimeHelper.NumDate2StrData(itemData.Date, "-");
            uiBase.m_txtGivenNum.text = itemData.Count.ToString();
            uiBase.m_txtGiveID.text = itemData.IdTrade.ToString();
        }

        private void GiveItemRenderer(int index, ItemGiveInfo itemData, FairyGUI.GObject item, bool isSelect)
        {
            UIBaseGiveRecord uiBase = (UIBaseGiveRecord)item;
            if (uiBase == null)
                return;

            uiBase.m_cType.selectedIndex = index % 2;
            if (itemData == null)
                return;
            uiBase.m_txtUserName.text = itemData.Name;
            uiBase.m_txtGiveTime.text = TimeHelper.NumDate2StrData(itemData.Date, "-");
            uiBase.m_txtGivenNum.text = itemData.Count.ToString();
            uiBase.m_txtGiveID.text = itemData.IdTrade.ToString();
        }

        /// <summary>
        /// Called on open and on every tab change.
        /// </summary>
        private void UpdateList()
        {
            if (m_cType.selectedPage == "Give")
            {
                // The receive list is paused before the give list starts, so they never run at the
                // same time.
                mRevLsit.Pause = true;
                mGiveList.AutoStart();
            }
            else
            {
                mRevLsit.AutoStart();
                mGiveList.Pause = true;
            }

        }
    }

}
