/*
 * Shows the newbie gift panel: a days and h:m:s countdown plus buy buttons filled from the shop
 * configs in the buy cache. OnOpen turns the cached countdown into the seconds left now, picks the
 * controller page, listens for shop-data updates, requests the config and fills the buttons at
 * once. OnUpdate ticks the countdown each frame, disables the buttons when it runs out, and
 * schedules a close once the cache reports the gift as bought. Each buy button carries its
 * ShopData, which the click handler reads to buy by id.
 */
using System.Collections.Generic;
using FairyGUI;
using Core.Module;
using Data;
using Module.Buy;
using UIBase.NewbieGift;
using UnityEngine;

namespace Module.Activities.View
{
    public class NewbieGiftPanel : UIBaseNewbieGiftPanel
    {
        private List<ShopData> mGiftList;
        /// <summary>
        /// Seconds left in the offer; 0 means it has run out, and -1 or below means no countdown.
        /// </summary>
        private float mCountDownTime;

        protected override void OnInit()
        {
        }

        private void UpdateShopDataHandler(CallbackVo callbackVo)
        {
            mGiftList = Data.AppCache.BuyCache.NewbieGiftCfgs;
            // Children are found by index, e.g. j = 0 gives "btnGiftBuy01"; a missing child is
            // skipped.
            for (int j = 0; j < mGiftList.Count; j++)
            {
                GObject txtGiftName = GetChild(string.Format("txtGiftName0{0}", (j + 1)));
                if (txtGiftName != null)
                {
                    txtGiftName.asTextField.text = mGiftList[j].cost + "元新手礼包";
                }

                GObject txtGiftMoney = GetChild(string.Format("txtGiftMoney0{0}", (j + 1)));
                if (txtGiftMoney != null)
                {
                    txtGiftMoney.asTextField.text = mGiftList[j].item + "金币";
                }

                GObject btnGiftBuy = GetChild(string.Format("btnGiftBuy0{0}", (j + 1)));
                if (btnGiftBuy != null)
                {
                    btnGiftBuy.asButton.title = string.Format("￥{0} 购买", mGiftList[j].cost);
                    btnGiftBuy.asButton.onClick.Add(BuyNewbieGift);
                    // BuyNewbieGift reads this back to know which config to buy.
                    btnGiftBuy.asButton.data = mGiftList[j];
                    // Only an exactly zero countdown disables buying; any other value enables it.
                    if (0 == mCountDownTime)
                    {
                        btnGiftBuy.asButton.enabled = false;
                    }
                    else
                    {
                        btnGiftBuy.asButton.enabled = true;
                    }
                }
            }
        }

        public override bool OnOpen(params object[] paramList)
        { 
            mCountDownTime = Data.AppCache.ActivitiesCache.NewbieGift.CountDownTime;

            // A value of -1 or below selects page 1, which shows no timer.
            if (-1 >= mCountDownTime)
            {
                m_cType.selectedIndex = 1;
            }
            else
            {
                m_cType.selectedIndex = 0;
                // Subtracts real time passed since the countdown was cached, e.g. 90000 cached at
                // 100 s, now 160 s, leaves 89940; a negative result is clamped to 0.
                mCountDownTime -= Time.realtimeSinceStartup - Data.AppCache.ActivitiesCache.NewbieGift.OnGetCDTime;
                if (0 > mCountDownTime)
                {
                    mCountDownTime = 0;
                }
                m_txtDays.text = (mCountDownTime / 86400).ToString();

                // Seconds left after whole days, e.g. 89940 % 86400 = 3540 for the h:m:s text.
                var leftTime = (int) mCountDownTime % 86400;
                m_txtTime.text = Helpers.TimeHelper.Sec2HmsStr(leftTime);
            }

            m_btnClose.onClick.Add(ClosePanel);
            mOwner.AddEventListener("BuyNotify_UpdateShopDataSet", UpdateShopDataHandler);

            // Fills the buttons from the current cache now; the update event refills them after
            // the request answers.
            Core.MonSingleton<BuyModule>.Inst.ReqShopCfg();
            UpdateShopDataHandler(null);

            return true;
        }

        protected override void OnClose()
        {
            m_btnClose.onClick.Remove(ClosePanel);
        }

        protected override void OnUpdate()
        {
            // Only a positive countdown ticks, so values of 0 or below stay fixed.
            if (0 < mCountDownTime)
            {
                mCountDownTime -= Time.deltaTime;

                if (0 >= mCountDownTime)
                {
                    mCountDownTime = 0;
                    // Writes 0 back so a reopened panel sees the offer as expired.
                    Data.AppCache.ActivitiesCache.NewbieGift.CountDownTime = mCountDownTime;

                    m_btnGiftBuy01.asButton.enabled = false;
                    m_btnGiftBuy02.asButton.enabled = false;
                    m_btnGiftBuy03.asButton.enabled = false;
                    m_btnGiftBuy04.asButton.enabled = false;
                }

                m_txtDays.text = (mCountDownTime / 86400).ToString("0");
                var leftTime = (int) mCountDownTime % 86400;
                m_txtTime.text = Helpers.TimeHelper.Sec2HmsStr(leftTime);
            }

            if (Data.AppCache.ActivitiesCache.NewbieGift.IsBought)
            {
                // Defers the close to a FairyGUI timer callback instead of closing during this
                // update.
                FairyGUI.Timers.inst.CallLater(LaterClosePanel);
            }
        }

        private void LaterClosePanel(object o)
        {
            ClosePanel();
        }

        private void ClosePanel()
        {
            AudioMgr.GetInstance().PlaySound("cancel");
            Close();
        }

        private void BuyNewbieGift(EventContext context)
        {
            AudioMgr.GetInstance().PlaySound("button");

            FairyGUI.GButton but = context.sender as FairyGUI.GButton;
            ShopData cfg = but.data as ShopData;

            // A button without ShopData logs an error and buys nothing.
            if (null != cfg)
            {
                Core.Singleton<GlobalClient>.Inst.BuyGold(cfg.id);
            }
            else
            {
                UnityEngine.Debug.LogError("cfg != null");
            }
        }
    }
}
