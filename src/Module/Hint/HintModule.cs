/*
 * Shows the hint popups (reward results, award pop-ups, payment success and a currency shortage
 * dialog) and keeps FairyGUI active while they are open. OnInit loads and binds the FairyGUI
 * package and registers the panels. Every Show method first calls FguiSetActivity(true), which
 * saves and overrides two GameMgr flags. The CloseHintPanel event restores them. On OK, the
 * shortage dialog opens the mall at the shop tab matching the coin type.
 */
using System;
using System.Collections.Generic;
using Core;
using Core.EventSystem;
using Core.Module;
using Core.Panel;
using Core.Utils;
using Data;
using static Data.AppCache;
using Data.Model.Item;
using Data.Model.Pay;
using Helpers;
using Module.Common.View;
using Module.Hint.Event;
using Module.Hint.View;
using Module.Item.Enum;
using UIBase.Hint;

namespace Module.Hint
{
    public class HintModule : BaseModule<HintModule>
    {
        /// <summary>
        /// This format string's {0} receives the coin name. The colour and size markup is applied
        /// before formatting, so the placeholder stays inside the markup.
        /// </summary>
        private static readonly string NoGoldTips =
            UbbHelper.Size(UbbHelper.Color("{0}不足，请充值", "#FF0000") + "\n请前往游戏商场补充弹药。", 30);

        #region 初始化
        protected override string GetId()
        {
            return "Hint";
        }

        #endregion


        protected override void OnInit()
        {
            FairyGUI.UIPackage.AddPackage("UIRes/Hint");
            HintBinder.BindAll();
            RegisterPanel<RewardResultsPanel>("Hint.RewardresultsPanel", "ui://lpsjm1y4d9o22", LayerType.Panel);
            RegisterPanel<GoldshortageTipsPanel>("Hint.GoldshortageTipsPanel", "ui://lpsjm1y4d9o25", LayerType.Panel);
            RegisterPanel<PaysuccessPanel>("Hint.PaysuccessPanel", "ui://lpsjm1y4d9o23", LayerType.Panel);

            RegisterPanel<AwardpopPanel>("Hint.AwardpopPanel", "ui://lpsjm1y4d9o24", LayerType.Panel);


            // Closing a hint panel raises this event, which undoes the flag override made when the
            // panel opened.
            AddEventListener(HintEvent.CloseHintPanel, OnCloseHintPanelHandler);
        }
        
        protected override void OnDispose()
        {
            RemoveEventListener(HintEvent.CloseHintPanel, OnCloseHintPanelHandler);
        }

        private void OnCloseHintPanelHandler(CallbackVo callbackVo)
        {
            FguiSetActivity(false);
        }
        
        /// <summary>
        /// These hold the GameMgr flag values from before the override and are written back on
        /// close.
        /// </summary>
        private bool mFguiEnable;
        private bool mNguiKillFgui;
        /// <summary>
        /// This is set while the override is active. It stops a second open from saving the
        /// already-forced values over the originals, so only the first open saves and the next
        /// close restores. A close with no active override changes nothing.
        /// </summary>
        private bool mPreSave2UiActivity;

        private void FguiSetActivity(bool activity)
        {
            if (activity)
            {
                if (!mPreSave2UiActivity)
                {
                    mPreSave2UiActivity = true;
                    mNguiKillFgui = GameMgr.NguiKillFgui;
                    GameMgr.NguiKillFgui = false;

                    mFguiEnable = GameMgr.FguiEnable;
                    GameMgr.FguiEnable = true;
                }
            }
            else
            {
                if (mPreSave2UiActivity)
                {
                    mPreSave2UiActivity = false;
                    
                    GameMgr.NguiKillFgui = mNguiKillFgui;

                    GameMgr.FguiEnable = mFguiEnable;
                }
            }
        }

        /// <summary>
        /// 显示金币不足的弹出界面，对话框
        /// </summary>
        public void ShowGoldShortageTipsPanel(CoinType coinType = CoinType.Gold)
        {
            FguiSetActivity(true);
            // Any coin type other than Gold gets the gem label.
            String type = (coinType == CoinType.Gold) ? "金币" : "钻石";
            String content = string.Format(NoGoldTips, type);
            
            // The coin type is passed as the message box data so that the handler can choose the
            // shop tab.
            TipsHelper.ShowMsgBox2(content, "购买" + type, ShowGSTipsHandler, MsgBox.Button.OkCancel, "前往", "取消", false, coinType);
        }

        private void ShowGSTipsHandler(MsgBox msgBox)
        {
            ShopTypes shopType;
            if (msgBox.ClickButton == MsgBox.Button.Ok)
            {
                // If the data is missing or is not a CoinType, the gold shop is used. Cancel opens
                // nothing.
                if (msgBox.data != null && msgBox.data is CoinType)
                {
                    shopType = (CoinType)(msgBox.data) == CoinType.Gold ? ShopTypes.SLT_Gold : ShopTypes.SLT_Gem;
                }
                else
                {
                    shopType = ShopTypes.SLT_Gold;
                }
                MonSingleton<Buy.BuyModule>.Inst.ShowMallPanel(shopType);
            }
        }

        public void ShowRewardResultsPanel(string value ,int type = 0)
        {
            FguiSetActivity(true);
            // The panel receives its arguments as an object array in this order.
            Singleton<PanelMgr>.Inst.OpenPanel("RewardresultsPanel", new object[] { value, type });
        }

        public void ShowAwardPopPanel(int type)
        {
            FguiSetActivity(true);
            Singleton<PanelMgr>.Inst.OpenPanel("AwardpopPanel", new object[] { type });
        }

        public void ShowAwardPopPanel(List<AwardObjVo> list, string title = null)
        {
            FguiSetActivity(true);
            // This overload passes an explicit award list and an optional title instead of a type.
            Singleton<PanelMgr>.Inst.OpenPanel("AwardpopPanel", new object[] { list, title });
        }

        public void ShowPaySuccessPanel(int promptId, string content)
        {
            FguiSetActivity(true);
            Singleton<PanelMgr>.Inst.OpenPanel("PaysuccessPanel", new object[] { promptId, content });
        }
    }
}
