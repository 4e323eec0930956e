/*
 * Keeps a top bar showing the player's gold, diamond and gem counts, head icon, name, rank and VIP
 * level in step with cached player data, and routes taps on its add buttons and head icon to the
 * mall and role panels. ConstructFromXML subscribes one shared refresh method to seven
 * module-manager notifications and to the bar being added to the stage, and Dispose removes each
 * of those subscriptions. Every refresh rewrites all fields at once, whatever notification fired.
 * The tap handlers play the button sound and, when the VIP module exists and VIP is open, back out
 * of the VIP panel before opening their target.
 */
using Core;
using Core.Module;
using Core.Panel;
using static Data.AppCache;
using Data.Model.User;
using FairyGUI;
using FairyGUI.Utils;
using Helpers;
using Module.Buy;
using Module.GemMall;
using Module.VIP;
using UIBase.Common;
using UnityEngine;

namespace Module.Common.View
{
    public class UserInfoTopBar : UIBaseUserInfoTopBar
    {
        /// <summary>
        /// Typed view of the m_tips child, set at the end of ConstructFromXML; ShowHeadTips
        /// dereferences it, so it must not be called before construction.
        /// </summary>
        private Tips mTips;
        private ModuleMgr mModuleMgr;

        public UserInfoTopBar() : base()
        {
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            onAddedToStage.Add(OnAddedToStateHandler);
            // The manager reference is kept so Dispose removes the listeners from the same
            // instance they were added to.
            mModuleMgr = Singleton<ModuleMgr>.Inst;
            // All seven keys map to the same UpdateUi; Dispose must remove each key string exactly
            // as written here, including ItamNotify_UpdateGem, or that listener stays registered
            // after disposal.
            mModuleMgr.AddNotifyListener("ItemNotify_UpdateGold", UpdateUi);
            mModuleMgr.AddNotifyListener("ItemNotify_UpdateDiamond", UpdateUi);
            mModuleMgr.AddNotifyListener("UserNotify_ChangeName", UpdateUi);
            mModuleMgr.AddNotifyListener("UserNotify_ChangeHeadIcon", UpdateUi);
            mModuleMgr.AddNotifyListener("UserNotify_ChangeRank", UpdateUi);
            mModuleMgr.AddNotifyListener("VipNotify_UpdateVipInfo", UpdateUi);
            mModuleMgr.AddNotifyListener("ItamNotify_UpdateGem", UpdateUi);
            m_labGoldCount.m_btnAdd.onClick.Add(EnterGoldMall);
            m_labDiamondCount.m_btnAdd.onClick.Add(EnterDiamondMall);
            m_labGemCount.m_btnAdd.onClick.Add(EnterGemMall);
            m_texHeadIcon.onClick.Add(OnClickHead);
            mTips = (Tips)m_tips;
        }

        /// <summary>
        /// 面板添加到舞台上的显示
        /// </summary>
        private void OnAddedToStateHandler()
        {
            // Refreshing on each stage add shows current values even if notifications fired while
            // the bar was off stage; passing null is fine because UpdateUi never reads its
            // argument.
            UpdateUi(null);
        }

        public override void Dispose()
        {
            base.Dispose();
            m_labGoldCount.m_btnAdd.onClick.Remove(EnterGoldMall);
            m_labDiamondCount.m_btnAdd.onClick.Remove(EnterDiamondMall);
            m_labGemCount.m_btnAdd.onClick.Remove(EnterGemMall);
            m_texHeadIcon.onClick.Remove(OnClickHead);
            mModuleMgr.RemoveNotifyListener("UserNotify_ChangeHeadIcon", UpdateUi);
            mModuleMgr.RemoveNotifyListener("UserNotify_ChangeName", UpdateUi);
            mModuleMgr.RemoveNotifyListener("VipNotify_UpdateVipInfo", UpdateUi);
            mModuleMgr.RemoveNotifyListener("UserNotify_ChangeRank", UpdateUi);
            mModuleMgr.RemoveNotifyListener("ItemNotify_UpdateGold", UpdateUi);
            mModuleMgr.RemoveNotifyListener("ItemNotify_UpdateDiamond", UpdateUi);
            mModuleMgr.RemoveNotifyListener("ItamNotify_UpdateGem", UpdateUi);
            onAddedToStage.Remove(OnAddedToStateHandler);
        }

        private void UpdateUi(CallbackVo callbackVo)
        {
            // The rank icon and label need Self to be non-null and GetRankData to return an entry
            // for its Rank.
            UserInfoVo self = Data.AppCache.UserCache.Self;
            m_labGoldCount.text = GameMgr.gold.ToString();
            m_labDiamondCount.text = GameMgr.diamond.ToString();
            m_labGemCount.text = GameMgr.gem.ToString();
            m_texHeadIcon.url = UserHelper.GetUserFaceIcon(GameMgr.curFace);
            m_texRankIcon.url = UserHelper.GetRankIcon(self.Rank);
            m_txtUserName.text = GameMgr.userName;
            // Appends a full-width colon after the rank name.
            m_txtRank.text = Singleton<DataMgr>.Inst.GetRankData(self.Rank).name + "：";
            m_txtVipLv.text = Data.AppCache.VipCache.VipLevel.ToString();
        }

        public void ShowHeadTips(string tips, float showTime = 2.0f)
        {
            // showTime defaults to 2 seconds and is passed through unchanged.
            mTips.ShowTips(tips, showTime);
        }

        public void ShowCloseBtn(bool show)
        {
            m_btnBack.visible = show;
        }

        /// <summary>
        /// 是否显示加号按钮
        /// </summary>
        /// <param name="show"></param>
        public void ShowAddBtn(bool show)
        {
            // Hiding only changes visibility; the click handlers stay attached.
            m_labGoldCount.m_btnAdd.visible = show;
            m_labDiamondCount.m_btnAdd.visible = show;
            m_labGemCount.m_btnAdd.visible = show;
        }

        public void SetHeadTouchable(bool canTouch)
        {
            m_texHeadIcon.touchable = canTouch;
        }

        private void OnClickHead()
        {
            AudioMgr.GetInstance().PlaySound("button");
            // IsExist is checked before Inst is read, and the VIP panel is backed out of before
            // the role panel opens.
            if (MonSingleton<VIPModule>.IsExist() && Singleton<Data.Model.Vip.VipCache>.Inst.IsVipOpen)
            {
                MonSingleton<VIPModule>.Inst.BackVipPanel();
            }
            Singleton<PanelMgr>.Inst.OpenPanel("RoleInfoPanel", null);
        }

        private void EnterGoldMall()
        {
            AudioMgr.GetInstance().PlaySound("button");
            if (MonSingleton<VIPModule>.IsExist() && Singleton<Data.Model.Vip.VipCache>.Inst.IsVipOpen)
                MonSingleton<VIPModule>.Inst.BackVipPanel();
            MonSingleton<BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
        }

        private void EnterDiamondMall()
        {
            AudioMgr.GetInstance().PlaySound("button");
            if (MonSingleton<VIPModule>.IsExist() && Singleton<Data.Model.Vip.VipCache>.Inst.IsVipOpen)
                MonSingleton<VIPModule>.Inst.BackVipPanel();
            MonSingleton<BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Diamond);
        }

        private void EnterGemMall()
        {
            AudioMgr.GetInstance().PlaySound("button");
            // When the gem mall module is missing, the method returns after the sound and before
            // the VIP check, so an open VIP panel stays open.
            if (MonSingleton<GemMallModule>.Inst == null)
                return;
            if (MonSingleton<VIPModule>.IsExist() && Singleton<Data.Model.Vip.VipCache>.Inst.IsVipOpen)
                MonSingleton<VIPModule>.Inst.BackVipPanel();
            MonSingleton<GemMallModule>.Inst.EnterGemMall();
        }
    }
}
