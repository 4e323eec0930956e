using System;
using Core;
using Core.Module;
using Core.Utils;
using Data;
using Data.Model.Item;
using FairyGUI;
using Helpers;
using Module.Common.View;
using Module.Hint;
using Module.Item.Enum;
using UIBase.Item;
using UnityEngine;

namespace Module.Item.View
{
    /// <summary>
    /// 物品买卖界面：OpenPanel("TradePanel", itemVo, isSell)
    /// </summary>
    public class TradePanel : UIBaseTradePanel
    {
        /// <summary> 一次最多交易的数量 </summary>
        public const int MaxTradeCount = 999;

        private ItemVo mItemVo;
        private bool mIsSell;
        private NumericUpDown mTradeNum;

        protected override void OnInit()
        {
            mTradeNum = new NumericUpDown(m_NumUpDown);
        }

        public override bool OnOpen(params object[] paramList)
        {
            string errorMsg = string.Empty;
            mItemVo = ParamsHelper.TryGetParam(paramList, 0, ref errorMsg, (ItemVo)null);
            mIsSell = ParamsHelper.TryGetParam(paramList, 1, ref errorMsg, false);
            if (mItemVo == null || mItemVo.Cfg == null)
            {
                Debug.LogError("mItemVo == null");
                return false;
            }

            mOwner.AddEventListener("ItemNotify_UpdateItem", UpdateItemHandler);
            m_btnMaxNum.onClick.Add(SetMaxCount);
            mTradeNum.OnChange.Add(UpdatePrice);
            m_btnBuyItem.onClick.Add(OnBuyHandler);
            m_btnSellItem.onClick.Add(OnSellHandler);
            m_btnSellItem_2.onClick.Add(OnSellHandler);
            GObject closeBtn = m_windows.GetChild("closeButton");
            if (closeBtn != null)
            {
                closeBtn.onClick.Add(Close);
            }

            m_ctrlType.selectedIndex = mIsSell ? 1 : 0;
            m_ctrlCoinType.selectedIndex = GetCoinIndex(mIsSell ? mItemVo.Cfg.SellCoinType : mItemVo.Cfg.CoinType);
            m_txtItemName.text = mItemVo.Cfg.name;
            m_Icon.url = ItemHelper.GetUiIconUrl(mItemVo.Cfg.icon);
            UpdateLimit(1);
            return true;
        }

        protected override void OnClose()
        {
            GObject closeBtn = m_windows.GetChild("closeButton");
            if (closeBtn != null)
            {
                closeBtn.onClick.Remove(Close);
            }
            m_btnMaxNum.onClick.Remove(SetMaxCount);
            mTradeNum.OnChange.Remove(UpdatePrice);
            m_btnBuyItem.onClick.Remove(OnBuyHandler);
            m_btnSellItem.onClick.Remove(OnSellHandler);
            m_btnSellItem_2.onClick.Remove(OnSellHandler);
        }

        /// <summary>
        /// 可交易的最大数量：卖出不超过拥有的数量，买入不超过钱够买的数量，都不超过999
        /// </summary>
        public static int GetMaxCount(ItemVo itemVo, bool isSell)
        {
            if (isSell)
            {
                return Math.Max(0, Math.Min(MaxTradeCount, itemVo.Count));
            }
            int price = itemVo.Cfg.price;
            if (price <= 0)
            {
                return MaxTradeCount;
            }
            return Math.Max(0, Math.Min(MaxTradeCount, GetMoney(itemVo.Cfg.CoinType) / price));
        }

        /// <summary>
        /// 总价：买入按买价，卖出按卖价
        /// </summary>
        public static int GetTotalPrice(ItemVo itemVo, bool isSell, int count)
        {
            return count * (isSell ? itemVo.Cfg.SellCoin : itemVo.Cfg.price);
        }

        private static int GetMoney(CoinType coinType)
        {
            switch (coinType)
            {
                case CoinType.Diamond:
                    return GameMgr.diamond;
                case CoinType.Gem:
                    return GameMgr.gem;
                default:
                    return GameMgr.gold;
            }
        }

        //控制器页：0金币 1钻石 2奖章
        private static int GetCoinIndex(CoinType coinType)
        {
            switch (coinType)
            {
                case CoinType.Diamond:
                    return 1;
                case CoinType.Gem:
                    return 2;
                default:
                    return 0;
            }
        }

        private void UpdateItemHandler(CallbackVo callbackVo)
        {
            UpdateLimit(mTradeNum.Value);
        }

        private void UpdateLimit(int count)
        {
            int max = GetMaxCount(mItemVo, mIsSell);
            mTradeNum.Minimum = max > 0 ? 1 : 0;
            mTradeNum.Maximum = max;
            mTradeNum.Value = Math.Max(mTradeNum.Minimum, Math.Min(count, max));
            m_txtCount.text = mItemVo.Count.ToString();
            UpdatePrice();
        }

        private void SetMaxCount()
        {
            mTradeNum.Value = mTradeNum.Maximum;
        }

        private void UpdatePrice()
        {
            m_zuanshiNum.text = GetTotalPrice(mItemVo, mIsSell, mTradeNum.Value).ToString();
        }

        private void OnBuyHandler()
        {
            int count = mTradeNum.Value;
            if (count <= 0 || count > GetMaxCount(mItemVo, false))
            {
                MonSingleton<HintModule>.Inst.ShowGoldShortageTipsPanel(mItemVo.Cfg.CoinType);
                return;
            }
            mOwner.DispatchEvent("ItemEvent_BuyItem", mItemVo.Id, count);
            Close();
        }

        private void OnSellHandler()
        {
            int count = mTradeNum.Value;
            if (count <= 0 || count > GetMaxCount(mItemVo, true))
            {
                TipsHelper.PopTips("出售数量不正确");
                return;
            }
            mOwner.DispatchEvent("ItemEvent_SellItem", mItemVo.Id, count);
            Close();
        }
    }
}
