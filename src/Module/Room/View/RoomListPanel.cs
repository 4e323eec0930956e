/*
 * Runs the lobby screen that lists the game rooms. It also switches the screen between its top
 * menu and the room list. OnInit caches the top bar, the menu and the warhead cache; OnOpen then
 * wires click handlers and owner events, fills the room online counts, shows the login-location
 * notice, may auto-enter a room and picks the start page. The m_cType controller has four pages:
 * "Main"/"Sub" and "Main2"/"Sub2", where the "2" forms are used while the warhead feature is open.
 * OnUpdate counts down the login notice, refreshes red-tip buttons and drives the cut-scene shader
 * until it dispatches CutSceneFinish. The warhead region keeps a small rank list in sync with the
 * cache.
 */
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Extend;
using Module.Common;
using Protocol.Common;
using UnityEngine;
using UIBase.Room;
using Core;
using UIBase.Common;
using Core.Util;
using Core.Net;
using Data.Model.Warhead;
using Core.Module;
using Data;
using Data.CfgData.Dao;
using Module.Common.View;
using Module.Item;
using Module.Guide;
using Helpers;
using Module.VIP;
using Helpers.HandlerByTime;
using Data.User;
using Module.Room;
using Module.Room.Event;
using Core.Rsp;
using Module.Notice;
using Module.Energy;
using Module.OfficialRecommendation;
using Module.Shiftwork;
using Module.Set;
using MSG;
using XLua;
using Module.Warhead;
using Core.Panel;
using Data.Achievement;
using Module.Achievement;
using Module.ExchangeMall;
using Module.Order;
using Module.Activities;
using Module.Comsume;
using UnityEngine.U2D;

namespace Module.Room.View
{
    public class RoomListPanel : UIBaseRoomListPanel
    {
        private UserInfoTopBar mUserInfoBar; //顶部信息区
        private UIBaseFunctionMenu mBtnMenu; //顶部活动入口按钮
        /// <summary>
        /// Shader progress for the cut scene; SetCutSceneHandler resets it to 0.5 and OnUpdate
        /// raises it by 0.02 per frame.
        /// </summary>
        private float mRadio;
        /// <summary>
        /// Seconds left before OnUpdate hides m_ipTips; NoticeLoginExcetion sets it back to 5 each
        /// time it shows the tip.
        /// </summary>
        private float mIpExceptionTime = 5f; //登录地址异常持续时间
        /// <summary>
        /// Slots polled by OnUpdate; OnOpen fills indices 0, 1, 3 and 4 and leaves 2 null, which
        /// the update loop skips.
        /// </summary>
        private BaseFunBtn[] mRedTipsBtns = new BaseFunBtn[5];
        #region 弹头
        private GListExt<DanTouRankInfo> mGListWarhead;
        private WarheadCache mWarheadCache;

        #endregion

        protected override void OnInit()
        {
            PanelMgr.BackLock = false;
            mUserInfoBar = m_infoBar as UserInfoTopBar;
            mBtnMenu = m_IconMenu;
            // Must run here, before OnOpen, because EnterMainUi and EnterSubUi read
            // mWarheadCache.IsOpen.
            OnInit_Warhead();
        }

        public override bool CanBack { get { return false; } }

        public override bool OnOpen(object[] paramList)
        {
            m_btnDjs.m_txtDjsTime.text = Data.AppCache.BattleCache.GrandPrixVo.BeginTime + "~" + Data.AppCache.BattleCache.GrandPrixVo.EndTime;
            m_btnClassics.m_guide.visible = false;
            m_Room1.m_guide.visible = false;
            (m_Room1.m_guide as UIBaseGuide).m_cType.selectedIndex = 1;
            m_cutSceneAnimation.visible = false;
            m_cType.selectedIndex = 0;
            mUserInfoBar.ShowCloseBtn(false);
            InitPanelGuide();
            mUserInfoBar.m_btnBack.onClick.Add(BackToMain);
            m_btnNewbieGift.onClick.Add(BuyNewbieGiftBtn);
            mBtnMenu.m_btnCustomerService.onClick.Add(OnClickKefuHandler);
            mBtnMenu.m_btnNotice.onClick.Add(Announcement);
            mBtnMenu.m_btnSet.onClick.Add(SetingBtn);
            m_btnClassics.onClick.Add(EnterClassicsBattleUi);
            m_btnDjs.onClick.Add(ShowDjsUi);
            m_btnBag.onClick.Add(ItemBtn);
            m_btnWarheadInstructions.onClick.Add(ItemWarheadTradePanel);
            m_btnQuickEnter.onClick.Add(QuickStartBtn);
            m_btnEnterHorn.onClick.Add(EnterHornInputText);
            // Rebuilt on every open, so red-tip views from an earlier open are no longer polled.
            mRedTipsBtns = new BaseFunBtn[5];
            // The trailing integers are passed through to FuncBtnView unchanged.
            mRedTipsBtns[0] = new FuncBtnView(m_btnActivity, OnClickActivityHandler, 0, 1, 2, 3, 8);
            mRedTipsBtns[1] = new BtnDailyTaskView(m_btnDaily);
            mRedTipsBtns[3] = new FuncBtnView(m_btnVip, OnClickVipHandler, 4);
            mRedTipsBtns[4] = new FuncBtnView(m_btnMail, OnCliekMailHandler, 8);
            new BtnGameMallView(m_btnMall);
            new BtnExchangeMallView(m_btnExchangeMall);
            m_Room1.onClick.Add(SelectRoom);
            m_Room2.onClick.Add(SelectRoom);
            m_Room3.onClick.Add(SelectRoom);
            mOwner.AddEventListener(RoomEvent.UpdateOnlineCount,
                UpdateOnlinePlayerCountHandler);
            mOwner.AddEventListener(RoomEvent.SetCutScene, SetCutSceneHandler);
            mOwner.AddEventListener(RoomEvent.RefreshDjsTime, RefreshDjsTimeHandler);
            mOwner.AddEventListener(RoomEvent.FinishGuide, FinishGuideHandler);
            mOwner.AddEventListener(DailyTaskNotify.TaskFinish, PopTaskCompleteTipsHandler);
            mOwner.AddEventListener(RoomEvent.PopLoginException, PopLoginExceptionHandler);
            m_cType.onChanged.Add(MenuChange);
            LoadRoomList();
            NoticeLoginExcetion();
            // A positive AutoEnterZoneId asks for a direct jump into that room as soon as the
            // lobby opens.
            if (GameMgr.AutoEnterZoneId > 0)
            {
                // The id is copied and the global is reset to -1 before entering, so reopening the
                // panel does not jump again.
                int id = GameMgr.AutoEnterZoneId;
                // 清除 跳转房间ID  
                GameMgr.AutoEnterZoneId = -1;
                RoomListData room = DataMgr.Inst.GetRoomList(id);
                // The jump is dropped when the room has no config or is marked hidden (hide == 1).
                if (room != null && room.hide != 1)
                {
                    EnterRoom(id);
                }
            }

            //弹头
            OnOpen_Warhead(paramList);
            // Runs after OnOpen_Warhead, so the page choice ("Main" or "Main2") uses the current
            // warhead state.
            EnterMainUi();

            //签到界面自动跳转
            if (Data.AppCache.BattleCache.GrandPrixVo.AutoGoto)
            {
                // The flag is cleared first so the grand-prix panel opens only once per request.
                Data.AppCache.BattleCache.GrandPrixVo.AutoGoto = false;
                ShowDjsUi();
            }
            return true;
        }

        private void MenuChange()
        {
            // Only the "Sub" page stops the two button transitions; every other page, "Sub2"
            // included, plays them.
            switch (m_cType.selectedPage)
            {
                case "Sub":
                    m_btnClassics.m_t0.Stop();
                    m_btnDjs.m_t0.Stop();
                    break;
                default:
                    m_btnClassics.m_t0.Play();
                    m_btnDjs.m_t0.Play();
                    break;
            }
        }

        /// <summary>
        /// 进入主界面
        /// </summary>
        private void EnterMainUi()
        {
            //弹头
            if (mWarheadCache.IsOpen)
            {
                m_cType.selectedPage = "Main2";
            }
            else
            {
                m_cType.selectedPage = "Main";
            }
        }
        /// <summary>
        /// 进入下级班次界面
        /// </summary>
        private void EnterSubUi()
        {
            if(mWarheadCache.IsOpen)
            {
                m_cType.selectedPage = "Sub2";
            }
            else
            {
                m_cType.selectedPage = "Sub";
            }
            
        }

        protected override void OnClose()
        {
            m_cType.onChanged.Remove(MenuChange);
            OnClose_Warhead();
        }

        /// <summary>
        /// 更新模块方法
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Keeps counting down even while the tip is already hidden; it stops at exactly 0.
            if (mIpExceptionTime > 0f)
            {
                mIpExceptionTime -= Time.deltaTime;
                if (mIpExceptionTime <= 0f)
                {
                    mIpExceptionTime = 0f;
                    m_ipTips.visible = false;
                }
            }

            // 总照顾活动，首页倒计时
            if (Data.AppCache.ActivitiesCache.NewbieGift.IsBought || Data.AppCache.ActivitiesCache.NewbieGift.CountDownTime == 0)
            {
                m_btnNewbieGift.visible = false;
            }

            for (int i = 0; i < mRedTipsBtns.Length; i++)
            {
                var btn = mRedTipsBtns[i];
                if (btn != null)
                {
                    btn.Update();
                }
            }

            // From 0.5 the value passes 1.1 after about 30 frames. From then on CutSceneFinish is
            // dispatched every frame until something hides m_cutSceneAnimation.
            if (m_cutSceneAnimation.visible)
            {
                mRadio += 0.02f;

                m_cutSceneAnimation.m_cutSceneAnimation.material.SetFloat("_Radio", mRadio);

                if (mRadio > 1.1f)
                {
                    mOwner.DispatchEvent(RoomEvent.CutSceneFinish);
                }
            }
        }

        public void LoadRoomList()
        {
            // Loop values 1..3 map to room ids 2..4, the three ids SetRoomPlayerCount can place
            // into m_Room1..m_Room3.
            for (int count = 1; count <= 3; count++)
            {
                RoomListData roomList = DataMgr.Inst.GetRoomList(count + 1);
                if (roomList.hide == 1)
                {
                    continue;
                }
                // Shows the configured minimum (count 0) until real numbers arrive.
                SetRoomPlayerCount(roomList.id, 0);
            }
            // Live counts come back through RoomEvent.UpdateOnlineCount and are applied by
            // UpdateOnlinePlayerCountHandler.
            mOwner.DispatchEvent(RoomEvent.ReqRoomOnlinePlayerCount);
        }

        /// <summary>
        /// 通知异地登陆
        /// </summary>
        private void NoticeLoginExcetion()
        {
            if (!string.IsNullOrEmpty(GameMgr.CurLoginLocation))
            {
                m_ipTips.visible = true;
                (m_ipTips as UIBaseIpTips).m_txtContent.text = string.Format("注意：两次登录位置不一致\r\n本次登录地址为：[color=#ff0033]{0}[/color]", GameMgr.CurLoginLocation);
                mIpExceptionTime = 5f;
                // Clearing the location means the same notice is not shown again when
                // PopLoginException repeats.
                GameMgr.CurLoginLocation = string.Empty;
            }
            else
            {
                m_ipTips.visible = false;
            }
        }

        private void SetCutSceneHandler(CallbackVo callbackVo)
        {
            Material xx;
            // The event's only parameter is the material whose main texture and shader draw the
            // transition.
            callbackVo.GetParams(out xx);

            m_cutSceneAnimation.visible = true;
            // Restarting at 0.5 means every cut scene takes the same number of frames to reach the
            // 1.1 finish threshold.
            mRadio = 0.5f;
            m_cutSceneAnimation.m_cutSceneAnimation.texture = new NTexture(xx.mainTexture);
            m_cutSceneAnimation.m_cutSceneAnimation.material = xx;
            m_cutSceneAnimation.m_t0.Play();
        }

        private void RefreshDjsTimeHandler(CallbackVo callbackVo)
        {
            m_btnDjs.m_txtDjsTime.text = Data.AppCache.BattleCache.GrandPrixVo.BeginTime + "~" + Data.AppCache.BattleCache.GrandPrixVo.EndTime;
        }

        /// <summary>
        /// 初始化界面引导
        /// </summary>
        private void InitPanelGuide()
        {
            // Step 0 points at the classics button and step 1 at the first room. Other steps show
            // no hint, and hints already shown are not hidden.
            int step = GuideModule.Inst.GetGuideStep(Enums.GuideType.Common);
            switch (step)
            {
                case 0:
                    if (!m_btnClassics.m_guide.visible)
                        m_btnClassics.m_guide.visible = true;
                    break;
                case 1:
                    if (!m_Room1.m_guide.visible)
                        m_Room1.m_guide.visible = true;
                    break;
            }
        }

        private void FinishGuideHandler(CallbackVo callbackVo)
        {
            Enums.GuideType guideType;
            int step;
            callbackVo.GetParams(out guideType, out step);

            // Finished steps of other guide types do not affect this panel.
            if (guideType != Enums.GuideType.Common)
            {
                return;
            }

            // Shows the hint for the step reported by the event, using the same step-to-hint
            // mapping as InitPanelGuide.
            switch (step)
            {
                case 0:
                    if (!m_btnClassics.m_guide.visible)
                        m_btnClassics.m_guide.visible = true;
                    break;
                case 1:
                    if (!m_Room1.m_guide.visible)
                        m_Room1.m_guide.visible = true;
                    break;
            }
        }

        private void PopTaskCompleteTipsHandler(CallbackVo callbackVo)
        {
            mUserInfoBar.ShowHeadTips("有一个任务完成了", 2);
        }

        private void PopLoginExceptionHandler(CallbackVo callbackVo)
        {
            NoticeLoginExcetion();
        }

        /// <summary>
        /// 更新房间在线人数Handler
        /// </summary>
        /// <param name="callbackVo"></param>
        private void UpdateOnlinePlayerCountHandler(CallbackVo callbackVo)
        {
            List<RoomPlayerCount> rooms;
            callbackVo.GetParams(out rooms);
            // Each entry is applied on its own, so a room missing from the list keeps its previous
            // text.
            foreach (RoomPlayerCount room in rooms)
            {
                SetRoomPlayerCount(room.RoomId, room.PlayerCount);
            }
        }

        /// <summary>
        /// 修改房间最小在线人数
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private bool SetRoomPlayerCount(int roomId, int count)
        {
            // Returns false only when the room has no config. Unmapped ids still return true after
            // logging a warning.
            RoomListData roomCfg = RoomListDao.Inst.GetCfg(roomId);
            if (roomCfg == null)
            {
                return false;
            }
            // Shown number = configured minimum + live count; for example displayPeopleMin 100 and
            // count 25 gives "zx 125 r".
            string onlinePlayerCount = string.Format("zx {0} r", roomCfg.displayPeopleMin + count);
            // Offset by one: room id 2 fills m_Room1, 3 fills m_Room2 and 4 fills m_Room3. Id 1
            // and anything above 4 go to the warning branch.
            switch (roomId - 1)
            {
                case 1: m_Room1.m_txtOnlineCount.text = onlinePlayerCount; break;
                case 2: m_Room2.m_txtOnlineCount.text = onlinePlayerCount; break;
                case 3: m_Room3.m_txtOnlineCount.text = onlinePlayerCount; break;
                default:
                    Debug.LogWarning("该房间在线信息不用显示，roomId=" + roomId);
                    break;
            }
            return true;
        }

        /// <summary>
        /// 进入新手礼包界面
        /// </summary>
        private void BuyNewbieGiftBtn()
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            ActivitiesModule.Inst.ShowNewbieGiftPanel();
        }

        private void OnCliekMailHandler(GComponent btn)
        {
            AudioMgr.GetInstance().PlaySound("effect_get_mail", false);
            PanelMgr.Inst.OpenPanel("MailPanel", null);
        }


        /// <summary>
        /// 点击客服
        /// </summary>
        private void OnClickKefuHandler()
        {
            CommonModule.Inst.OpenKefuWnd();
        }

        /// <summary>
        /// 公告点击
        /// </summary>
        private void Announcement()
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            NoticeModule.Inst.OpenNoticeWnd();
        }

        /// <summary>
        /// 设置点击
        /// </summary>
        private void SetingBtn()
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            SetModule.Inst.OpenSetPanel();
        }

        /// <summary>
        /// 礼包点击
        /// </summary>
        private void OnClickActivityHandler(GComponent btn)
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            Menu.GetInstance().GoActivity(false);
            Menu.GetInstance().goNewPayAward = false;
        }

        private void OnClickVipHandler(GComponent btn)
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            VIPModule.Inst.ShowVipPanel();
        }
        /// <summary>
        /// 背包点击
        /// </summary>
        private void ItemBtn()
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            ItemModule.Inst.ShowItemPanel();
        }

        private void ItemWarheadTradePanel()
        {
            AudioMgr.Inst.PlaySound("button", false);
            ItemModule.Inst.ShowWarheadTradePanel();
        }

        private void EnterHornInputText()
        {
            Core.Singleton<PanelMgr>.Inst.OpenPanel("HornInputTextPanel", null);
        }
        /// <summary>
        /// 点击了普通玩法的按钮
        /// </summary>
        private void EnterClassicsBattleUi()
        {
            if (m_btnClassics.m_guide.visible)
            {
                // Guide step 1 is completed here. The hint is hidden only if GuideModule accepts
                // the completion.
                if (GuideModule.Inst.FinishGuide(1, Enums.GuideType.Common))
                {
                    m_btnClassics.m_guide.visible = false;
                }
            }
            AudioMgr.GetInstance().PlaySound("button", false);
            // The back button is shown on the room-list page; BackToMain hides it again.
            mUserInfoBar.ShowCloseBtn(true);
            EnterSubUi();
        }

        /// <summary>
        /// 返回主menu
        /// </summary>
        private void BackToMain()
        {
            AudioMgr.GetInstance().PlaySound("cancel", false);
            mUserInfoBar.ShowCloseBtn(false);
            EnterMainUi();
        }

        /// <summary>
        /// 显示打靶界面
        /// </summary>
        private void ShowDjsUi()
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            RoomModule.Inst.ShowGrandPrixPanel();
        }

        /// <summary>
        /// 选择房间
        /// </summary>
        /// <param name="context"></param>
        private void SelectRoom(EventContext context)
        {
            AudioMgr.GetInstance().PlaySound("button", false);
            GObject sender = context.sender as GObject;
            // Takes the room index from the sender's name after its first four characters. A
            // sender named Room2 gives 2 and requests room 3, matching the offset in
            // SetRoomPlayerCount. int.Parse throws if that suffix is not a number.
            int tagIndex = int.Parse(sender.name.Substring(4));
            EnterRoom(tagIndex + 1);
        }

        /// <summary>
        /// 快速开始
        /// </summary>
        private void QuickStartBtn()
        {
            // Completes guide step 2 before entering; EnterRoom repeats the check, which then
            // finds the hint already hidden if this call succeeded.
            if (m_Room1.m_guide.visible)
            {
                if (GuideModule.Inst.FinishGuide(2, Enums.GuideType.Common))
                {
                    m_Room1.m_guide.visible = false;
                }
            }
            AudioMgr.GetInstance().PlaySound("button", false);
            // The room id comes from DataMgr and is passed on without checking it here.
            int roomId = DataMgr.Inst.GetQuickStartRoom();
            EnterRoom(roomId);
        }

        /// <summary>
        /// 请求进入房间
        /// </summary>
        /// <param name="roomId"></param>
        private void EnterRoom(int roomId)
        {
            // Every path into a room, including the auto-jump in OnOpen, completes guide step 2 if
            // its hint is showing.
            if (m_Room1.m_guide.visible)
            {
                if (GuideModule.Inst.FinishGuide(2, Enums.GuideType.Common))
                {
                    m_Room1.m_guide.visible = false;
                }
            }
            // This only sends the request; the move into the room is handled by RoomModule.
            RoomModule.Inst.ReqEnterRoom(roomId);
        }
        #region 弹头接口

        private void OnInit_Warhead()
        {
            mWarheadCache = Data.AppCache.WarheadCache;

            // Binds the rank list to WarheadRanksRenderer; assigning mGListWarhead.Data later
            // redraws it.
            mGListWarhead = new GListExt<DanTouRankInfo>(m_smallWarheadRenk.m_listRank, (WarheadRanksRenderer));
        }

        private void WarheadRanksRenderer(int index, DanTouRankInfo itemData, GObject item, bool isSelect)
        {
            var renderObj = (UIBaseDantouRank)item;

            renderObj.m_txtUserName.text = itemData.Name;
            renderObj.m_txtCount.text = itemData.Count.ToString();
            renderObj.m_iconHead.url = UserHelper.GetUserFaceIcon(itemData.FaceId);

            // The first three rows take the "NO1"–"NO3" styles; every later row uses "More".
            switch (index)
            {
                case 0:
                    renderObj.m_ctrlType.selectedPage = "NO1";
                    break;
                case 1:
                    renderObj.m_ctrlType.selectedPage = "NO2";
                    break;
                case 2:
                    renderObj.m_ctrlType.selectedPage = "NO3";
                    break;
                default:
                    renderObj.m_ctrlType.selectedPage = "More";
                    break;
            }
        }

        private void OnOpen_Warhead(object[] paramList)
        {
            // Rank, feature-switch and VIP changes all re-run ChangeWarheadShow, because any of
            // them may change WarheadCache.IsOpen.
            mOwner.AddEventListener("UserNotify_ChangeRank", ChangeWarheadShow);
            mOwner.AddEventListener("CommonNotify_UpdateSwitch", ChangeWarheadShow);
            mOwner.AddEventListener("VipNotify_UpdateVipInfo", ChangeWarheadShow);
            mOwner.AddEventListener("WarheadNotify_UpdateRanks", UpdateWarheadHandler);

            m_btnWarheadInstructions.visible = Data.AppCache.WarheadCache.IsOpen;
            m_WarheadTip.visible = Data.AppCache.WarheadCache.IsOpen;
            m_smallWarheadRenk.onClick.Add(OpenRanksPanel);

            // Draws the cached ranks right away, then asks the server for fresh ones, which arrive
            // through WarheadNotify_UpdateRanks.
            UpdateWarheadRanks();
            WarheadModule.Inst.ReqUpdateRanks(1, 3);
        }
        private void ChangeWarheadShow(CallbackVo callbackVo)
        {
            // Keeps the user on the same level (main or sub) and only swaps to the page variant
            // that matches the current IsOpen.
            switch (m_cType.selectedPage)
            {
                case "Sub":
                case "Sub2":
                    EnterSubUi();
                    break;
                default:
                    EnterMainUi();
                    break;
            }

            m_btnWarheadInstructions.visible = Data.AppCache.WarheadCache.IsOpen;
            m_WarheadTip.visible = Data.AppCache.WarheadCache.IsOpen;
        }

        private void OnClose_Warhead()
        {
            // Only the rank-list click is unhooked here; MenuChange is removed separately in
            // OnClose.
            m_smallWarheadRenk.onClick.Remove(OpenRanksPanel);
            
        }

        private void UpdateWarheadHandler(CallbackVo callbackVo)
        {
            UpdateWarheadRanks();
        }

        private void UpdateWarheadRanks()
        {
           
            // Replaces the whole list with the cache's SmallRanks; rows are styled by position in
            // WarheadRanksRenderer.
            mGListWarhead.Data = mWarheadCache.SmallRanks;
            
        }

        private void OpenRanksPanel()
        {
            WarheadModule.Inst.ShowRanksPanel();
        }
    #endregion
    }
}
