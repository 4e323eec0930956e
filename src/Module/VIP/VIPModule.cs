/*
 * Sets up the VIP panel and server handlers, and keeps the VIP level, pay count and gift states
 * current. Gift-state messages go through UpdateVipInfo. It compares each value with the cache and
 * sends a single "VipNotify_UpdateVipInfo" notify only when something changed. A gift purchase
 * goes through BuyModule with BuyHandler as the callback, which then dispatches ReqBuyVipGift.
 * That callback is cleared on dispose. An open flag on the VipCache singleton, set by the
 * VIPPanelIsOpen event, decides whether ShowVipPanel opens the panel and whether CloseVipPanel
 * dispatches a close.
 */
using Core;
using Core.Module;
using Core.Panel;
using Data;
using Data.Model.Buy;
using Data.Model.Vip;
using FairyGUI;
using Helpers;
using Module.Buy;
using Module.Hint;
using Module.VIP.View;
using Protocol.Item;
using Protocol.Share;
using Protocol.Shop;
using Protocol.User;
using Protocol.Vip;
using System;
using System.Collections.Generic;
using UIBase.VIP;
using UnityEngine;

namespace Module.VIP
{
    public partial class VIPModule : BaseModule<VIPModule>
    {
        private VipCache mCache;


        protected override string GetId()
        {
            return "VIP";
        }

        protected override void OnInit()
        {
            // Must be set before any handler below runs, because UpdateVipInfo reads mCache.
            mCache = AppCache.VipCache;

            DataMgr.Inst.LoadVipData();

            // The package and bindings are added before RegisterPanel, which refers to a component
            // in that package.
            UIPackage.AddPackage("UIRes/VIP");
            VIPBinder.BindAll();

            RegisterPanel<VIPPanel>("VIP.VIPPanel", "ui://jgzznhnm9qgm3", LayerType.Panel);

            //第一次内购VIP礼包
            AddMsgListener<S2C10502>(ReqBuyVipGiftHandler);
            //第二次以上购买 10610会直接返回所有VIP礼包状态
            AddMsgListener<S2C10610>(VipGiftHandler);

            //领取每日奖励
            AddMsgListener<S2C11502>(VipDailyAwardHandler);

            AddEventListener(VIP.Event.VIPEvent.BuyVipGift, BuyVipGiftHandler);
            AddEventListener(VIP.Event.VIPEvent.VIPPanelIsOpen, VIPPanelIsOpenHandler);

            RegisterNotify("BuyNotify_UpdateShopDataSet", UiNotifyHandler);
        }

        /// <summary>
        /// 领取会员每日奖励
        /// </summary>
        /// <param name="msg"></param>
        private void VipDailyAwardHandler(S2C11502 msg)
        {
            List<Data.Model.Item.AwardObjVo> itemList =
                Helpers.ItemHelper.GetAwardObjInfo(-1, -1, -1, msg.Items);
            // Turns the items in the message into award entries and shows them in a popup.
            MonSingleton<HintModule>.Inst.ShowAwardPopPanel(itemList, "会员每日奖励");
        }

        /// <summary>
        /// 会员礼包状态
        /// </summary>
        /// <param name="msg"></param>
        private void VipGiftHandler(S2C10610 msg)
        {
            // All three values are passed, so each one is compared with the stored state.
            UpdateVipInfo(msg.VipLevel, msg.PayCount, msg.VipGiftList);
        }

        protected override void OnDispose()
        {
            // Removes BuyHandler from BuyModule so it is not called after this module is disposed.
            MonSingleton<BuyModule>.Inst.ClearBuyCallback(BuyHandler);
        }

        /// <summary>
        /// 购买会员礼包点击事件处理
        /// </summary>
        /// <param name="callbackVo"></param>
        private void BuyVipGiftHandler(CallbackVo callbackVo)
        {
            int shopId;
            // GetParams returns a string and fills shopId. The purchase only goes ahead when that
            // string is empty. Otherwise a fixed error tip is shown and the string is logged.
            string shopNo = callbackVo.GetParams(out shopId);

            if (string.IsNullOrEmpty(shopNo))
            {
                MonSingleton<BuyModule>.Inst.Buy(shopId, -1, BuyHandler);
            }
            else
            {
                TipsHelper.PopTips("购买失败，ErrCode=0");
                Debug.Log("购买Vip礼包失败:" + shopNo);
            }
        }

        private void BuyHandler(BuyResultVo buyResultVo)
        {
            // The purchase result is not read. Only the event is dispatched.
            DispatchEvent(VIP.Event.VIPEvent.ReqBuyVipGift);
        }

        [Obsolete("这个消息已经不用了，回应统一到S2C10616")]
        private void ReqBuyVipGiftHandler(S2C10502 msg)
        {
            // Logs an error if this retired message still arrives.
            Debug.LogError("执行到一个已经废弃的消息：" + msg);
        }

        /// <summary>
        /// Vip界面的开启状态【关闭vip界面判断计费时使用】
        /// </summary>
        /// <param name="callbackVo"></param>
        private void VIPPanelIsOpenHandler(CallbackVo callbackVo)
        {
            bool isOpen;
            callbackVo.GetParams(out isOpen);
            // ShowVipPanel and CloseVipPanel read this flag.
            Core.Singleton<VipCache>.Inst.IsVipOpen = isOpen;
        }


        /// <summary>
        /// 更新vip信息
        /// </summary>
        /// <param name="vipLevel"></param>
        /// <param name="payCount"></param>
        /// <param name="vipGiftList"></param>
        public void UpdateVipInfo(int vipLevel = -1, int payCount = -1, List<int> vipGiftList = null)
        {
            // A value of -1, or null for the list, means that field is left as it is. The notify
            // is sent once at the end, however many fields changed.
            bool isUpdataNotify = false;
            // For example, a payCount of 5 when GameMgr.payCount is 3 stores 5 and marks the
            // notify. A payCount of 3 changes nothing.
            if (payCount != -1 && payCount != GameMgr.payCount)
            {
                GameMgr.payCount = payCount;
                isUpdataNotify = true;
            }

            if (vipGiftList != null)
            {
                //VIP礼包状态&&V3特权
                List<int> vipGifts = mCache.VipGiftList;
                // A different length, or the first position where the values differ, marks the
                // notify.
                if (vipGifts.Count != vipGiftList.Count)//v1-v8长度不同需要刷新界面
                {
                    isUpdataNotify = true;
                }
                else
                {
                    for (int i = 0; i < vipGifts.Count; i++)
                    {
                        if (vipGifts[i] != vipGiftList[i])
                        {
                            isUpdataNotify = true;
                            break;
                        }
                    }
                }
                // The cached list is replaced even when it matched.
                mCache.VipGiftList = vipGiftList;
            }

            if (vipLevel != -1 && mCache.VipLevel != vipLevel)
            {
                mCache.VipLevel = vipLevel;
                //刷新等级标签
                UpdateVipLev(vipLevel);

                isUpdataNotify = true;
            }

            if (isUpdataNotify)
            {
                SendNotify("VipNotify_UpdateVipInfo");
            }
        }

        public void BackVipPanel(bool bVisible = false)
        {
            // Dispatches DisplayVipWeapon with the visibility, which defaults to hidden.
            DispatchEvent(VIP.Event.VIPEvent.DisplayVipWeapon, bVisible);
        }

        #region 跨模块交互接口

        public void ShowVipDailyAwardPanel()
        {
            OpenPanel("VIPDailyAwardPanel");
        }

        /// <summary>
        /// 打开vip界面
        /// </summary>
        public void ShowVipPanel()
        {
            // Skips opening while the flag says the panel is open, so it is not opened twice.
            if (!Core.Singleton<VipCache>.Inst.IsVipOpen)
            {
                OpenPanel("VIPPanel");
            }
        }

        /// <summary>
        /// 关闭vip界面
        /// </summary>
        public void CloseVipPanel()
        {
            if (Core.Singleton<VipCache>.Inst.IsVipOpen)
            {
                // Dispatches the close event only while the flag says the panel is open.
                DispatchEvent(VIP.Event.VIPEvent.CloseVIPPanel);
            }
        }

        #endregion
    }
}
