/*
 * Runs the shop and in-app purchase flow. The shop config is requested with the cached version,
 * and the reply is loaded into the buy cache before a notify is sent. A purchase goes through Buy,
 * which throttles repeat calls, keeps one pending result and one callback, and sends a
 * channel-specific order message. The purchase response fills in that pending result, updates
 * gold, diamonds, horns and newbie-gift state, shows reward panels, and then runs DoBuyCallback to
 * deliver and clear the pending state. ChangeNetworkState pauses the heartbeat, AFK checks and
 * battle pausing while a payment is in progress.
 */
using System;
using PureMVC.Interfaces;
using Common.Utils;
using Managers;
using Table;
using Data;
using Data.Cache;
using Data.Model.Activities;
using UnityEngine;
using Protocol.Common;
using Protocol.Shop;
using Core;
using Core.Module;
using Core.Utils;
using Core.Module.EventDispatch;
using Data.Model.Buy;
using Data.Model.Hint;
using Data.Model.Role;
using Data.Model.User;
using Enums;
using Helpers;
using Module.Hint;
using Module.Item;
using Core.Panel;
using Module.Buy.Event;
using Module.Buy.View;
using UIBase.Buy;

namespace Module.Buy
{
    /// <summary>
    /// A global module, so its pending purchase state persists while panels open and close.
    /// </summary>
    public class BuyModule : BaseModule<BuyModule>
    {
        #region 属性

        /// <summary>
        /// Shared cache from AppCache; it holds shop config, version and the black-gold flag.
        /// </summary>
        private BuyCache mCache;

        /// <summary>
        /// Read from PanelMgr on every access rather than tracked, so it reflects panels closed by
        /// other code.
        /// </summary>
        private bool mMallIsOpen { get { return PanelMgr.Inst.IsOpenPanelByName("BuyPanel"); } }

        /// <summary>
        /// Incremented on each accepted Buy. It starts at 0 and OnDispose_Buy sets it to 1.
        /// </summary>
        private uint mBuyIdCount;

        /// <summary>
        /// Realtime deadline before which a new Buy is rejected. It is reset to 0 whenever a
        /// response arrives or a callback is delivered.
        /// </summary>
        private float mCurButTimeout;

        /// <summary>
        /// The single outstanding purchase. At most one exists at a time, and the response handler
        /// writes into it.
        /// </summary>
        private BuyResultVo mNextBuyResultVo;

        private Action<BuyResultVo> mBuyCallback;

        #endregion

        #region 生命周期

        protected override string GetId()
        {
            return "Buy";
        }

        protected override bool IsGlobalModule()
        {
            return true;
        }

        protected override void OnInit()
        {
            mCache = AppCache.BuyCache;
            BuyBinder.BindAll();

            RegisterPanel<BuyPanel>("Buy.BuyPanel", "ui://cxw4ciopv74gl", LayerType.Panel);
            AddMsgListener<S2C10600>(ResEnterShopHandler);

            AddEventListener(BuyEvent.ReqShopData, ReqEnterShopHandler);
            OnInit_Buy();
        }

        protected override void OnDispose()
        {
            OnDispose_Buy();
        }

        #endregion

        #region 请求服务器

        private void ResEnterShopHandler(S2C10600 msg)
        {
            // Only the exact value 1 marks a black-gold player. Any other value clears the flag.
            mCache.IsBlackGoldPlayer = msg.BlackGold == 1;
            mCache.ShopVersion = msg.Version;
            mCache.LoadShopCfgFromServer(msg.ShopDataSet);
            SendNotify("BuyNotify_UpdateShopDataSet");
        }

        private void ReqEnterShopHandler(CallbackVo callbackVo)
        {
            ReqShopCfg();
        }

        public void ReqShopCfg()
        {
            C2S10600 msg = new C2S10600();
            // Sends back the version stored from the last S2C10600 reply.
            msg.Version = mCache.ShopVersion;
            SendMsg(msg);
        }

        #endregion

        #region 界面

        //打开商城
        public void ShowMallPanel(ShopTypes type = ShopTypes.SLT_Gold)
        {
            if (mMallIsOpen) return;

            OpenPanel("BuyPanel", type);
        }

        //关闭商城
        public void CloseMallPanel()
        {
            // Closes the panel through an event rather than directly. It does nothing when the
            // panel is not open.
            if (mMallIsOpen)
                DispatchEvent(BuyEvent.CloseMallPanel);
        }


        #region 购买

        public void SetBuyBtnEnabled(bool bEnabled)
        {
            Debug.Log("BuyModule_API==>SetBuyBtnEnabled:" + bEnabled);

            // Inverted: disabling the buy button (false) stops the network checks (isStop true),
            // and enabling it restores them.
            ChangeNetworkState(!bEnabled);
            SendNotify("MallNotify_SetBuyBtnEnabled", bEnabled);
        }

        public uint Buy(int id, int param = -1, Action<BuyResultVo> callback = null, object attData = null)
        {
            float curTime = Time.realtimeSinceStartup;
            // Example: a Buy at t=10 sets the deadline to 13, so a call at t=12 gets the tip and
            // returns 0, while a call at t=13.5 goes through.
            if (curTime < mCurButTimeout)
            {
                TipsHelper.PopTips("服务器正在处理定单，请稍后再试");
                return 0;
            }
            else
            {
                mCurButTimeout = curTime + 3f;
            }

            BuyResultVo resultVo = mNextBuyResultVo;
            // A previous purchase still waiting for its response is finished as Timeout first. Its
            // callback fires before the new one replaces it.
            if (resultVo != null)
            {
                resultVo.Result = BuyResultType.Timeout;
                DoBuyCallback();
            }

            resultVo = new BuyResultVo();
            resultVo.BuyId = mBuyIdCount++;
            resultVo.AttachData = attData;
            mNextBuyResultVo = resultVo;
            // Replaces any stored callback. Only the latest caller is notified.
            mBuyCallback = callback;

            // param is not forwarded. The order message is chosen by which SDK is active.
            BuyByAndroid(id);
            return resultVo.BuyId;
        }

        public void OnInit_Buy()
        {
            AddMsgListener<S2C10616>(BuyReponseHandler);
        }

        public void OnDispose_Buy()
        {
            mNextBuyResultVo = null;
            mCurButTimeout = 0;
            mBuyIdCount = 1;
            mBuyCallback = null;
        }

        /**@brief 界面关闭时取消它的购买回调 */
        public void ClearBuyCallback(Action<BuyResultVo> callback)
        {
            // Matches by delegate reference, so a panel only clears its own callback. The pending
            // result stays, and a later response completes without notifying anyone.
            if (mBuyCallback == callback)
            {
                mBuyCallback = null;
            }
        }

        private void BuyReponseHandler(S2C10616 revMsg)
        {
            // Clears the throttle at once so a new Buy is allowed after any response.
            mCurButTimeout = 0;

            BuyResultVo resultVo = mNextBuyResultVo;
            resultVo.GoodsId = revMsg.GoodsId;
            resultVo.Sort = revMsg.Sort;
            // Integer division keeps the hundreds. Example: Sort 305 gives SortType 3.
            resultVo.SortType = revMsg.Sort / 100;

            string msgStr = null;
            int addHorn;
            NewbieGiftVo newbieGift;

            int dTemp;
            if (revMsg.Result == 0)
            {
                resultVo.Result = BuyResultType.Success;

                #region 解包(注意只适用于物品的购买,现在钻石购买结果通过Currency-info提取)
                int length = revMsg.CurrencyInfo.Count;
                for (int i = 0; i < length; i++)
                {
                    CurrencyInfo info = revMsg.CurrencyInfo[i];
                    // Types outside the AwardItems array are logged and skipped, so a bad entry
                    // does not abort the unpacking.
                    if (info.Type >= 0 && info.Type < resultVo.AwardItems.Length)
                    {
                        resultVo.AwardItems[info.Type] = info.Count;
                    }
                    else
                    {
                        Debug.LogError("购买返回的物品类型错误:" + info.Type);
                    }
                }
                #endregion

                // Computed before SetGold below updates the local value. Example: local 1000 and
                // server 1500 give 500. Moving SetGold above this line would make it 0.
                int goldNum = revMsg.UserGold - GameMgr.gold;

                newbieGift = AppCache.ActivitiesCache.NewbieGift;
                // Any other purchase starts the newbie-gift countdown if the gift is unbought and
                // no countdown is running (-1 or less). It is set to 432000 and the start time is
                // recorded.
                if (resultVo.SortType != BuyType.NewbieGift && !newbieGift.IsBought
                    && newbieGift.CountDownTime <= -1f)
                {
                    newbieGift.CountDownTime = 432000;
                    newbieGift.OnGetCDTime = Time.realtimeSinceStartup;
                }

                switch (resultVo.SortType)
                {
                    case BuyType.Gold:
                    {
                        msgStr = "购买金币";
                        HintModule.Inst.ShowRewardResultsPanel(goldNum.ToString(), 0);
                        break;
                    }
                    case BuyType.Diamond:
                    {
                        msgStr = "购买钻石";
                        // Diamonds come from the unpacked currency info and are added to the local
                        // total, not overwritten.
                        dTemp = resultVo.GetAwardItem(CurrencyInfoType.Diamond);
                        ItemModule.Inst.SetDiamond(GameMgr.diamond + dTemp);
                        HintModule.Inst.ShowRewardResultsPanel(dTemp.ToString(), 1);
                        Debug.Log("购买钻石完成");
                        break;
                    }
                    case BuyType.MonthCard:
                    {
                        msgStr = "购买会员礼包";
                        HintModule.Inst.ShowRewardResultsPanel(goldNum.ToString(), 0);
                        break;
                    }
                    case BuyType.NewbieGift:
                    {
                        msgStr = "购买新手礼包";
                        newbieGift.IsBought = true;
                        HintModule.Inst.ShowPaySuccessPanel(0, goldNum.ToString());
                        break;
                    }
                    case BuyType.Horn:
                    {
                        msgStr = "购买喇叭";
                        addHorn = resultVo.GetAwardItem(CurrencyInfoType.Horn);
                        // The clamp only affects the displayed number. HornNum is still increased
                        // by the raw award value.
                        if (addHorn < 0)
                        {
                            addHorn = 0;
                        }
                        UserCache.Inst.HornNum += resultVo.GetAwardItem(CurrencyInfoType.Horn);
                        HintModule.Inst.ShowRewardResultsPanel(addHorn.ToString(), 2);
                        Debug.Log("购买喇叭完成");
                        break;
                    }
                    default:
                    {
                        msgStr = "购买商品, Sort=" + revMsg.Sort;
                        break;
                    }
                }

                Debug.Log(msgStr);

                // Runs for every successful SortType, so gold always matches the server's UserGold
                // afterwards.
                ItemModule.Inst.SetGold(revMsg.UserGold, "购买物品");

                DoBuyCallback();
            }
            else
            {
                // Shows both the Sort and the server's result code in the failure tip.
                TipsHelper.PopTips(string.Format("支付失败({0})：{1}", revMsg.Sort, revMsg.Result));
                resultVo.Result = BuyResultType.Fail;
                DoBuyCallback();
            }
        }

        #endregion

        /**@brief 执行购买回调 */
        private void DoBuyCallback()
        {
            // Also cleared here because the Timeout path in Buy reaches this without a server
            // response.
            mCurButTimeout = 0;

            BuyResultVo resultVo = mNextBuyResultVo;
            if (resultVo == null)
            {
                Debug.LogError("result == null");
                mBuyCallback = null;
                return;
            }

            if (mBuyCallback != null)
            {
                // 调用回调
                try
                {
                    mBuyCallback(resultVo);
                }
                catch (Exception e)
                {
                    Debug.LogError("购买回调错误:" + e);
                }
            }

            mNextBuyResultVo = null;
            mBuyCallback = null;
        }


        /**
         * pc端购买请求
         */
        private void BuyByPc(int id)
        {
            C2S10604 msg = new C2S10604();

            msg.Id = id.ToString();

            NetMgr.Inst.SendMsg(msg);
        }

        /**@brief 向服务器发送购买请求 */
        private void BuyByAndroid(int id)
        {
            // The checks run in order: the TypeSDK channel first, then the Tencent SDK, and
            // otherwise the same C2S10604 message that BuyByPc sends.
            if (TypeSDKModule.Inst.UseSDK)
            {
                C2S10606 msg = new C2S10606();
                msg.DeviceId = string.Empty;
                msg.GoodsId = id;
                msg.Source = 0;
                msg.Channel = TypeSDKModule.Inst.LoginChannel;
                NetMgr.Inst.SendMsg(msg);
            }
            else if (TencentSDK.Inst.UseSDK)
            {
                Debug.LogError("请求应用宝订单");

                C2S10615 msg = new C2S10615();
                msg.GoodsId = id;
                msg.DeviceId = string.Empty;
                NetMgr.Inst.SendMsg(msg);
            }
            else
            {
                C2S10604 msg = new C2S10604();
                msg.Id = id.ToString();

                NetMgr.Inst.SendMsg(msg);
            }
        }

        /**@brief 向服务区发送苹果的购买请求 */
        private void BuyByIos(int id,int param = -1)
        {
            // -1 means "not given" and falls back to GameMgr.IappPayStatus.
            if (param == -1)
            {
                param = GameMgr.IappPayStatus;
            }

            if (param == 1)
            {
                // The timeout is cleared because this path opens a panel instead of sending an
                // order, so no response will reset it.
                mCurButTimeout = 0;
                Singleton<PanelMgr>.Inst.OpenPanel("PayApplePanel", id);
            }
            else
            {
                ChangeNetworkState(true);
                MonSingleton<IAPUnityHelper>.Inst.AppleRecharge(id, param);
            }
        }


        /**
         * @brief 改变网络连接状态
         *          
         * @param isStop 连接是否应该停止
         */
        private void ChangeNetworkState(bool isStop)
        {
            // The battle flag is only touched when a Battle singleton exists.
            if (MonSingleton<global::Battle>.IsExist(true))
            {
                MonSingleton<global::Battle>.Inst.ApplePayDontPause = isStop;
            }
            Singleton<GlobalClient>.Inst.showLoading = isStop;
            NetMgr.Inst.StopCheckAfkAndBuff(isStop);
            Singleton<HeartbeatMgr>.Inst.Pause = isStop;
        }

        #endregion


    }
}
