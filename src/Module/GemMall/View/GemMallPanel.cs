/*
 * Runs the gem mall screen. It has four tab pages: goods to exchange, pending orders, my orders
 * and exchange history. Each page is a virtual list whose rows are drawn from lists held by
 * AppCache.GemMallCache. OnInit caches the generated child widgets and binds the item renderers
 * once. OnOpen refuses to open while the cache reports the mall closed; otherwise it subscribes to
 * the tab controllers and owner events and loads the goods, and OnClose removes exactly that set.
 * Tab changes only dispatch owner events; the data arrives later through refresh events, whose
 * handlers swap in cache lists and set numItems so the renderers redraw.
 */
using Core;
using Core.Module;
using System.Collections.Generic;
using UIBase.Common;
using UIBase.GemMall;
using FairyGUI;
using Protocol.Common;
using Logger;
using Module.Battle;
using Module.Statistics;
using Module.VIP;
using UnityEngine;
using System;
using Data;
using Data.Model.Vip;
namespace Module.GemMall.View
{
    public class GemMallPanel : UIBaseGemMallPanel
    {
        private GList mGListGood;
        private GList mGListPending;
        private GList mGListOrder;
        private GList mGListHistory;

        /// <summary>
        /// Typed views of the four tab buttons; their m_cMsg controller switches a per-tab state
        /// that OnInit, OnOpen and NewPendingOrderHandler set.
        /// </summary>
        private UIBaseBtnTab mBtnTabMall;
        private UIBaseBtnTab mBtnTabPending;   
        private UIBaseBtnTab mBtnTabOrder;
        private UIBaseBtnTab mBtnTabHistory;           
        /// <summary>
        /// mCTab picks the page (0 to 3, as handled in OnChangeMainTab); mCSubTab picks the history
        /// request, mapping index 0 to argument 1 and index 1 to argument 2.
        /// </summary>
        private Controller mCTab;
        private Controller mCSubTab;

        /// <summary>
        /// Data sources for the virtual lists, read by index in the renderers; mGoodList may be the
        /// cache's own list or a filtered copy made in UpdateGoods.
        /// </summary>
        private List<GoodsInfo> mGoodList;
        private List<PendingOrderInfo> mPendingList;
        private List<OrderInfo> mOrderList;
        private List<ExchangeInfo> mHistoryList;

        private Common.View.UserInfoTopBar mBanner;

        protected override void OnInit()
        {
            mBtnTabMall = m_btnTabMall as UIBaseBtnTab;
            mBtnTabPending = m_btnTabPending as UIBaseBtnTab;
            mBtnTabOrder = m_btnTabOrder as UIBaseBtnTab;
            mBtnTabHistory = m_btnTabHistory as UIBaseBtnTab;
           
            // Every tab except pending starts in m_cMsg state 1 for good; the pending tab is reset
            // to 1 on each open and toggled later by NewPendingOrderHandler.
            mBtnTabMall.m_cMsg.selectedIndex = 1;           
            mBtnTabOrder.m_cMsg.selectedIndex = 1;
            mBtnTabHistory.m_cMsg.selectedIndex = 1;

            mGListGood = m_lstGoods;
            // Virtual lists create rows only for visible indexes and call the renderer for each,
            // so rows are reused and each renderer must fully redraw the fields it sets.
            mGListGood.SetVirtual();                         
            mGListGood.itemRenderer = GoodItemRenderer;
            mGListPending = m_lstPengdings;
            mGListPending.SetVirtual();
            mGListPending.itemRenderer = PendingItemRenderer;
            mGListOrder = m_lstOrders;
            mGListOrder.SetVirtual();
            mGListOrder.itemRenderer = OrderItemRenderer;
            mGListHistory = m_lstHistorys;
            mGListHistory.SetVirtual();
            mGListHistory.itemRenderer = HistoryItemRenderer;
            mCTab = m_cTab;   
            mCSubTab = m_cSubTab;         
            mBanner = (Common.View.UserInfoTopBar)m_banner;
        }

        public override bool OnOpen(object[] paramList)
        {
            // Returning false keeps the panel from opening, so no listeners are added and OnClose
            // has nothing to undo.
            if (!AppCache.GemMallCache.CanOpen)
            {
                return false;
            }

            // Auto-fire is switched off only when a battle module already exists; IsExist is asked
            // not to create one.
            if (MonSingleton<BattleModule>.IsExist(false, true))
            {
                MonSingleton<BattleModule>.Inst.SetAutoFire(false);
            }
            // Paired with CustomEventEnd in OnClose, so the statistics event spans the time the
            // panel is open.
            MonSingleton<StatisticsModule>.Inst.CustomEventBegin("EnterGemMall", null);

            SetSize(GRoot.inst.width, GRoot.inst.height);
            mBanner.m_btnBack.onClick.Add(ClosePanel);
            // Listeners are added before selectedIndex is reset below, so resetting from another
            // tab to 0 can already fire OnChangeMainTab and dispatch the enter-mall event.
            mCTab.onChanged.Add(OnChangeMainTab);
            mCSubTab.onChanged.Add(OnChangeSubTab);
            mBanner.ShowAddBtn(false);
            mCTab.selectedIndex = 0;
            mBtnTabPending.m_cMsg.selectedIndex = 1;
            // Clearing every list drops rows left from a previous opening; only goods are reloaded
            // here, and the other lists stay empty until their refresh events arrive.
            mGListGood.numItems = 0;
            mGListPending.numItems = 0;            
            mGListOrder.numItems = 0;
            mGListHistory.numItems = 0;
            UpdateGoods();

            // Each listener added here has a matching RemoveEventListener in OnClose; a new
            // subscription needs both halves or a handler outlives the panel.
            mOwner.AddEventListener("GemMallEvent_RefreshGoodsData", RefreshGoodsDataHandler);
            mOwner.AddEventListener("GemMallEvent_NewPendingOrder", NewPendingOrderHandler);
            mOwner.AddEventListener("GemMallEvent_RefreshPendingOrderData", RefreshPendingOrderDataHandler);
            mOwner.AddEventListener("GemMallEvent_RefreshOrderData", RefreshOrderDataHandler);
            mOwner.AddEventListener("GemMallEvent_RefreshHistoryOrderData", RefreshHistoryOrderDataHandler);
            mOwner.AddEventListener("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem", SuccessAndRefreshGemHandler);
            mOwner.AddEventListener("CommonNotify_UpdateSwitch", UpdateSwitchHandler);
            return true;
        }

        /// <summary>
        /// Reacts to a switch update: the panel closes if the mall may no longer open; otherwise
        /// the goods are filtered again, because UpdateGoods depends on WarheadCache.IsOpen, which
        /// the update may have changed.
        /// </summary>
        void UpdateSwitchHandler(CallbackVo callbackVo)
        {
            if (!AppCache.GemMallCache.CanOpen)
            {
                Close();
                return;
            }

            UpdateGoods();
        }

        protected override void OnClose()
        {
            // On close, control goes back to the VIP panel only when the VIP module exists and VIP
            // is open.
            if (MonSingleton<VIPModule>.IsExist(false, true) && Singleton<VipCache>.Inst.IsVipOpen)
            {
                MonSingleton<VIPModule>.Inst.BackVipPanel(true);
            }
            MonSingleton<StatisticsModule>.Inst.CustomEventEnd("EnterGemMall");
            mBanner.m_btnBack.onClick.Remove(ClosePanel);
            mCTab.onChanged.Remove(OnChangeMainTab);
            mCSubTab.onChanged.Remove(OnChangeSubTab);
            mOwner.RemoveEventListener("GemMallEvent_RefreshGoodsData", RefreshGoodsDataHandler);
            mOwner.RemoveEventListener("GemMallEvent_NewPendingOrder", NewPendingOrderHandler);
            mOwner.RemoveEventListener("GemMallEvent_RefreshPendingOrderData", RefreshPendingOrderDataHandler);
            mOwner.RemoveEventListener("GemMallEvent_RefreshOrderData", RefreshOrderDataHandler);
            mOwner.RemoveEventListener("GemMallEvent_RefreshHistoryOrderData", RefreshHistoryOrderDataHandler);
            mOwner.RemoveEventListener("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem", SuccessAndRefreshGemHandler);
            mOwner.RemoveEventListener("CommonNotify_UpdateSwitch", UpdateSwitchHandler);
        }

        /// <summary>
        /// Draws one goods row; the bounds check guards against numItems and mGoodList going out of
        /// step.
        /// </summary>
        private void GoodItemRenderer(int index, GObject item)
        {
            GoodsInfo good;
            if (index >= mGoodList.Count)                
                return;                

            good = mGoodList[index];
            UIBaseGoods goods = item as UIBaseGoods;
            if (good == null)
                return;
            if (goods == null)
                return;

            goods.GetChild("n23").visible = false;            
            goods.m_txtLimit.visible = false;
            goods.m_txtName.text = good.Name;
            goods.m_texIcon.url = good.Icon.ToString();

            // Stock chooses the row state: above 10 gives state 0, 1 to 10 gives state 1, and 0 or
            // less gives state 2 with the button disabled. For example, stock 10 shows state 1 and
            // stock 11 shows state 0.
            if (good.Stock > 0)                                      
            {
                if (good.Stock > 10)
                {                        
                    goods.m_c1.selectedIndex = 0;
                }
                else
                {
                    goods.m_c1.selectedIndex = 1;
                }
                goods.m_btn.enabled = true;
            }
            else
            {
                goods.m_c1.selectedIndex = 2;
                goods.m_btn.enabled = false;
            }
            goods.m_btn.title = good.Price.ToString();                
            // The button carries the GoodsInfo, which OnExchangeGood passes on to ExchangePanel.
            goods.m_btn.data = good;
            goods.m_btn.onClick.Add(OnExchangeGood);      
        }       

        /// <summary>
        /// Draws one pending order; the button's data holds the PendingOrderInfo that
        /// OnProcessOrder reads back.
        /// </summary>
        private void PendingItemRenderer(int index, GObject item)
        {
            PendingOrderInfo pendingInfo;
            UIBaseGoods2 pending = item as UIBaseGoods2;
            if (pending == null)            
                return;

            if (index >= mPendingList.Count)            
                return;            

            pendingInfo = mPendingList[index];
            if (pendingInfo == null)
                return; 

            pending.m_btn.onClick.Add(OnProcessOrder);
            pending.m_btn.data = pendingInfo;                
            pending.m_texIcon.url = pendingInfo.Icon.ToString();
            pending.m_txtName.text = pendingInfo.Name;                                                                     
        }

        /// <summary>
        /// Draws one order row. The exchange time goes through TimeHelper.GetTime and is shown as
        /// year.month.day.
        /// </summary>
        private void OrderItemRenderer(int index, GObject item)
        {
            OrderInfo orderInfo;
            UIBaseMyOrderParts order = item as UIBaseMyOrderParts;
            if (order == null)            
                return;            

            if (index >= mOrderList.Count)
                return;

            orderInfo = mOrderList[index];
            if (orderInfo == null)
                return;

            order.m_txtOrderId.text = orderInfo.OrderId.ToString();
            order.m_txtName.text = orderInfo.Name;
            order.m_txtDate.text = Helpers.TimeHelper.GetTime(orderInfo.ExchangeTime).ToString("yyyy.MM.dd");
            // Status 0, 1 and 2 each map to a fixed label; any other value leaves the state text
            // as it already was.
            if (orderInfo.Ststus == 0)
                order.m_txtState.text = "未处理";
            else if (orderInfo.Ststus == 1)
                order.m_txtState.text = "受理中";
            else if (orderInfo.Ststus == 2)
                order.m_txtState.text = "已处理";
        }

        /// <summary>
        /// Draws one exchange-history row with name, date, count and account.
        /// </summary>
        private void HistoryItemRenderer(int index, GObject item)
        {
            ExchangeInfo historyInfo;
            UIBaseMyOrderParts2 history = item as UIBaseMyOrderParts2;
            if (history == null)            
                return;            

            if (index >= mHistoryList.Count)
                return;

            historyInfo = mHistoryList[index];
            if (historyInfo == null)
                return;

            history.m_txtName.text = historyInfo.Name;
            history.m_txtDate.text = Helpers.TimeHelper.GetTime(historyInfo.ExchangeTime).ToString("yyyy.MM.dd");
            history.m_txtCount.text = historyInfo.Count.ToString();
            history.m_txtAccountName.text = historyInfo.Account;                            
        }

        private void RefreshGoodsDataHandler(CallbackVo callbackVo)
        {
            UpdateGoods();            
        }

        /// <summary>
        /// The event's boolean sets the pending tab's m_cMsg: true selects state 0, false returns
        /// it to state 1, the state the other tabs keep.
        /// </summary>
        private void NewPendingOrderHandler(CallbackVo callbackVo)
        {            
            bool boo;
            callbackVo.GetParams(out boo);
            if (boo)
            {
                mBtnTabPending.m_cMsg.selectedIndex = 0;
            }
            else
            {
                mBtnTabPending.m_cMsg.selectedIndex = 1;
            }            
        }

        /// <summary>
        /// These refresh handlers take the cache's list object itself and size the virtual list to
        /// it, so the rows show whatever that list holds when they are drawn.
        /// </summary>
        private void RefreshPendingOrderDataHandler(CallbackVo callbackVo)
        {            
            mPendingList = AppCache.GemMallCache.PendingOrderList;
            mGListPending.numItems = mPendingList.Count;
        }

        private void RefreshOrderDataHandler(CallbackVo callbackVo)
        {            
            mOrderList = AppCache.GemMallCache.OrderList;
            mGListOrder.numItems = mOrderList.Count;
        }

        private void RefreshHistoryOrderDataHandler(CallbackVo callbackVo)
        {
            int page;
            callbackVo.GetParams(out page);
            // The page argument is read from the event, but the list shown is the whole
            // HistoryList from the cache.
            mHistoryList = AppCache.GemMallCache.HistoryList;
            mGListHistory.numItems = mHistoryList.Count;
        }

        private void SuccessAndRefreshGemHandler(CallbackVo callbackVo)
        {
        }

        /// <summary>
        /// Builds mGoodList. When WarheadCache.IsOpen, it uses the cache list as is; otherwise it
        /// copies the list and skips entries of Type 4. For example, types [1, 4, 2] become [1, 2],
        /// and numItems is set to 2.
        /// </summary>
        private void UpdateGoods()
        {
            if (AppCache.WarheadCache.IsOpen)
            {
                mGoodList = AppCache.GemMallCache.GoodList;
            }
            else
            {
                List<GoodsInfo> goodList = AppCache.GemMallCache.GoodList;          
                // The copy is pre-sized to the full count, so filtering never makes it grow.
                mGoodList = new List<GoodsInfo>(goodList.Count);
                for (int i = 0; i < goodList.Count; i++)
                {
                    var goodInfo = goodList[i];
                    if (goodInfo.Type == 4)
                        continue;

                    mGoodList.Add(goodInfo);
                }                
            }
            mGListGood.numItems = mGoodList.Count;     
        }

        private void ClosePanel()
        {
            AudioMgr.GetInstance().PlaySound("cancel");
            Close();
        }
                                        

        /// <summary>
        /// A tab change dispatches an enter event, with the click sound first. The owner loads the
        /// data, which comes back through the refresh handlers.
        /// </summary>
        private void OnChangeMainTab()
        {
            int index;
            AudioMgr.GetInstance().PlaySound("button");
            index = mCTab.selectedIndex;
            switch (index)
            {
                case 0:
                    mOwner.DispatchEvent("GemMallEvent_EnterGemMall", null);
                    break;
                case 1:
                    mOwner.DispatchEvent("GemMallEvent_EnterPendingOrderUI", null);
                    break;
                case 2:
                    mOwner.DispatchEvent("GemMallEvent_EnterMyOrderUI", null);
                    break;
                case 3:
                    // Opening history resets the sub-tab to its first entry and asks for argument
                    // 1, the same request that sub-tab 0 sends.
                    mCSubTab.selectedIndex = 0;
                    mOwner.DispatchEvent("GemMallEvent_EnterHistoryOrderUI", 1);
                    break;
            }            
        }

        /// <summary>
        /// Maps sub-tab index 0 to history argument 1 and index 1 to argument 2; any other index
        /// dispatches nothing.
        /// </summary>
        private void OnChangeSubTab()
        {
            int index;            

            AudioMgr.GetInstance().PlaySound("button");
            index = mCSubTab.selectedIndex;
            if (index == 0)
            {
                mOwner.DispatchEvent("GemMallEvent_EnterHistoryOrderUI", 1);
            }
            else if (index == 1)
            {
                mOwner.DispatchEvent("GemMallEvent_EnterHistoryOrderUI", 2);
            }
        }      

        /// <summary>
        /// Opens ExchangePanel with the clicked button's data, the GoodsInfo set by
        /// GoodItemRenderer.
        /// </summary>
        private void OnExchangeGood(EventContext context)
        {
            AudioMgr.GetInstance().PlaySound("button");         
            GButton btn = context.sender as GButton;
            if (btn == null)
            {
                Debug.LogError("btn == null");
                return;
            }

            mPanelMgr.OpenPanel("ExchangePanel", new object[] { btn.data });
        }

        /// <summary>
        /// Routes a pending order by GoodsType. Type 2 opens the Recharge popup and type 3 opens
        /// the SelectAddr popup, each with the order wrapped in OpenPanelParam. Types 1 and 4 go
        /// straight to the owner, and any other type does nothing.
        /// </summary>
        private void OnProcessOrder(EventContext context)
        {
            AudioMgr.GetInstance().PlaySound("button");
            GButton btn = context.sender as GButton;
            PendingOrderInfo order = btn.data as PendingOrderInfo;
            if (order != null)
            {
                OpenPanelParam param = new OpenPanelParam();
                param.obj = order;
                if (order.GoodsType == 2)
                {
                    //充值
                    mPanelMgr.OpenPanel("PopupPanel", new object[] { GemMallPopType.Recharge, param });
                }
                else if (order.GoodsType == 3)
                {
                    //修改收获地址
                    mPanelMgr.OpenPanel("PopupPanel", new object[] { GemMallPopType.SelectAddr, param });
                }
                else if (order.GoodsType == 4 || order.GoodsType == 1)                                    
                {
                    // The owner event gets goods type, order id, an empty string and 0 as one
                    // object array.
                    mOwner.DispatchEvent("GemMallEvent_ProcessOrder", new object[] { order.GoodsType, order.OrderId, string.Empty, 0 } );                    
                }                     
            }
        }
    }
}
