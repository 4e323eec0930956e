/*
 * Runs the login flow and the daily gift and reward exchanges that share this module. OnInit loads
 * the UI package, registers the panels, and hooks server messages and UI events. It then calls
 * EnterLogin, which opens the login panel and polls a status URL before sending the
 * LoginNotify_CanLogin notification. UI events turn into outgoing requests, sent over one-off
 * TcpRequests or the module's SendMsg. Their replies update the shared GameMgr state, item totals
 * and caches, show popups, and dispatch refresh events back to the panels. Update handles the
 * Android back key by closing a panel or asking whether to log out or quit.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;

using Core.Panel;
using Core.Net;
using Core.Utils;
using Core.Module;
using Core;
using static Data.AppCache;
using Data.Model;
using Data.Model.Item;
using Data.Model.Shop;
using Data.CfgData.Dao;
using Managers;
using Module.Common;
using Module.Common.View;
using Module.RoleInfo;
using Module.Statistics;
using Module.Hint;
using Module.Shop;
using Module.Rank;
using Module.Login.View;
using Module.WorldConquer;
using Module.Notice;
using Module.Navbar;
using Module.Item;
using Protocol.Common;
using Protocol.Authorize;
using Protocol.Weapon;
using Protocol;
using Protocol.Activity;
using Protocol.Game;
using Protocol.AntiDataBase;
using UIBase.Login;
using UnityEngine;
using FairyGUI;
using Helpers;

namespace Module.Login
{
    /// <summary>
    /// Singleton-style module whose handlers are wired in OnInit and partly unwired in OnDispose.
    /// </summary>
    public class LoginModule : BaseModule<LoginModule>
    {
        public LoginModule()
        {
        }

        /// <summary>
        /// Phone number and password from the last find-password request, kept so that
        /// ResFindPasswordBackHandler can use them as the auto-login credentials. A newer request
        /// overwrites them before an older reply arrives.
        /// </summary>
        private string mPhoneNum;
        private string mPassword;

        protected override string GetId()
        {
            return "Login";
        }

        /// <summary>
        /// Order matters: the UI package and its bindings are added before the panels that use its
        /// resource URLs are registered. All listeners are in place before EnterLogin runs, so
        /// early server messages are handled.
        /// </summary>
        protected override void OnInit()
        {
            UIPackage.AddPackage("UIRes/Login");

            LoginBinder.BindAll();

            RegisterPanel<LoginPanel>("Login.LoginPanel", "ui://k1v7axzgcul22", LayerType.Panel);
            RegisterPanel<YonghuxieyiPanel>("Login.YonghuxieyiPanel", "ui://k1v7axzgn62s2k", LayerType.Panel);
            RegisterPanel<ZhanghaodengluPanel>("Login.ZhanghaodengluPanel", "ui://k1v7axzgn62s2d", LayerType.Panel);
            RegisterPanel<ZhaohuimimaPanel>("Login.ZhaohuimimaPanel", "ui://k1v7axzgn62s21", LayerType.Panel);    // 注册找回密码窗口
            RegisterPanel<LandingactivitiePanel>("Login.LandingactivitiePanel", "ui://k1v7axzgk41d3", LayerType.Panel);

            AddMsgListener<S2C10013>(SynRoomlistCfgHandler);
            AddMsgListener<S2C10014>(SynOnlineRewardCfgHandler);
            AddMsgListener<S2C10706>(RepGetLoginReward);                                                                            // 获取登陆奖励
            AddMsgListener<S2C10700>(InActiveHandler);
            AddMsgListener<S2C10705>(GetGiftAwardHandler);
            AddMsgListener<S2C10703>(EnterGiftInHandler);

            AddEventListener("LoginEvent_GetVerificationCode", GetVerifyCodeHandler);
            AddEventListener("LoginEvent_FindPasswordBack", FindPasswordBackHandler);
            AddEventListener("LoginEvent_GetLoginReward", RequestLoginRewardHandler);
            AddEventListener("LoginEvent_GetGiftReward", RequestGetRewardHandler);
            AddEventListener("LoginEvent_EnterGiftPanel", EnterGiftAwardHandler);

            EnterLogin();
        }

        /// <summary>
        /// Polled per frame; only the Escape key press matters.
        /// </summary>
        private void Update()
        {
            // Android返回
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // While the panel manager's back lock is set, the key is ignored completely.
                if (PanelMgr.BackLock)
                {
                    return;
                }

                // A non-null result from Back ends handling, so the exit or logout prompt appears
                // only when Back returns null.
                if (Singleton<PanelMgr>.Inst.Back() != null)
                {
                    return;
                }

                // A live connection offers a return to the login screen; without one, the prompt
                // offers to quit the app.
                if (NetMgr.Inst.Connected)
                {
                    TipsHelper.ShowMsgBox2("是否返回登录界面", "提示", GobackLoginHandler, MsgBox.Button.OkCancel, "确认", "取消");
                }
                else
                {
                    TipsHelper.ShowMsgBox2("是否退出游戏", "提示", ExitGameHandler, MsgBox.Button.OkCancel, "确认", "取消");
                }
            }
        }

        private void ExitGameHandler(MsgBox msgBox)
        {
            if (msgBox.ClickButton == MsgBox.Button.Ok)
            {
                AudioMgr.GetInstance().PlaySound("cancel", false, true, 1.0f, false);
                // Statistics are told about the exit before Application.Quit ends the app.
                MonSingleton<StatisticsModule>.Inst.ExitGame();
                Application.Quit();
            }
        }

        private void GobackLoginHandler(MsgBox msgBox)
        {
            if (msgBox.ClickButton == MsgBox.Button.Ok)
            {
                AudioMgr.GetInstance().PlaySound("cancel", false, true, 1.0f, false);

                // The TypeSDK and Tencent SDK checks are exclusive paths because each one returns.
                // TypeSDK is checked first, and the plain NetMgr.Close runs only when neither SDK
                // is in use.
                if (TypeSDKModule.Inst.UseSDK)
                {
                    try
                    {
                        TypeSDKModule.Inst.Logout();
                    }
                    catch (Exception e)
                    {
                        // If the SDK logout throws, the network connection is still closed so the
                        // client leaves the session.
                        Debug.LogError("TypeSdk Logout error, 改调用NetMgr.Inst.Close(null): " + e);
                        NetMgr.Inst.Close(null);
                    }
                    return;
                }

                if (TencentSDK.Inst.UseSDK)
                {
                    try
                    {
                        TencentSDK.Inst.TencentLogout();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("TencentSDK Logout error, 改调用NetMgr.Inst.Close(null)：" + e);
                        NetMgr.Inst.Close(null);
                        // Unlike the TypeSDK path, the exception is rethrown after closing, so it
                        // propagates out of the dialog callback.
                        throw;
                    }
                    return;
                }

                NetMgr.Inst.Close(null);
            }
        }

        /// <summary>
        /// 数据配置表的同步信息
        /// </summary>
        /// <param name="msg"></param>
        private void SynRoomlistCfgHandler(S2C10013 msg)
        {
            // Patches the locally loaded room config entries in place with server limits. Ids with
            // no local entry, where GetCfg returns null, are skipped.
            foreach (RoomListCfg item in msg.RoomListCfg)
            {
                RoomListData temp = Core.Singleton<RoomListDao>.Inst.GetCfg(item.Id);

                if (temp != null)
                {
                    temp.rankLimitMin  = item.MinRank;
                    temp.vipLimitMin   = item.MinVipLevel;
                    temp.displayPeopleMin = item.MinOnlineCount;
                }
            }
        }

        /// <summary>
        /// 每日在线奖励信息
        /// </summary>
        /// <param name="msg"></param>
        private void SynOnlineRewardCfgHandler(S2C10014 msg)
        {
            OnlineRewardsCache.SetDataByMsg(msg.OnlineAwardCfg);
        }

        /// <summary>
        /// Skipped entirely when GameMgr.clientLogin is set. Otherwise the login panel opens at
        /// once, and the server status check runs alongside it as a coroutine.
        /// </summary>
        private void EnterLogin()
        {
            if (!GameMgr.clientLogin)
            {
                Singleton<PanelMgr>.Inst.OpenPanel("LoginPanel", null);
                StartCoroutine(GetSerState());
            }
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="callbaclVo">1:请求获取验证码的手机号</param>
        private void GetVerifyCodeHandler(CallbackVo callbackVo)
        {
            // The phone number is the only parameter read from the event.
            string phoneNum;
            callbackVo.GetParams(out phoneNum);

            C2S10009 msg = new C2S10009();
            msg.PhoneNum = phoneNum;

            // 1表示手机端
            msg.Source   = 1;

            string netUrl = NetMgr.GetSerIp();

            // The request goes straight to the server IP as its own TcpRequest, not through
            // SendMsg. The reply goes to CallbackHandler, not to a registered message listener.
            new TcpRequest<S2C10009>(netUrl, msg, CallbackHandler);
        }

        /// <summary>
        /// 获取验证码后的回调方法
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="responseVo"></param>
        private void CallbackHandler(S2C10009 msg, ResponseVo responseVo)
        {
            // Transport errors and non-zero server result codes are reported separately. A zero
            // result shows nothing.
            if (responseVo.HasError)
            {
                TipsHelper.ShowMsgBox("获取验证码失败:" + responseVo.ErrorInfo);
                return;
            }

            if (msg.Result != 0)
            {
                TipsHelper.ShowMsgBox("获取验证码失败:" + LoginEnumHelper.GetFindPwdVerifyErr(msg.Result));
            }
        }

        /// <summary>
        /// 注册调用找回密码
        /// </summary>
        /// <param name="callbackVo"></param>
        private void FindPasswordBackHandler(CallbackVo callbackVo)
        {
            int    verifyCode;

            // Parameter order from the event is phone, new password, then the numeric verification
            // code.
            callbackVo.GetParams(out mPhoneNum, out mPassword, out verifyCode);

            C2S10010 msg  = new C2S10010();
            msg.PhoneNum   = mPhoneNum;

            msg.Passwd     = mPassword;

            msg.Code       = verifyCode;

            msg.Source     = 1;

            string netUrl  = NetMgr.GetSerIp();

            new TcpRequest<S2C10010>(netUrl, msg, ResFindPasswordBackHandler);
        }

        private void ResFindPasswordBackHandler(S2C10010 msg, ResponseVo responseVo)
        {
            if (responseVo.HasError)
            {
                UnityEngine.Debug.LogError("密码找回失败:" + responseVo.ErrorInfo);
                TipsHelper.ShowMsgBox(responseVo.ErrorInfo);
                return;
            }

            // A non-zero result is turned into text by LoginEnumHelper.GetFindPwdErr. On zero, the
            // stored credentials become the switch-account login and AutoLogin is enabled before
            // the auto-login event fires.
            if (msg.Result != 0)
            {
                TipsHelper.ShowMsgBox("找回密码失败:" + LoginEnumHelper.GetFindPwdErr(msg.Result));
                return;
            }

            // 账号密码记录
            GameMgr.SwitchAccount = mPhoneNum;      
            GameMgr.SwitchPwd     = mPassword;

            GlobalMono.GetInstance().AutoLogin = true;

            DispatchEvent("LoginEvent_FindPwdAutoLogin");
        }

        [System.Diagnostics.DebuggerHidden]
        private IEnumerator GetSerState()
        {
            // Three outcomes, each sending LoginNotify_CanLogin. A body of exactly "ok" with no
            // error sends it at once. A request error is logged but still allows login. Any other
            // body shows the maintenance box, and MsgBoxHandler sends the notification after a
            // button is clicked.
            string urlStr = NetMgr.GetApiUrl("gamesvrstatus.aspx", true);
            WWW servrDownTimeReq = new WWW(urlStr);
            yield return servrDownTimeReq;

            if (servrDownTimeReq.error == null && servrDownTimeReq.text == "ok")
            {

                SendNotify("LoginNotify_CanLogin", null, false, true);
                yield break;
           }

            if (servrDownTimeReq.error != null)
            {
                Debug.LogError("获取服务器状态错误：" + servrDownTimeReq.error + ", request " + urlStr);
                SendNotify("LoginNotify_CanLogin", null, false, true);
                yield break;
            }

            TipsHelper.ShowMsgBox("服务器正在维护中...", "提示", MsgBoxHandler, MsgBox.Button.OkCancel, "查看公告", "联系客服");
        }

        /// <summary>
        /// Ok opens the notice window, and any other button opens the customer-service window.
        /// Login is enabled afterward in both cases.
        /// </summary>
        private void MsgBoxHandler(MsgBox.Button button)
        {
            if (button == MsgBox.Button.Ok)
            {
                //点击确定按钮打开公告 
                MonSingleton<NoticeModule>.Inst.OpenNoticeWnd();
            }
            else
            {
                MonSingleton<CommonModule>.Inst.OpenKefuWnd();
            }

            SendNotify("LoginNotify_CanLogin", null, false, true);
        }

        /// <summary>
        /// 显示账号登录界面
        /// </summary>
        public void ShowAccountLoginPanel() 
        { 
            Singleton<PanelMgr>.Inst.OpenPanel("ZhanghaodengluPanel", null); 
        }

        /// <summary>
        /// 显示用户协议界面
        /// </summary>
        public void ShowUserAgreementPanel() 
        { 
            Singleton<PanelMgr>.Inst.OpenPanel("YonghuxieyiPanel", null); 
        }

        /// <summary>
        /// 注册打开找回密码界面
        /// </summary>
        public void ShowFindPasswordBackPanel() 
        { 
            Singleton<PanelMgr>.Inst.OpenPanel("ZhaohuimimaPanel", null); 
        }

        /// <summary>
        /// 处理服务器请求应答对象
        /// </summary>
        /// <param name="msg">消息对象</param>
        private void RepGetLoginReward(S2C10706 msg)
        {
            AudioMgr.GetInstance().PlaySound("gold_4", false, true, 1.0f, false);

            // The gain is taken from GameMgr.gold before SetGold runs. For example, holding 1000
            // with msg.UserGold 1500 shows 500 in the reward panel.
            int addGold = msg.UserGold - GameMgr.gold;

            MonSingleton<ItemModule>.Inst.SetGold(msg.UserGold, "领取登陆奖励");

            MonSingleton<HintModule>.Inst.ShowRewardResultsPanel(addGold.ToString(), 0);

            DispatchEvent("LoginEvent_RefreshGetReward");
        }

        /// <summary>
        /// 每日活动查询界面返回
        /// </summary>
        /// <param name="msg"></param>
        private void InActiveHandler(S2C10700 msg)
        {
            // Stores the activity award list and month-card state, then opens the activity panel.
            Menu.Inst.awardList = msg.AwardList.ToArray();
            GameMgr.monthCardDay = msg.MonthCardDay;
            GameMgr.hasGetMonthCardGold = msg.MonthCardGold;
            // The flag at index 1 is set only while month-card days remain and hasGetMonthCardGold
            // equals 0. For example, 5 days with 0 gives true, and 5 days with 1 gives false.
            GameMgr.attentionPoint[1] = GameMgr.monthCardDay > 0 && GameMgr.hasGetMonthCardGold.Equals(0);
            OpenPanel("LandingactivitiePanel");       //打开活动
        }

        /// <summary>
        /// 同步礼包列表
        /// </summary>
        /// <param name="msg"></param>
        private void EnterGiftInHandler(S2C10703 msg)
        {
            // The gift manager receives an array of the list, and GiftCache keeps the message's
            // list object itself.
            GiftMgr.GetInstance().UpdateGiftList(msg.GiftList.ToArray());

            GiftCache.GiftsCacheList = msg.GiftList;

            DispatchEvent("LoginEvent_RefreshGiftList");
        }

        /// <summary>
        /// 获取礼包
        /// </summary>
        /// <param name="msg"></param>
        private void GetGiftAwardHandler(S2C10705 msg)
        {
            //买到的金币数量
            int addGold = msg.UserGold - GameMgr.gold;

            //买到的钻石数量
            int addGem = msg.UserGem - GameMgr.gem;

            MonSingleton<ItemModule>.Inst.SetGold(msg.UserGold, "领取礼包");
            MonSingleton<ItemModule>.Inst.SetGem(msg.UserGem, "领取礼包");

            MonSingleton<UserModule>.Inst.SetRank(msg.UserRank);

            MonSingleton<ItemModule>.Inst.UpdateItemsByMsg(msg.Items);

            GiftMgr.GetInstance().GetGiftSuccess();

            List<AwardObjVo> awardList = ItemHelper.GetAwardObjInfo(addGold, addGem, -1, msg.Items);

            MonSingleton<HintModule>.Inst.ShowAwardPopPanel(awardList);

            DispatchEvent("LoginEvent_RefreshGetGiftReward");
        }

        private void EnterGiftAwardHandler(CallbackVo callbackVo)
        {
            // While the gift list cooldown has run out (zero or less), the list is requested from
            // the server, and EnterGiftInHandler handles the reply. Otherwise the gift manager
            // refreshes from what it already holds.
            if (GiftMgr.GetInstance().syncGiftListCD <= 0)
            {
                SendMsg(new C2S10703());
            }
            else
            {
                GiftMgr.GetInstance().UpdateGiftList();
            }
        }

        /// <summary>
        /// 请求登陆奖励
        /// </summary>
        /// <param name="callbackVo"></param>
        private void RequestLoginRewardHandler(CallbackVo callbackVo)
        {
            C2S10706 payLoad = new C2S10706();
            SendMsg(payLoad);
        }

        private void RequestGetRewardHandler(CallbackVo callbackVo)
        {
            int id;
            // The gift id is the event's only parameter, forwarded as C2S10705. The result arrives
            // in GetGiftAwardHandler.
            callbackVo.GetParams(out id);

            C2S10705 payLoad = new C2S10705();
            payLoad.Id = id;
            SendMsg(payLoad);
        }

        /// <summary>
        /// Removes the login-reward message listener and the four request events named here.
        /// </summary>
        protected override void OnDispose()
        {
            RemoveMsgListener<S2C10706>(RepGetLoginReward);

            RemoveEventListener("LoginEvent_GetLoginReward", RequestLoginRewardHandler);
            RemoveEventListener("LoginEvent_GetGiftReward", RequestGetRewardHandler);
            RemoveEventListener("LoginEvent_GetVerificationCode", GetVerifyCodeHandler);
            RemoveEventListener("LoginEvent_FindPasswordBack", FindPasswordBackHandler);
        }

        public void CloseLoginPanels()
        {
            DispatchEvent("LoginEvent_CloseLoginPanels");
        }

        public void ShowActivityPanel()
        {
           // Dispatches the same event that EnterGiftInHandler sends after a list sync, so
           // listeners refresh from the current gift data without a server request.
           DispatchEvent("LoginEvent_RefreshGiftList");
        }
    }
}
