using Core.Module;
using Data;
using Data.Model.Item;
using FairyGUI;
using Helpers;
using UIBase.Item;
using UnityEngine;

namespace Module.Item.View
{
    /// <summary>
    /// 弹头交易说明界面：显示拥有的弹头，进入赠送、出售和赠送记录
    /// </summary>
    public class WarheadTradePanel : UIBaseWarheadTradePanel
    {
        private const int WarheadId = 1003;

        private ItemCache mCache;

        protected override void OnInit()
        {
            mCache = AppCache.ItemCache;
        }

        public override bool OnOpen(params object[] paramList)
        {
            if (GetItemVo() == null)
            {
                Debug.LogError("弹头物品不存在:" + WarheadId);
                return false;
            }
            mOwner.AddEventListener("ItemNotify_UpdateItem", UpdateItemHandler);
            mOwner.AddEventListener("CommonNotify_UpdateSwitch", UpdateSwitchHandler);
            m_btnGivingWarhead.onClick.Add(OnGiveHandler);
            m_btnSellWarhead.onClick.Add(OnSellHandler);
            m_btnGivingRecords.onClick.Add(OnGiveRecordHandler);
            GObject closeBtn = m_windows.GetChild("closeButton");
            if (closeBtn != null)
            {
                closeBtn.onClick.Add(Close);
            }
            UpdateItemHandler(null);
            return true;
        }

        protected override void OnClose()
        {
            GObject closeBtn = m_windows.GetChild("closeButton");
            if (closeBtn != null)
            {
                closeBtn.onClick.Remove(Close);
            }
            m_btnGivingWarhead.onClick.Remove(OnGiveHandler);
            m_btnSellWarhead.onClick.Remove(OnSellHandler);
            m_btnGivingRecords.onClick.Remove(OnGiveRecordHandler);
        }

        private ItemVo GetItemVo()
        {
            return mCache.GetItemVoById(WarheadId);
        }

        private void UpdateItemHandler(CallbackVo callbackVo)
        {
            ItemVo itemVo = GetItemVo();
            m_Icon.url = ItemHelper.GetUiIconUrl(itemVo.Cfg.icon);
            m_txtWarheadInstructions.text = itemVo.Cfg.description;
            m_txtItemPrice.text = itemVo.Cfg.SellCoin + itemVo.Cfg.SellCoinName + "/个";
            m_txtCount.text = itemVo.Count.ToString();
            m_btnGivingWarhead.enabled = itemVo.Count > 0;
            m_btnSellWarhead.enabled = itemVo.Count > 0;
        }

        private void UpdateSwitchHandler(CallbackVo callbackVo)
        {
            if (!AppCache.WarheadCache.IsOpen)
            {
                Close();
            }
        }

        private void OnGiveHandler()
        {
            ItemModule.Inst.ShowGiveItemPanel(GetItemVo(), 1);
        }

        private void OnSellHandler()
        {
            ItemModule.Inst.ShowSellItemPanel(GetItemVo());
        }

        private void OnGiveRecordHandler()
        {
            ItemModule.Inst.ShowGiveRecordPanel();
        }
    }
}
