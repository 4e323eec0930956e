/*
 * Runs the VIP privilege screen: a paged list with one row per VIP level, a progress bar toward
 * the next level, and a 3D model shown for the selected page. OnInit builds the list wrapper and a
 * hidden scene root for the models. OnOpen wires the buttons, touch handlers and module events,
 * then calls UpdateVipLevHandler to fill the list, the progress header, the model and the arrows.
 * After that, the arrow buttons and swipes move mPageIndex and scroll the list in code. Purchase
 * and notify events re-run the same refresh helpers, and OnClose hides the models and ends the
 * statistics event.
 */
using Core;
using Core.Module;
using Data;
using Data.CfgData.Excel;
using Data.Model.Vip;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using Module.Battle;
using Module.Buy;
using Module.GemMall;
using Module.Statistics;
using System;
using System.Collections.Generic;
using UIBase.Common;
using UIBase.VIP;
using UnityEngine;

namespace Module.VIP.View
{
    public class VIPPanel : UIBaseVIPPanel
    {
        /// <summary>
        /// Holds VipGiftList, whose length caps how many rows are shown and whose values mark each
        /// row's gift state, and SelHeroIndex, which picks the start page.
        /// </summary>
        private VipCache mCache;
        private GListExt<VipExcel> mGlistExtVipData;
        private List<VipExcel> mVipListDatas;
        private List<Hero2Data> mHero2Data;
        private UIBaseUserInfoTopBar mUserinfo;
        private GProgressBar mProgressVip;
        private GButton mBtnBefore;
        private GButton mBtnNext;
        /// <summary>
        /// Index into mHero2Data, set from the page's hero column minus one.
        /// </summary>
        private int mSelectHero;

        /// <summary>
        /// Current page, 0 to 8, kept in step with the list by ScrollToView calls; the arrow
        /// buttons and swipes all move it.
        /// </summary>
        private int mPageIndex;
        /// <summary>
        /// Pointer x recorded at touch begin and compared at touch end to detect a swipe.
        /// </summary>
        private float mx1;

        private GameObject mRoot;
        private GameObject mDisPlayRoot;
        private UICenterOnChild mCenterObj;

        /// <summary>
        /// Only ever assigned false in this class, so LoadWeapon deactivates every existing model
        /// before showing the requested one.
        /// </summary>
        private bool mInit;
        private bool mInView;
        /// <summary>
        /// Labels passed as the fourth and sixth format arguments of a row description, ahead of
        /// the item and gold amounts.
        /// </summary>
        private string[] ItemTexturn = { "道具", "金币" };

        protected override void OnInit()
        {
            mCache = AppCache.VipCache;
            mPageIndex = 0;
            mGlistExtVipData = new GListExt<VipExcel>(m_VIPList, ItemRenderer);
            mVipListDatas = new List<VipExcel>();
            mHero2Data = new List<Hero2Data>();

            mUserinfo = m_UserInfoTopBar as UIBaseUserInfoTopBar;
            mProgressVip = m_UpLevenVIP.m_ProgressVIP as GProgressBar;
            mBtnBefore = m_btnBefore as GButton;
            mBtnNext = m_btnNext as GButton;

            // mDisPlayRoot, under this root, parents every instantiated display model, so toggling
            // it shows or hides them all.
            mRoot = new GameObject("backbox");
            mDisPlayRoot = new GameObject("displayRes");
            mDisPlayRoot.transform.parent = mRoot.transform;
        }

        public override bool OnOpen(object[] paramList)
        {
            // Auto fire is switched off only when a battle module instance exists.
            if (BattleModule.IsExist())
            {
                BattleModule.Inst.SetAutoFire(false);
            }
            mDisPlayRoot.SetActive(true);

            MonSingleton<StatisticsModule>.Inst.CustomEventBegin("VIPPanel");

            mUserinfo.m_btnBack.onClick.Add(ClosePanel);
            m_UpLevenVIP.m_btnBuyVIP.onClick.Add(EnterBuyVip);
            mBtnBefore.onClick.Add(ScrollUpBtn);

            mBtnNext.onClick.Add(ScrollDownBtn);

            // Touch scrolling is off, so paging happens only through the ScrollToView calls in the
            // arrow and swipe handlers.
            m_VIPList.scrollPane.touchEffect = false;
            m_VIPList.onTouchBegin.Add(TouchBeginItem);
            m_VIPList.onTouchEnd.Add(TouchEndItem);

            mHero2Data = DataMgr.Inst.GetAllHero2Datas();

            mOwner.AddEventListener("VIPEvent_ReqBuyGoldGift", ReqBuyGoldGiftHandler);
            mOwner.AddEventListener("VIPEvent_CloseVipPanel", CloseVIPPanelhandler);
            mOwner.AddEventListener("VIPEvent_DisplayVipWeapon", SetWeaponVisible);
            // Both VIP info updates and shop data updates run the full refresh, so rows skipped
            // for missing shop data are drawn once the shop config arrives.
            mOwner.AddEventListener("VipNotify_UpdateVipInfo", UpdateVipLevHandler);
            mOwner.AddEventListener("BuyNotify_UpdateShopDataSet", UpdateVipLevHandler);
            mOwner.DispatchEvent("VIPEvent_VIPPanelIsOpen", true);

            // The shop config is requested before the first refresh; rows whose gift has no
            // ShopData yet are left unfilled by ItemRenderer.
            MonSingleton<BuyModule>.Inst.ReqShopCfg();

            UpdateVipLevHandler(null);

            return true;
        }

        protected override void OnClose()
        {
            mDisPlayRoot.SetActive(false);

            MonSingleton<StatisticsModule>.Inst.CustomEventEnd("VIPPanel");
            mOwner.DispatchEvent("VIPEvent_VIPPanelIsOpen", false);
        }


        /// <summary>
        /// Order matters: UpdateData fills the rows, SetUserinfo fills the header, ShowWeapon sets
        /// mPageIndex, and only then does SetScrollBtnVisible read mPageIndex to choose the arrows.
        /// </summary>
        private void UpdateVipLevHandler(CallbackVo callbackVo)
        {
            UpdateData();
            SetUserinfo();
            ShowWeapon();
            SetScrollBtnVisible();
        }

        /// <summary>
        /// Fills one row: texts from the config row and its gift's ShopData, a description built by
        /// string.Format, then the buy button state. Returns early if the item is not a vip
        /// property view, the row is null, or its gift has no shop data.
        /// </summary>
        private void ItemRenderer(int index, VipExcel vipDatas, GObject item, bool isSelect)
        {
            UIBaseVipProperty vipProperty = item as UIBaseVipProperty;
            if (vipProperty == null)
            {
                return;
            }

            if (vipDatas == null)
            {
                return;
            }

            ShopData shopData = AppCache.BuyCache.GetShopDataById(vipDatas.gift);
            if (shopData == null)
            {
                Debug.LogError("shopData == null");
                return;
            }

            // Row labels use index + 1, so row 0 shows level 1.
            vipProperty.m_txtVIP.text = "会员" + (index + 1) + "特权";
            vipProperty.m_txtVIPName.text = "会员" + (index + 1) + "特权礼包";
            vipProperty.m_iconTextrun.url = ItemHelper.GetUiIconUrl(shopData.sprite);
            vipProperty.m_txtGold.text = shopData.item.ToString();
            vipProperty.m_btnBuyGiftVIP.text = shopData.cost.ToString();

            if (index == 0)
            {
                // Row 0 fills five format arguments; extrarank is multiplied by 100 and suffixed
                // with %, so 0.5 shows as 50%.
                vipProperty.m_txtMultimedia.text = string.Format(vipDatas.vipdescription, vipDatas.extrarank * 100 + "%", vipDatas.description, vipDatas.djsbonus + "%", vipDatas.givingcost + "%");
            }
            else
            {
                // awarditem is split on ';' then ','; the second field of the first entry becomes
                // the item amount and the second field of the second entry the gold amount. For
                // "a,30;b,500" the row shows 30 and 500.
                var awarditems = vipDatas.awarditem.Split(';');
                var tex = awarditems[0].Split(',');
                var gold = awarditems[1].Split(',');
                // An empty description is replaced by a fixed placeholder word in the third format
                // argument.
                if (vipDatas.description != string.Empty)
                {
                    vipProperty.m_txtMultimedia.text = string.Format(vipDatas.vipdescription, vipDatas.extrarank * 100 + "%", vipDatas.description, vipDatas.djsbonus + "%", ItemTexturn[0], tex[1], ItemTexturn[1], gold[1], vipDatas.givingcost + "%");
                }
                else
                {
                    mInit = false;
                    vipProperty.m_txtMultimedia.text = string.Format(vipDatas.vipdescription, vipDatas.extrarank * 100 + "%", "无", vipDatas.djsbonus + "%", ItemTexturn[0], tex[1], ItemTexturn[1], gold[1], vipDatas.givingcost + "%");
                }
            }

            // A row is unlocked when the player's level exceeds its index; at vipLvl 2, rows 0 and
            // 1 are unlocked.
            if (GameMgr.vipLvl > index)
            {
                // A value of 1 in VipGiftList for this row disables the button and switches
                // m_ctrlBuyGift to page 1; the Count check keeps the index in range.
                if (index < mCache.VipGiftList.Count && mCache.VipGiftList[index] == 1)
                {
                    vipProperty.m_btnBuyGiftVIP.enabled = false;
                    vipProperty.m_ctrlBuyGift.selectedIndex = 1;
                }
                else
                {
                    // Any unlocked row whose gift is not marked 1 raises attentionPoint[4], which
                    // the refresh paths clear before re-rendering.
                    GameMgr.attentionPoint[4] = true;
                    vipProperty.m_btnBuyGiftVIP.enabled = true;
                    vipProperty.m_ctrlBuyGift.selectedIndex = 0;
                }
            }
            else
            {
                vipProperty.m_ctrlBuyGift.selectedIndex = 0;
                vipProperty.m_btnBuyGiftVIP.enabled = false;
            }

            vipProperty.data = vipDatas;
            // The gift id carried on the button is what BuyHandler reads back with GetSenderData.
            vipProperty.m_btnBuyGiftVIP.data = vipDatas.gift;
            vipProperty.m_btnBuyGiftVIP.onClick.Add(BuyHandler);
        }

        /// <summary>
        /// Reloads the VIP config and takes the first min(gift list count, config count) rows. If
        /// either is empty it returns with the row list cleared and the list wrapper left
        /// unchanged.
        /// </summary>
        private void UpdateData()
        {
            mVipListDatas.Clear();
            DataMgr.Inst.LoadVipData();
            var vipDataSet = DataMgr.Inst.vipData.data;
            int minCount = Math.Min(mCache.VipGiftList.Count, vipDataSet.Count);
            if (minCount < 1)
            {
                return;
            }
            for (int i = 0; i < minCount; ++i)
            {
                mVipListDatas.Add(DataMgr.Inst.vipData.data[i]);
            }
            // Cleared before the rows are handed to the list so that only rows rendered now can
            // set it again.
            GameMgr.attentionPoint[4] = false;
            mGlistExtVipData.Data = mVipListDatas;
        }

        /// <summary>
        /// Level 9 and above counts as the top level: the bar is drawn full with payCount as both
        /// max and value.
        /// </summary>
        private void SetUserinfo()
        {
            int materia = 0;

            if (GameMgr.vipLvl >= 9)
            {
                mProgressVip.max = GameMgr.payCount;
                mProgressVip.value = GameMgr.payCount;
            }
            else
            {
                // Below the top level the bar's max is the next level's needpay. At level 3 with
                // needpay 500 for level 4 and payCount 320, the text asks for 180 more.
                materia = DataMgr.Inst.GetVipData(GameMgr.vipLvl + 1).needpay;
                mProgressVip.max = materia;
                mProgressVip.value = GameMgr.payCount;
            }
            mProgressVip.GetChild("title").visible = false;

            if (GameMgr.vipLvl < 9)
            {
                m_UpLevenVIP.m_txtVipBeforeLevel.text = (GameMgr.vipLvl).ToString();
                m_UpLevenVIP.m_txtVipNextLevel.text = (GameMgr.vipLvl + 1).ToString();
                // Mathf.Max keeps the remaining amount from going negative when payCount already
                // exceeds needpay.
                m_UpLevenVIP.m_txtDescriptionVIP.text = "再充值[color=#FF4040]" + Mathf.Max(0, materia - GameMgr.payCount) + "元[/color]即可升级成尊贵的[color=#EEAD0E]会员" + (GameMgr.vipLvl + 1) + "[/color]";
            }
            else
            {
                m_UpLevenVIP.m_txtDescriptionVIP.text = "已达到最高会员等级";
                m_UpLevenVIP.m_btnBuyVIP.text = "更多金币";
                // At the top level the header shows the previous and current levels instead of
                // current and next.
                m_UpLevenVIP.m_txtVipBeforeLevel.text = (GameMgr.vipLvl - 1).ToString();
                m_UpLevenVIP.m_txtVipNextLevel.text = GameMgr.vipLvl.ToString();
            }
        }

        /// <summary>
        /// Page 0 hides only the back arrow and page 8 hides only the next arrow, leaving the other
        /// arrow as it is; every other page shows both.
        /// </summary>
        private void SetScrollBtnVisible()
        {
            switch (mPageIndex)
            {
                case 0:
                    mBtnBefore.visible = false;
                    break;
                case 8:
                    mBtnNext.visible = false;
                    break;
                default:
                    mBtnBefore.visible = true;
                    mBtnNext.visible = true;
                    break;
            }
        }

        // 左箭头
        private void ScrollUpBtn()
        {
            MonSingleton<AudioMgr>.Inst.PlaySound("button");
            VipExcel vipExcel = DataMgr.Inst.vipData.data[mPageIndex];
            // The step back is taken only from pages 1 to 8.
            if (mPageIndex <= 0 || mPageIndex >= 9)
            {
                return;
            }
            mPageIndex -= 1;
            vipExcel = DataMgr.Inst.vipData.data[mPageIndex];
            m_VIPList.ScrollToView(mPageIndex, true);

            // Moving back, pages 0, 2, 4, 6 and 7 load the page's hero model; other pages only
            // hide the models.
            if (mPageIndex == 0 || mPageIndex == 2 || mPageIndex == 4 || mPageIndex == 6 || mPageIndex == 7)
            {
                mSelectHero = vipExcel.hero - 1;
                LoadWeapon(mSelectHero);
            }
            else
            {
                mInit = false;
                LoadWeapon(-1);
            }

            if (mPageIndex != 0)
            {
                mBtnNext.visible = true;
            }
            else// 在最左边，不显示前箭头
            {
                mBtnBefore.visible = false;
            }
        }

        // 右箭头
        private void ScrollDownBtn()
        {
            MonSingleton<AudioMgr>.Inst.PlaySound("button");
            VipExcel vipExcel = DataMgr.Inst.vipData.data[mPageIndex];
            // The step forward is taken only from pages 0 to 7.
            if (mPageIndex >= 8 || mPageIndex < 0)
            {
                return;
            }
            mPageIndex += 1;
            vipExcel = DataMgr.Inst.vipData.data[mPageIndex];
            m_VIPList.ScrollToView(mPageIndex, true);

            // Moving forward, pages 2, 4, 6, 7 and 8 load the page's hero model; other pages only
            // hide the models.
            if (mPageIndex == 2 || mPageIndex == 4 || mPageIndex == 6 || mPageIndex == 7 || mPageIndex == 8)
            {
                mSelectHero = vipExcel.hero - 1;
                LoadWeapon(mSelectHero);
            }
            else
            {
                mInit = false;
                LoadWeapon(-1);
            }

            if (mPageIndex != 8)
            {
                mBtnBefore.visible = true;
            }
            else// 最后一页不显示右箭头
            {
                mBtnNext.visible = false;
            }
        }

        /// <summary>
        /// Picks the start page. With SelHeroIndex at -1, level 0 maps to page 0 and level n to
        /// page n - 1; otherwise SelHeroIndex - 1 is used. It then loads that page's hero model.
        /// </summary>
        private void ShowWeapon()
        {
            VipExcel vipExcel = null;
            if (AppCache.VipCache.SelHeroIndex == -1)
            {
                if (GameMgr.vipLvl > 0)
                {
                    vipExcel = DataMgr.Inst.vipData.data[GameMgr.vipLvl - 1];
                    m_VIPList.ScrollToView(GameMgr.vipLvl - 1, true);
                    mPageIndex = GameMgr.vipLvl - 1;
                }
                else if (GameMgr.vipLvl == 0)
                {
                    vipExcel = DataMgr.Inst.vipData.data[0];
                    m_VIPList.ScrollToView(GameMgr.vipLvl, true);
                    mPageIndex = GameMgr.vipLvl;
                }
            }
            else
            {
                vipExcel = DataMgr.Inst.vipData.data[AppCache.VipCache.SelHeroIndex - 1];
                // Unlike the other branch this scroll passes no animation flag.
                m_VIPList.ScrollToView(AppCache.VipCache.SelHeroIndex - 1);
                mPageIndex = AppCache.VipCache.SelHeroIndex - 1;
            }
            mSelectHero = vipExcel.hero - 1;
            LoadWeapon(mSelectHero);
        }

        /// <summary>
        /// Hides all existing models, then returns for -1. Otherwise it looks up the hero config by
        /// id * 100, reuses a child named displayRes plus "(Clone)", the name Unity gives
        /// instantiated copies, or instantiates the prefab under mDisPlayRoot once.
        /// </summary>
        private void LoadWeapon(int hero)
        {
            GameObject go = null;
            for (int i = 0; i < mDisPlayRoot.transform.childCount; ++i)
            {
                go = mDisPlayRoot.transform.GetChild(i).gameObject;
                go.SetActive(mInit);
            }

            if (hero == -1)
            {
                return;
            }

            var heroData = DataMgr.Inst.GetHeroData(mHero2Data[hero].id * 100);
            Transform tran = mDisPlayRoot.transform.FindChild(heroData.displayRes + "(Clone)");
            if (tran == null)
            {
                tran = (UnityEngine.Object.Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Display/" + heroData.displayRes)) as GameObject).transform;
                tran.transform.parent = mDisPlayRoot.transform;
            }
            else
            {
                tran.gameObject.SetActive(true);
            }
        }

        private void TouchBeginItem(EventContext context)
        {
            mx1 = context.inputEvent.x;
        }

        // 左右切换 动画效果
        private void TouchEndItem(EventContext context)
        {
            VipExcel vipExcel = DataMgr.Inst.vipData.data[mPageIndex];
            float mx2 = context.inputEvent.x;
            // A pointer move of more than 50 units counts as a swipe. Moving left, such as from x
            // 300 to 220, advances to the next page.
            if (mx1 - mx2 > 50)
            {
                if (mPageIndex < 0 || mPageIndex >= 8)
                {
                    return;
                }
                mPageIndex += 1;
                vipExcel = DataMgr.Inst.vipData.data[mPageIndex];
                m_VIPList.ScrollToView(mPageIndex, true);

                // Forward swipes decide by the hero column: 0 hides the models, anything else
                // loads hero - 1.
                if (vipExcel.hero == 0)
                {
                    mInit = false;
                    LoadWeapon(-1);
                }
                else
                {
                    mSelectHero = vipExcel.hero - 1;
                    LoadWeapon(mSelectHero);
                }

                if (mPageIndex < 8)
                {
                    mBtnBefore.visible = true;
                    mBtnNext.visible = true;
                }
                else// 最后一个里面，右箭头不显示
                {
                    mBtnNext.visible = false;
                }
            }
            else if (mx1 - mx2 < -50)
            {
                if (mPageIndex <= 0 || mPageIndex >= 9)
                {
                    return;
                }
                mPageIndex -= 1;
                vipExcel = DataMgr.Inst.vipData.data[mPageIndex];
                m_VIPList.ScrollToView(mPageIndex, true);

                if (mPageIndex == 0 || mPageIndex == 2 || mPageIndex == 4 || mPageIndex == 6 || mPageIndex == 7)
                {
                    mSelectHero = vipExcel.hero - 1;
                    LoadWeapon(mSelectHero);
                }
                else
                {
                    mInit = false;
                    LoadWeapon(-1);
                }

                if (mPageIndex == 0)// 在最左边 左箭头不显示
                {
                    mBtnBefore.visible = false;
                    mBtnNext.visible = true;
                }
                else
                {
                    mBtnNext.visible = true;
                    mBtnBefore.visible = true;
                }
            }
        }

        /// <summary>
        /// Refreshes the header, model and rows after a gift purchase request without reloading the
        /// config, re-rendering the current rows so button states update.
        /// </summary>
        private void ReqBuyGoldGiftHandler(CallbackVo callbackVo)
        {
            SetUserinfo();
            ShowWeapon();
            GameMgr.attentionPoint[4] = false;
            mGlistExtVipData.Data = mVipListDatas;
        }

        private void BuyHandler(EventContext context)
        {
            int giftId;
            GButton sender;
            MonSingleton<AudioMgr>.Inst.PlaySound("button");
            if (context.GetSenderData(out giftId))
            {
                sender = context.sender as GButton;
                if (sender != null)
                {
                    // The button is disabled at once, before the purchase result comes back; a
                    // later re-render sets it again from VipGiftList.
                    sender.enabled = false;
                }
                mOwner.DispatchEvent("VIPEvent_BuyVipGoldGift", giftId);
            }
            else
            {
                Debug.LogError("!context.GetSenderData(out giftId)");
                TipsHelper.PopTips("购买失败， ErrCode=888", null);
            }
        }

        private void EnterShopPanel()
        {
            MonSingleton<AudioMgr>.Inst.PlaySound("button");
            if (MonSingleton<GemMallModule>.Inst != null)
            {
                MonSingleton<GemMallModule>.Inst.EnterGemMall();
            }
        }

        /// <summary>
        /// 进入充值面板
        /// </summary>
        public void EnterBuyVip(EventContext context)
        {
            MonSingleton<AudioMgr>.Inst.PlaySound("button");
            // Hides the models before the gold mall panel opens.
            mDisPlayRoot.SetActive(false);
            MonSingleton<BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
        }

        private void CloseVIPPanelhandler(CallbackVo callbackVo)
        {
            Close();
        }

        private void ClosePanel()
        {
            MonSingleton<AudioMgr>.Inst.PlaySound("cancel");
            // Resetting SelHeroIndex makes the next open start from the player's own level;
            // closing through the VIPEvent_CloseVipPanel event keeps it.
            AppCache.VipCache.SelHeroIndex = -1;
            Close();
        }

        /// <summary>
        /// Reads a bool from the event and shows or hides the model root with it after the same
        /// refresh as a gift purchase; mInView keeps the flag.
        /// </summary>
        public void SetWeaponVisible(CallbackVo callbackVo)
        {
            SetUserinfo();
            ShowWeapon();
            GameMgr.attentionPoint[4] = false;
            mGlistExtVipData.Data = mVipListDatas;
            bool b;
            callbackVo.GetParams(out b);
            mInView = b;
            mDisPlayRoot.SetActive(b);
        }
    }
}
