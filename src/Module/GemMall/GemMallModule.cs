/*
 * Connects the gem mall UI to the server. UI code dispatches named events with CallbackVo
 * parameters, and each Req handler turns those parameters into a C2S message and sends it. Each
 * reply arrives on its own through a matching S2C handler. That handler writes the result into
 * GemMallCache (or UserCache and the item balances) and then dispatches refresh events that the
 * panels listen to. OnInit must run before any of this works, because it loads the UI package,
 * registers the panels and wires up every listener; OnDispose unregisters the listeners.
 */
using Core;
using Core.Module;
using Core.Net;
using static Data.AppCache;
using Data.Model.Item;
using Enums;
using Helpers;
using Module.GemMall.View;
using Module.Hint;
using Module.Item;
using Protocol.Common;
using Protocol.Exchange;
using System.Collections.Generic;
using UnityEngine;
using UIBase.GemMall;
using FairyGUI;
using Core.Panel;

namespace Module.GemMall
{
    public partial class GemMallModule : BaseModule<GemMallModule>
    {
        /// <summary>
        /// Supplies a constant id string for this module to the base class.
        /// </summary>
        protected override string GetId()
        {
            return "GemMall";
        }

        /// <summary>
        /// Loads the UI package first, because the five panels registered below are looked up by
        /// resource URLs inside that package; it then binds the package's generated classes and
        /// wires message and event handlers.
        /// </summary>
        protected override void OnInit()
        {
            UIPackage.AddPackage("UIRes/GemMall");
            GemMallBinder.BindAll();
            RegisterPanel<GemMallPromptPanel>("GemMall.PopupPanel", "ui://rs3ollz0l5lt2", LayerType.Panel);
            RegisterPanel<ExchangeGoldPanel>("GemMall.ExchangeGoldPanel", "ui://rs3ollz0ox162o", LayerType.Panel);
            RegisterPanel<ExchangePanel>("GemMall.ExchangePanel", "ui://rs3ollz0gwbe31", LayerType.Panel);
            RegisterPanel<PayApplePanel>("GemMall.PayApplePanel", "ui://rs3ollz0x4rn2n", LayerType.Panel);
            RegisterPanel<GemMallPanel>("GemMall.GemMallPanel", "ui://rs3ollz0hl0n28", LayerType.Panel);

            // Each server message type is bound to exactly one response handler; a reply is
            // handled whenever it arrives, independent of which request caused it.
            AddMsgListener<S2C11300>(EnterGemMallHanlder);
            AddMsgListener<S2C11301>(ResExchangeGoodHanlder);
            AddMsgListener<S2C11303>(ResEnterPendingOrderUiHandler);
            AddMsgListener<S2C11304>(ResProcessCoinOrderHandler);
            AddMsgListener<S2C11305>(ResProcessPhoneChargeOrderHandler);
            AddMsgListener<S2C11309>(ResProcessRealObjOrderHandler);
            AddMsgListener<S2C11306>(ResAddNewAddressHandler);
            AddMsgListener<S2C11307>(ResDelAddressHandler);
            AddMsgListener<S2C11308>(ResGetAddressInfoHandler);
            AddMsgListener<S2C11310>(ResEnterMyOrderHandler);
            AddMsgListener<S2C11311>(ResEnterHistoryOrderUIHandler);
            AddMsgListener<S2C11314>(ResExchangeGoldHandler);

            // Panels start requests by dispatching these event names; each handler reads its
            // CallbackVo parameters in a fixed order, so callers must pass them in that order.
            AddEventListener("GemMallEvent_EnterGemMall", ReqEnterGemMallHandler);
            AddEventListener("GemMallEvent_ExchangeGood", ReqExchangeGoodHandler);
            AddEventListener("GemMallEvent_EnterPendingOrderUI", ReqEnterPendingOrderHandler);
            AddEventListener("GemMallEvent_ProcessOrder", ReqProcessOrderHandler);
            AddEventListener("GemMallEvent_AddNewAddress", ReqAddNewAddressHandler);
            AddEventListener("GemMallEvent_DelAddress", ReqDelAddressHandler);
            AddEventListener("GemMallEvent_GetAddressData", ReqGetAddressHandler);

            AddEventListener("GemMallEvent_EnterMyOrderUI", ReqEnterMyOrderHandler);
            AddEventListener("GemMallEvent_EnterHistoryOrderUI", ReqEnterHistoryOrderUIHandler);
            AddEventListener("GemMallEvent_SendExchangeGold", ReqExchangeGoldHandler);
            RegisterNotify("CommonNotify_UpdateSwitch", UiNotifyHandler);
        }

        /// <summary>
        /// Removes the ten event listeners and twelve message listeners that OnInit added, passing
        /// the same handler methods so each registration is matched.
        /// </summary>
        protected override void OnDispose()
        {
            RemoveEventListener("GemMallEvent_EnterGemMall", ReqEnterGemMallHandler);
            RemoveEventListener("GemMallEvent_ExchangeGood", ReqExchangeGoodHandler);
            RemoveEventListener("GemMallEvent_EnterPendingOrderUI", ReqEnterPendingOrderHandler);
            RemoveEventListener("GemMallEvent_ProcessOrder", ReqProcessOrderHandler);
            RemoveEventListener("GemMallEvent_AddNewAddress", ReqAddNewAddressHandler);
            RemoveEventListener("GemMallEvent_DelAddress", ReqDelAddressHandler);
            RemoveEventListener("GemMallEvent_GetAddressData", ReqGetAddressHandler);

            RemoveEventListener("GemMallEvent_EnterMyOrderUI", ReqEnterMyOrderHandler);
            RemoveEventListener("GemMallEvent_EnterHistoryOrderUI", ReqEnterHistoryOrderUIHandler);
            RemoveEventListener("GemMallEvent_SendExchangeGold", ReqExchangeGoldHandler);

            RemoveMsgListener<S2C11300>(EnterGemMallHanlder);
            RemoveMsgListener<S2C11301>(ResExchangeGoodHanlder);
            RemoveMsgListener<S2C11303>(ResEnterPendingOrderUiHandler);
            RemoveMsgListener<S2C11304>(ResProcessCoinOrderHandler);
            RemoveMsgListener<S2C11305>(ResProcessPhoneChargeOrderHandler);
            RemoveMsgListener<S2C11309>(ResProcessRealObjOrderHandler);
            RemoveMsgListener<S2C11306>(ResAddNewAddressHandler);
            RemoveMsgListener<S2C11307>(ResDelAddressHandler);
            RemoveMsgListener<S2C11308>(ResGetAddressInfoHandler);
            RemoveMsgListener<S2C11310>(ResEnterMyOrderHandler);
            RemoveMsgListener<S2C11311>(ResEnterHistoryOrderUIHandler);
            RemoveMsgListener<S2C11314>(ResExchangeGoldHandler);
        }

        #region 响应服务器消息

        /// <summary>
        /// 打开商城回调
        /// </summary>
        /// <param name="msg"></param>
        private void EnterGemMallHanlder(S2C11300 msg)
        {
            // Both flags compare against 1, so any other value, including 0 or 2, reads as false.
            GemMallCache.ExchangeLocked = msg.ExchangeLocked == 1;
            UserCache.HasSafePwd = msg.ExchangePwdSeted == 1;
            // The goods list and error count are replaced wholesale, not merged with earlier data.
            GemMallCache.GoodList = msg.GoodsInfo;
            GemMallCache.PasswordErrorCount = msg.ExchangePwdErrCount;

            // An empty or null HttpSvr keeps the icon prefix from an earlier response instead of
            // clearing it.
            if (!string.IsNullOrEmpty(msg.HttpSvr))
            {
                GemMallCache.GoodIconPrefix = msg.HttpSvr;
            }

            // Dispatched only after every cache write above, so listeners read the new goods data.
            DispatchEvent("GemMallEvent_RefreshGoodsData");

            // HavePendingOrder is treated as a count: any positive value turns the pending-order
            // indicator on, and 0 or less turns it off.
            if (msg.HavePendingOrder > 0)
            {
                DispatchEvent("GemMallEvent_NewPendingOrder", true);
            }
            else
            {
                DispatchEvent("GemMallEvent_NewPendingOrder", false);
            }
        }

        /// <summary>
        /// 兑换物品回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResExchangeGoodHanlder(S2C11301 msg)
        {
            // Result 0 means success; any other code skips every balance and cache change and goes
            // to the else branch.
            if (msg.Result == 0)
            {
                #region 刷新钻石
                // The gem balance is set to the server's absolute value rather than adjusted; the
                // second argument is a reason text that includes the goods id.
                ItemModule.Inst.SetGem(msg.Gem, "兑换商城兑换商品：" + msg.GoodsId);
                #endregion

                // isAwarded records whether a reward popup was shown, and the pending-order prompt
                // below depends on it.
                bool isAwarded = false;
                var goodsInfo = GemMallCache.GetGoodsInfoById(msg.GoodsId);
                // If the goods id is not in the cached goods list, only an error is logged; the
                // pending-order flag and success event below are still dispatched.
                if (goodsInfo == null)
                {
                    Debug.LogError("goodsInfo == null");
                }
                else
                {
                    #region 发奖励
                    List<AwardObjVo> displayAwardObjs;
                    switch (goodsInfo.Type)
                    {
                        // Type 4 shows a single award entry whose icon comes from item 1003's
                        // config and whose count is Units; for example, Units 50 shows one entry
                        // of 50.
                        case 4:
                            isAwarded = true;
                            displayAwardObjs = new List<AwardObjVo>(1);
                            AwardObjVo awardObj = new AwardObjVo();
                            ItemVo itemVo = Data.AppCache.ItemCache.GetItemVoById(1003);
                            awardObj.Icon = itemVo.Cfg.icon;
                            awardObj.Count = goodsInfo.Units;
                            displayAwardObjs.Add(awardObj);
                            HintModule.Inst.ShowAwardPopPanel(displayAwardObjs);
                            break;
                        // Type 1 hands Units to ItemHelper to build the award entries; any other
                        // type matches no case, so no popup is shown and isAwarded stays false.
                        case 1:
                            isAwarded = true;
                            displayAwardObjs = ItemHelper.GetAwardObjsByItems(goodsInfo.Units);
                            HintModule.Inst.ShowAwardPopPanel(displayAwardObjs);
                            break;
                    }
                    #endregion
                }

                // The confirm-in-pending-orders box appears only when an order is pending and no
                // reward popup was shown, so the two messages never appear together.
                if (msg.HavePendingOrder > 0)
                {
                    if (!isAwarded)
                    {
                        TipsHelper.PopBox("提示", "已成功兑换，物品需要至“待处理订单”中进行再次确认");
                    }
                    DispatchEvent("GemMallEvent_NewPendingOrder", true);
                }
                else
                {
                    DispatchEvent("GemMallEvent_NewPendingOrder", false);
                }
                // Fired on every success path, whether or not the goods were found in the cache.
                DispatchEvent("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem");
            }
            else
            {
                // The raw code is passed on as an ExchangeResult value.
                DispatchEvent("GemMallEvent_ExchangeResult", (ExchangeResult)msg.Result);
            }
        }

        /// <summary>
        /// 进入订单界面回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResEnterPendingOrderUiHandler(S2C11303 msg)
        {
            // The pending list is replaced, and the indicator follows its size: 3 orders turn it
            // on, 0 turns it off.
            GemMallCache.PendingOrderList = msg.OrderInfo;
            if (msg.OrderInfo.Count > 0)
            {
                DispatchEvent("GemMallEvent_NewPendingOrder", true);
            }
            else
            {
                DispatchEvent("GemMallEvent_NewPendingOrder", false);
            }
            DispatchEvent("GemMallEvent_RefreshPendingOrderData");
        }

        /// <summary>
        /// 处理金券订单回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResProcessCoinOrderHandler(S2C11304 msg)
        {
            // Unlike the phone-charge and real-object handlers, this one dispatches the success
            // event and replaces the pending list on both outcomes; on failure, the UseOrderResult
            // event goes out first.
            if (msg.Result == 0)
            {
                TipsHelper.PopBox("提示", "订单提交受理成功");
            }
            else
            {
                DispatchEvent("GemMallEvent_UseOrderResult", (UseOrderResult)msg.Result);
            }

            DispatchEvent("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem");
            GemMallCache.PendingOrderList = msg.OrderInfo;
            if (msg.OrderInfo.Count > 0)
            {
                DispatchEvent("GemMallEvent_NewPendingOrder", true);
            }
            else
            {
                DispatchEvent("GemMallEvent_NewPendingOrder", false);
            }
            DispatchEvent("GemMallEvent_RefreshPendingOrderData");
        }

        /// <summary>
        /// 处理充值订单回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResProcessPhoneChargeOrderHandler(S2C11305 msg)
        {
            // On failure, only UseOrderResult is dispatched, and the pending list and panels keep
            // their previous state.
            if (msg.Result == 0)
            {
                TipsHelper.PopBox("提示", "订单提交受理成功");
                GemMallCache.PendingOrderList = msg.OrderInfo;
                if (msg.OrderInfo.Count > 0)
                {
                    DispatchEvent("GemMallEvent_NewPendingOrder", true);
                }
                else
                {
                    DispatchEvent("GemMallEvent_NewPendingOrder", false);
                }
                DispatchEvent("GemMallEvent_RefreshPendingOrderData");
                DispatchEvent("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem");
            }
            else
            {
                DispatchEvent("GemMallEvent_UseOrderResult", (UseOrderResult)msg.Result);
            }
        }

        /// <summary>
        /// 处理实物订单回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResProcessRealObjOrderHandler(S2C11309 msg)
        {
            // Follows the same success and failure flow as the phone-charge handler; only the
            // message type differs.
            if (msg.Result == 0)
            {
                TipsHelper.PopBox("提示", "订单提交受理成功");
                GemMallCache.PendingOrderList = msg.OrderInfo;
                if (msg.OrderInfo.Count > 0)
                {
                    DispatchEvent("GemMallEvent_NewPendingOrder", true);
                }
                else
                {
                    DispatchEvent("GemMallEvent_NewPendingOrder", false);
                }
                DispatchEvent("GemMallEvent_RefreshPendingOrderData");
                DispatchEvent("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem");
            }
            else
            {
                DispatchEvent("GemMallEvent_UseOrderResult", (UseOrderResult)msg.Result);
            }
        }

        /// <summary>
        /// 新增地址回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResAddNewAddressHandler(S2C11306 msg)
        {
            // The failure code is dispatched first, but the address list is replaced and refreshed
            // on both outcomes, so the view always ends up showing the server's list.
            if (msg.Result != 0)
            {
                DispatchEvent("GemMallEvent_AddAddressResult", (AddAddressResult)msg.Result);
            }
            GemMallCache.AddressList = msg.AdrInfo;
            DispatchEvent("GemMallEvent_RefreshAddressData");
        }

        /// <summary>
        /// 删除地址回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResDelAddressHandler(S2C11307 msg)
        {
            // As with adding, the list is refreshed after the failure event, whatever the result.
            if (msg.Result != 0)
            {
                DispatchEvent("GemMallEvent_DelAddressResult", (DelAddressResult)msg.Result);
            }
            GemMallCache.AddressList = msg.AdrInfo;
            DispatchEvent("GemMallEvent_RefreshAddressData");
        }

        /// <summary>
        /// 请求地址信息回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResGetAddressInfoHandler(S2C11308 msg)
        {
            // In this message the field named Result carries the address list itself, not a status
            // code.
            GemMallCache.AddressList = msg.Result;
            DispatchEvent("GemMallEvent_RefreshAddressData");
        }

        /// <summary>
        /// 进入个人订单回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResEnterMyOrderHandler(S2C11310 msg)
        {
            // The personal order list is replaced, not merged.
            GemMallCache.OrderList = msg.OrderInfo;
            DispatchEvent("GemMallEvent_RefreshOrderData");
        }

        /// <summary>
        /// 进入历史订单回调
        /// </summary>
        /// <param name="msg"></param>
        private void ResEnterHistoryOrderUIHandler(S2C11311 msg)
        {

            // The page index passed on is always 0, and the cached history is replaced rather than
            // appended; this fits the request, which always asks from Index 0.
            int nextPageIndex = 0;
            GemMallCache.HistoryList = msg.ExchangeInfo;
            DispatchEvent("GemMallEvent_RefreshHistoryOrderData", nextPageIndex);
        }

        /// <summary>
        /// 兑换金币回调
        /// </summary>
        /// <param name="obj"></param>
        private void ResExchangeGoldHandler(S2C11314 obj)
        {
            if (obj.Result == 0)
            {
                // The difference is taken before SetGold, using the locally held GameMgr.gold; for
                // example, a server value of 1500 against a local 1200 shows 300.
                int addGold = obj.Gold - GameMgr.gold;
                // Gold and gems are both set to the server's absolute values, not adjusted by
                // deltas.
                ItemModule.Inst.SetGold(obj.Gold, "兑换金币");
                ItemModule.Inst.SetGem(obj.Gem, "兑换金币");
                HintModule.Inst.ShowRewardResultsPanel(addGold.ToString(), 0);
            }
            else
            {
                // Every nonzero result shows the same fixed tip, whatever the code.
                TipsHelper.PopTips("可兑换奖章不足", null);
            }
        }
        #endregion

        #region 响应前端请求
        /// <summary>
        /// 进入商城请求
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqEnterGemMallHandler(CallbackVo callbackVo)
        {
            // The CallbackVo is never read, which is why EnterGemMall can call this with null.
            var req = new C2S11300();
            SendMsg(req);
        }

        /// <summary>
        /// 兑换物品请求
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqExchangeGoodHandler(CallbackVo callbackVo)
        {
            int goodsId;
            string pwd;
            // The caller must pass the goods id first and the password second.
            callbackVo.GetParams(out goodsId, out pwd);
            var req = new C2S11301();
            req.GoodsId = goodsId;
            req.Pwd = pwd;
            SendMsg(req);
        }

        /// <summary>
        /// 进入订单界面请求
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqEnterPendingOrderHandler(CallbackVo callbackVo)
        {
            var req = new C2S11303();
            SendMsg(req);
        }

        /// <summary>
        /// 执行订单请求
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqProcessOrderHandler(CallbackVo callbackVo)
        {
            int orderId, type, adrId;
            string mobilePhone;
            // Parameters are read as type, orderId, phone, adrId, which is not the order the
            // variables are declared in; callers must supply all four even when their type ignores
            // some of them.
            callbackVo.GetParams(out type, out orderId, out mobilePhone, out adrId);
            MessageBase msg = null;
            // Type 1 or 4 sends C2S11304 with only the order id, type 2 sends C2S11305 with the
            // phone number, and type 3 sends C2S11309 with the address id.
            if (type == 1 || type == 4)
            {
                var m = new C2S11304();
                msg = m;
                m.OrderId = orderId;
            }
            else if (type == 2)
            {
                var m = new C2S11305();
                msg = m;
                m.OrderId = orderId;
                m.PhoneNum = mobilePhone;
            }
            else if (type == 3)
            {
                var m = new C2S11309();
                msg = m;
                m.OrderId = orderId;
                m.AdrId = adrId;
            }
            // Any other type leaves msg null, so nothing is sent and no reply will arrive.
            if (msg != null)
            {
                SendMsg(msg);
            }
        }

        /// <summary>
        /// 新增地址请求
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqAddNewAddressHandler(CallbackVo callbackVo)
        {
            AddressInfo addressInfo;
            callbackVo.GetParams(out addressInfo);
            var req = new C2S11306();
            // The request field is a list, so the single address is wrapped as a one-element list.
            var addressList = new List<AddressInfo>();
            addressList.Add(addressInfo);
            req.AdrInfo = addressList;
            SendMsg(req);
        }

        /// <summary>
        /// 删除地址请求
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqDelAddressHandler(CallbackVo callbackVo)
        {
            int index;
            // The value read into index is sent unchanged as AdrId.
            callbackVo.GetParams(out index);
            var req = new C2S11307();
            req.AdrId = index;
            SendMsg(req);
        }

        /// <summary>
        /// 请求地址
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqGetAddressHandler(CallbackVo callbackVo)
        {
            var req = new C2S11308();
            SendMsg(req);
        }

        /// <summary>
        /// 请求个人订单
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqEnterMyOrderHandler(CallbackVo callbackVo)
        {
            var req = new C2S11310();
            SendMsg(req);
        }

        /// <summary>
        /// 进入历史订单界面请求
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqEnterHistoryOrderUIHandler(CallbackVo callbackVo)
        {
            int type;
            callbackVo.GetParams(out type);
            var req = new C2S11311();
            req.Type = type;
            // Each request starts at Index 0 and asks for 40 entries; nothing in this module sends
            // a later Index.
            req.Index = 0;
            req.Count = 40;
            SendMsg(req);
        }

        /// <summary>
        /// 兑换金币请求回调
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqExchangeGoldHandler(CallbackVo callbackVo)
        {
            int gem;
            // The single parameter is the gem amount to spend on the exchange.
            callbackVo.GetParams(out gem);
            var req = new C2S11314();
            req.Gem = gem;
            SendMsg(req);
        }
        #endregion

        /// <summary>
        /// 打开商城
        /// </summary>
        public void EnterGemMall()
        {
            // The request goes out first, but the panel opens immediately without waiting; its
            // goods appear once S2C11300 arrives and GemMallEvent_RefreshGoodsData is dispatched.
            ReqEnterGemMallHandler(null);
            this.OpenPanel("GemMallPanel");
        }
    }
}
