/*
 * Shows the shop panel, whose tab controller picks one of three item lists from the shared buy
 * cache, and sends a purchase through the buy module when a cell's buy button is clicked. OnInit
 * must run before OnOpen because it sets up the close button and the list wrapper that OnOpen and
 * UpdateUi use. OnOpen wires the click and event handlers, selects the tab from the parameters and
 * asks for fresh shop data. Each later data-update event rebuilds the list for the current tab.
 * OnClose ends the statistics event begun in OnOpen.
 */
using System;
using Core;
using Core.Module;
using Core.Utils;
using DG.Tweening;
using Data;
using Data.Model.Achievement;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using Module.Battle;
using Protocol.Common;
using UIBase.Buy;
using UIBase.Common;
using UnityEngine;
using Data.Model.Buy;
using Module.VIP;
using System.Globalization;
using Module.Statistics;
using Module.Common.View;

namespace Module.Buy.View
{
    public class BuyPanel : UIBaseBuyPanel
    {
        private BuyCache mCache;

        private GListExt<ShopData> mGlistExt;

        private GButton mCloseBtn;

        protected override void OnInit()
        {
            mCache = AppCache.BuyCache;
            SetTabBtn(m_btnTabItem);
            var userInfo = m_userInfo as UserInfoTopBar;
            if (userInfo != null)
            {
                userInfo.ShowAddBtn(false);
                mCloseBtn = userInfo.m_btnBack;
            }
            mGlistExt = new GListExt<ShopData>(m_list, ItemRenderer, false, true);
            SetTabBtn(m_btnTabDiamond);
            SetTabBtn(m_btnTabGold);
        }

        private void SetTabBtn(GComponent btn)
        {
            // Only buttons of type UIBaseBtnTab are changed; any other component passed in is
            // ignored.
            if (btn is UIBaseBtnTab) (btn as UIBaseBtnTab).m_cMsg.selectedIndex = 1;
        }

        public override bool OnOpen(params object[] paramList)
        {
            ShopTypes shopTypes;
            MonSingleton<StatisticsModule>.Inst.CustomEventBegin("EnterMall", null);
            // Any non-empty string returned here stops the panel from opening and shows a tip,
            // even though the shop type was already read.
            string param = ParamsHelper.GetParams(paramList, out shopTypes);
            if (!string.IsNullOrEmpty(param))
            {
                TipsHelper.PopTips("商城暂时停止服务，请稍后再试");
                return false;
            }
            // Auto fire is turned off only when a battle module exists, so opening the shop
            // outside battle skips this step.
            if (BattleModule.IsExist())
            {
                MonSingleton<BattleModule>.Inst.SetAutoFire(false);
            }
            mCloseBtn.onClick.Add(ClosePanel);
            m_btnTabDiamond.onClick.Add(OnClickTabBtn);
            m_btnTabGold.onClick.Add(OnClickTabBtn);
            m_btnTabItem.onClick.Add(OnClickTabBtn);
            m_cTab.onChanged.Add(UpdateUi);
            mOwner.AddEventListener("BuyEvent_CloseMallPanel", CloseMallPanelHandler);
            mOwner.AddEventListener("BuyNotify_UpdateShopDataSet", UpdateShopDataSet);
            // The enum value is used directly as the tab index, so shop types must line up with
            // UpdateUi's 0 gold, 1 diamond and 2 item order.
            m_cTab.selectedIndex = (int)shopTypes;
            // Called directly so the list is filled from the cache at once, before the requested
            // shop data arrives through UpdateShopDataSet.
            UpdateUi();
            mOwner.DispatchEvent("BuyEvent_ReqShopData");
            return true;
        }

        private void UpdateShopDataSet(CallbackVo callbackVo)
        {
            UpdateUi();
        }

        protected override void OnClose()
        {
            MonSingleton<BuyModule>.Inst.ClearBuyCallback(BuyHandler);
            if (VIPModule.IsExist())
            {
                MonSingleton<VIPModule>.Inst.BackVipPanel(true);
            }
            MonSingleton<StatisticsModule>.Inst.CustomEventEnd("EnterMall");
        }

        private void ItemRenderer(int index, ShopData itemData, GObject item, bool isSelect)
        {
            var cell = item as UIBaseBuyCurrency;
            if (itemData == null) return;
            if (cell == null) return;
            // Black-gold goods are hidden rather than removed for players without the flag, so the
            // cell keeps its place in the list.
            if (itemData.IsBlackGold && !mCache.IsBlackGoldPlayer)
            {
                cell.visible = false;
                return;
            }
            cell.visible = true;
            // Invariant culture keeps the decimal separator the same whatever the device locale
            // is, for example 6.5 and not 6,5.
            cell.m_txtRmb.text = itemData.cost.ToString(CultureInfo.InvariantCulture);
            switch (itemData.Type)
            {
                case 0:
                    cell.m_txtAmount.text = itemData.note;
                    cell.m_icon.url = ItemHelper.GetUiIconUrl(itemData.sprite);
                    // Only the cell at index 7 of a type-0 list shows its cost cut to a whole
                    // number, so 12.9 would appear as 12.
                    if (index == 7)
                    {
                        cell.m_txtRmb.text = ((int)itemData.cost).ToString();
                    }
                    break;
                case 4:
                    cell.m_txtAmount.text = itemData.desc;
                    cell.m_icon.url = ItemHelper.GetUiIconUrl(itemData.sprite);
                    break;
                case 5:
                    cell.m_txtAmount.text = "钻石 " + itemData.item;
                    cell.m_icon.url = ItemHelper.GetUiIconUrl(itemData.sprite);
                    break;
            }
            cell.m_btnBuy.data = itemData;
            cell.m_btnBuy.onClick.Add(OnClickBuyGood);
        }

        private void CloseMallPanelHandler(CallbackVo callbackVo)
        {
            Close();
        }

        private void ClosePanel()
        {
            AudioMgr.GetInstance().PlaySound("cancel");
            Close();
        }

        private void OnClickTabBtn()
        {
            AudioMgr.GetInstance().PlaySound("button");
        }

        private void UpdateUi()
        {
            // Any index other than 0, 1 or 2 leaves the previous data in place, but the list still
            // scrolls back to the top.
            if (m_cTab.selectedIndex == 0)
                mGlistExt.Data = mCache.GoldShopCfgs;
            else if (m_cTab.selectedIndex == 1)
                mGlistExt.Data = mCache.DiamondShopCfgs;
            else if(m_cTab.selectedIndex == 2)
                mGlistExt.Data = mCache.ItemShopCfgs;
            m_list.ScrollToView(0);
        }

        private void OnClickBuyGood(EventContext context)
        {
            ShopData sd;
            AudioMgr.GetInstance().PlaySound("button");
            // If the button carries no ShopData, a tip with an error code is shown and no purchase
            // is sent.
            if (!context.GetSenderData(out sd))
            {
                TipsHelper.PopTips("购买失败, ErrCode=8001");
                return;
            }
            // The BuyHandler passed here is the same callback that OnClose clears from the buy
            // module.
            MonSingleton<BuyModule>.Inst.Buy(sd.id, -1, BuyHandler);
        }

        private void BuyHandler(BuyResultVo result)
        {
        }
    }
}
