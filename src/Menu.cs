/*
 * Takes the client from the menu scene through the server login and then into the lobby or a
 * battle scene. It also sends activity, gift and reward requests to the server. Login builds a
 * login request from the platform and login type, connects, and registers handlers for the login
 * reply, user info, rank info and login location; the connect callback or a failed login reply
 * removes them again. A successful reply stores the account ids, and the user-info handler then
 * fills the game state, picks the hero and opens the story room or the room list. MenuLoginType is
 * shared state that the login reply reads to decide which loading and auto-login flags to reset.
 */
using Assets.Script.Helpers;
using Core;
using Core.Panel;
using Core.Utils;
using Data.CfgData.Dao;
using Helpers;
using Managers;
using Module.Item;
using Module.Login;
using Module.RoleInfo;
using Module.Room;
using Module.Statistics;
using Module.VIP;
using Protocol.Activity;
using Protocol.Authorize;
using Protocol.Room;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 游戏开始处理类
/// </summary>
public class Menu : MonSingleton<Menu>
{
    private static Menu instance;

    /// <summary>
    /// Selects how the login request is filled and how LoginHandler resets flags; only platform 0
    /// reads it when building the request, but the Normal value also triggers the loading guard in
    /// Login.
    /// </summary>
    public enum LoginType
    {
        LoginType_Normal,           //第一次登录类型
        LoginType_SwitchAccount,  //切换账号登录
        LoginType_Return            //验证失败-》重置断线
    }

    private enum ErrorCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        errSucceed,
        /// <summary>
        /// 未确认新用户
        /// </summary>
        errPendingNew,
        /// <summary>
        /// 协议格式错误
        /// </summary>
        errProtoFault,
        /// <summary>
        /// IP禁止
        /// </summary>
        errIpForbid,
        /// <summary>
        /// 设备标识空
        /// </summary>
        errDevNull,
        /// <summary>
        /// 设备禁止
        /// </summary>
        errDevForbid,
        /// <summary>
        /// 版本过低
        /// </summary>
        errVersion,
        /// <summary>
        /// 账号错误
        /// </summary>
        errAccountFault,
        /// <summary>
        /// 重复登陆
        /// </summary>
        errDupLogin,
        /// <summary>
        /// 游戏未运营
        /// </summary>
        errGameOutService,
        /// <summary>
        /// 系统禁止
        /// </summary>
        errSysForbid,
        /// <summary>
        /// 系统错误
        /// </summary>
        errSysFault,
        /// <summary>
        /// 账号已绑定
        /// </summary>
        errAccountBinded,
        /// <summary>
        /// 账号不存在
        /// </summary>
        errAccountNotExist,
        /// <summary>
        /// 从账号服获取uin失败
        /// </summary>
        errFetchCoinFailure,
        /// <summary>
        /// 账号服拒绝登录
        /// </summary>
        errLoginTooFrequency,
        /// <summary>
        /// 账号服认证错误
        /// </summary>
        err3rdAuthFailure,
        /// <summary>
        /// 认证过期
        /// </summary>
        errAuthTimeout,
        /// <summary>
        /// 认证信息错误
        /// </summary>
        errAuthKeyError
    }

    /// <summary>
    /// 获取奖品
    /// </summary>
    public int[] awardList;
    /// <summary>
    /// 充值奖励 3.32
    /// </summary>
    public int[] newPayAwardList;
    /// <summary>
    /// 领完奖励自动关闭界面
    /// </summary>
    public bool autoCloseActivity;
    /// <summary>
    /// 是否前往充值奖励 3.32
    /// </summary>
    public bool goNewPayAward;
    /// <summary>
    /// 前往月卡
    /// </summary>
    public bool goMonthCard;
    /// <summary>
    /// 前往VIP
    /// </summary>
    public int goVipTarget;

    /// <summary>
    /// 记录登录类型
    /// </summary>
    public LoginType MenuLoginType;
    #region MonoBehaviour生命周期
    /// <summary>
    /// 获取单例对象
    /// </summary>
    public static Menu GetInstance()
    {
        return Inst;
    }


    private void Awake()
    {
        // Awake runs before Start, so the reward, gift-purchase and battle-entry handlers are
        // registered before the menu UI is loaded.
        Application.targetFrameRate = GlobalConstants.FPS;
        InitListener();
    }

    private void OnDestroy()
    {
        // Removes both the Awake handlers and the login handlers, so server replies no longer
        // reach a destroyed Menu while NetMgr still exists.
        RemoveListener();
    }

    private void Start()
    {
        UIMgr.LoadUI(UIMgr.UiMenu);
        // clientLogin is set at the end of RevUserInfoHandler, so reloading the menu after a
        // completed login goes straight to the room list without waiting for a new login.
        if (GameMgr.clientLogin)
        {
            RoomModule.Inst.ShowRoomListPanel();
        }
        AudioMgr.GetInstance().PlayMusic("backgroud_1", true);
        AudioMgr.GetInstance().PlaySound("huanying", false);
    }

    private void Update()
    {
        // Drives the global client's per-frame work from this object's Update, so that work runs
        // only while a Menu exists.
        GlobalClient.Inst.ClientExec();
    }

    #endregion

    /// <summary>
    /// 登录
    /// </summary>
    public void Login(int platform, string channel = "", string uid = "", string content = "", LoginType loginType = LoginType.LoginType_Normal)
    {
        Debug.Log(string.Format("Call Login, platform={0}, channel={1}, uid={2}, content={3}, loginType={4}", platform, channel, uid, content, loginType));
        // Stored before the early return, so LoginHandler always sees the type of the latest call
        // even when that call sends nothing.
        MenuLoginType = loginType;
        // A Normal login is ignored while the loading indicator is showing; SwitchAccount and
        // Return logins go ahead even then.
        if (GlobalClient.Inst.showLoading && loginType == LoginType.LoginType_Normal)
        {
            return;
        }
        if (uid.Length > 0)
        {
            GlobalFunctions.Log("uid: " + uid);
        }

        C2S10000 request = new C2S10000();
        request.Source = 1;
        request.Version = "2.0.5976";
        // An empty or null channel falls back to the fixed default code.
        if (string.IsNullOrEmpty(channel))
        {
            channel = "QW";
        }
        request.Channel = channel;
        request.Account = string.Empty;
        request.Passwd = string.Empty;
        request.IsSimulator = 0;
        request.PhysicalIp = NetworkHelper.GetMacAddress();

        // Platforms 1 to 4 only send the device id, and any other platform number leaves DeviceId
        // at its default.
        switch (platform)
        {
            case 0:
                // For example, Login(0) with no uid sends the id from DeviceIdMgr, and for a
                // Normal or Return login a non-empty test user name replaces it.
                if (string.IsNullOrEmpty(uid))
                {
                    uid = DeviceIdMgr.GetDeviceId();
                }
                request.DeviceId = uid;
                request.Type = 0;
                switch (loginType)
                {
                    case LoginType.LoginType_Normal:
                    case LoginType.LoginType_Return:
                        GlobalMono.GetInstance().AutoLogin = false;
                        string testUserName = GlobalMono.GetInstance().TestUserName;
                        if (!string.IsNullOrEmpty(testUserName))
                        {
                            request.DeviceId = testUserName;
                        }
                        break;
                    // Switch-account logins send the stored account and password with Type 1
                    // instead of the device-based Type 0; LoginHandler saves these credentials
                    // once the server accepts them.
                    case LoginType.LoginType_SwitchAccount:
                        request.Account = GameMgr.SwitchAccount;
                        request.Passwd = GameMgr.SwitchPwd;
                        request.Type = 1;
                        break;
                }
                break;
            case 1:
            case 2:
            case 3:
            case 4:
                if (string.IsNullOrEmpty(uid))
                {
                    uid = DeviceIdMgr.GetDeviceId();
                }
                request.DeviceId = uid;
                break;
        }

        // OnConnect detaches itself on any connect result and, on failure, removes the four reply
        // listeners registered below.
        NetMgr.Inst.Connect();
        NetMgr.Inst.EventConnect += OnConnect;
        NetMgr.Inst.SendMsg2(request);
        NetMgr.Inst.AddMsgListener<S2C10000>(LoginHandler);
        NetMgr.Inst.AddMsgListener<S2C10006>(RevUserInfoHandler);
        NetMgr.Inst.AddMsgListener<S2C10007>(RevRankInfoHandler);
        NetMgr.Inst.AddMsgListener<S2C10008>(RevLoginPlaceHandler);
        // Both login locations are blanked on every attempt so values from an earlier session are
        // not shown; RevUserInfoHandler and RevLoginPlaceHandler fill them again.
        ClearCach();
    }

    private void ClearCach()
    {
        GameMgr.LastLoginLocation = string.Empty;
        GameMgr.CurLoginLocation = string.Empty;
    }

    /// <summary>
    /// Handles one connect result: success keeps the login listeners waiting for replies, and any
    /// other state removes them so the next Login starts with a fresh set.
    /// </summary>
    private void OnConnect(Core.Net.Network network, Core.Net.ConnectState connectState)
    {
        NetMgr.Inst.EventConnect -= OnConnect;
        if (connectState == Core.Net.ConnectState.Success)
        {
            return;
        }
        NetMgr.Inst.RemoveMsgListener<S2C10000>(LoginHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10006>(RevUserInfoHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10007>(RevRankInfoHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10008>(RevLoginPlaceHandler);
    }

    private void LoginHandler(S2C10000 revMsg)
    {
        // Zero means success; any other value is looked up in the login error enum to choose the
        // reset path and the disconnect text.
        Enums.LoginErrorEnum error = (Enums.LoginErrorEnum)revMsg.Errcode;
        if (revMsg.Errcode == 0)
        {
            // insID, accountID and userID all take the server-assigned Uin.
            GameMgr.insID = revMsg.Uin.ToString();
            GameMgr.accountID = revMsg.Uin;
            GameMgr.userID = revMsg.Uin;
            MonSingleton<UserModule>.Inst.SetName(revMsg.Nick);
            MonSingleton<StatisticsModule>.Inst.LoginSdk(revMsg.Uin.ToString());
            // A Newuser value of 1 also reports a new role to statistics.
            if (revMsg.Newuser == 1)
            {
                MonSingleton<StatisticsModule>.Inst.CreateNewRole(revMsg.Uin.ToString());
            }

            // Normal logins leave the loading and auto-login flags as they are here, while a
            // switch-account login also saves the credentials and marks the account as logged in.
            if (MenuLoginType == LoginType.LoginType_SwitchAccount)
            {
                GlobalClient.Inst.showLoading = false;
                GameMgr.RememberPhonePwd(GameMgr.SwitchAccount, GameMgr.SwitchPwd);
                GlobalMono.GetInstance().AutoLogin = false;
                GameMgr.SetAccountLogined(1);
            }
            else if (MenuLoginType == LoginType.LoginType_Return)
            {
                GlobalClient.Inst.showLoading = false;
                GlobalMono.GetInstance().AutoLogin = false;
            }

            // Heartbeats are enabled only after a successful login reply.
            Core.Singleton<Managers.HeartbeatMgr>.Inst.Enabled = true;
            if (MonSingleton<TypeSDKModule>.Inst.UseSDK)
            {
                MonSingleton<TypeSDKModule>.Inst.UpdatePlayerInfo();
            }
            MonSingleton<AppsFlyerMgr>.Inst.SetCustomerUserId(revMsg.Uin.ToString());
            MonSingleton<AppsFlyerMgr>.Inst.TrackLogin(revMsg.Uin.ToString());
            return;
        }

        // On failure the connect callback and the listeners for the login reply, user info and
        // rank info are removed before the error is handled.
        NetMgr.Inst.EventConnect -= OnConnect;
        NetMgr.Inst.RemoveMsgListener<S2C10000>(LoginHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10006>(RevUserInfoHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10007>(RevRankInfoHandler);
        // A wrong or missing account on a Normal login clears the remembered phone credentials,
        // closes the connection and retries at once with a device-based login on platform 0;
        // showLoading is cleared first, so the retry gets past the loading guard in Login.
        if (error == Enums.LoginErrorEnum.AccountFault || error == Enums.LoginErrorEnum.AccountNotExist)
        {
            GlobalClient.Inst.showLoading = false;
            if (MenuLoginType == LoginType.LoginType_Normal)
            {
                GameMgr.RememberPhonePwd(string.Empty, string.Empty);
                NetMgr.Inst.Close();
                Login(0, string.Empty, string.Empty, string.Empty, LoginType.LoginType_Normal);
                return;
            }
        }
        // Every other failure, including a wrong account on a SwitchAccount or Return login, turns
        // off auto-login and auto-reconnect and leaves readable error text as NetMgr's disconnect
        // tip.
        MonSingleton<GlobalMono>.Inst.AutoLogin = false;
        NetMgr.Inst.AutoRelogin = false;
        NetMgr.Inst.DisconnectTips = LoginHelper.GetLoginError(error);
    }

    private void RevUserInfoHandler(S2C10006 msg)
    {
        // This HeroId value is replaced further down by the highest owned hero combined with the
        // current hero level.
        GameMgr.curHero = msg.HeroId;
        MonSingleton<UserModule>.Inst.SetFace(msg.UserFace);
        MonSingleton<UserModule>.Inst.SetRank(msg.UserRank);
        GameMgr.rankPoint = msg.UserRankPoint;
        MonSingleton<VIPModule>.Inst.UpdateVipInfo(msg.VipLevel, -1, msg.GiftList);
        GameMgr.onlineAwardTime = msg.OnlineAWardTime;
        GameMgr.changeName = msg.ChangeName;
        GameMgr.showNewPayAwardIn = msg.NewPayAwardIn == 1;
        Data.AppCache.UserCache.PhoneBinded = msg.PhoneBinded == 1;
        Data.AppCache.UserCache.HasSafePwd = msg.ExchangePwdSeted == 1;
        Data.AppCache.GemMallCache.ExchangeLocked = msg.ExchangeLocked == 1;
        Data.AppCache.GemMallCache.PasswordErrorCount = msg.ExchangePedErrCount;
        Data.AppCache.UserCache.HornNum = msg.Horn;
        GameMgr.changeNameCount = msg.ChangeNameCount;
        // The server time is cast to uint before it is stored.
        ServerTimeUtil.SetServerTime((uint)msg.Time);
        GameMgr.RealName = msg.RealName;
        GameMgr.LastLoginLocation = msg.LastLoginLocation;
        MonSingleton<ItemModule>.Inst.SetGold(msg.UserGold, "金币");
        MonSingleton<ItemModule>.Inst.SetGem(msg.UserGem, "奖章");
        MonSingleton<ItemModule>.Inst.SetDiamond(msg.Diamond);
        MonSingleton<StatisticsModule>.Inst.SetUserInfo(msg.UserRank, 0, 0, -1);
        Data.AppCache.WarheadCache.SetSerCfg(msg.KeyInfo);
        int storyIn = msg.StoryIn;
        GameMgr.UpdatePlayerPrefs();
        GameMgr.ParseHasViewOwnHero();
        if (msg.UserGuide != null)
        {
            Data.AppCache.GuideCache.GuideList = msg.UserGuide;
        }
        Data.AppCache.ActivitiesCache.NewbieGift.IsBought = msg.NewGiftState == 1;
        Data.AppCache.ActivitiesCache.NewbieGift.CountDownTime = msg.NewGiftCountdown;
        // Records the realtime since startup at which the countdown arrived, next to the countdown
        // value itself.
        Data.AppCache.ActivitiesCache.NewbieGift.OnGetCDTime = Time.realtimeSinceStartup;

        List<int> attention = msg.Attention;
        // Flag i becomes true when the server sends 1 at position i; flags past the end of the
        // list keep their previous value.
        for (int i = 0; i < attention.Count; i++)
        {
            GameMgr.attentionPoint[i] = attention[i] == 1;
        }

        // The owned-hero list is replaced instead of merged, then sorted in ascending order.
        List<int> heroList = msg.List;
        GameMgr.ownHero.Clear();
        for (int i = 0; i < heroList.Count; i++)
        {
            GameMgr.ownHero.Add(heroList[i]);
        }
        GameMgr.ownHero.Sort();
        GameMgr.UpdateNewOwnHero();
        // Hero ids are type * 100 + level: after sorting, the last entry is the highest type, so
        // owning types 2 and 5 with CurHeroLv 3 gives curHero 503 and CurWeaponId 503 / 100 = 5.
        GameMgr.curHero = GameMgr.ownHero[heroList.Count - 1] * 100 + GameMgr.CurHeroLv;
        Data.AppCache.VipCache.CurWeaponId = GameMgr.curHero / 100;
        GlobalClient.Inst.ChangeHero(GameMgr.curHero);
        GlobalFunctions.Log("user: " + GameMgr.userID + " | " + GameMgr.userName + " login!");
        MonSingleton<ItemModule>.Inst.UpdateItemsByMsg(msg.Items);
        AudioMgr.GetInstance().PlaySound("start_2", false);

        // A StoryIn of 1 requests room 1 and leaves the login panels open; otherwise the panels
        // close, the room list opens, and the activity panel is requested with auto-close when any
        // of attention flags 0, 1, 3, 7 or 8 is set.
        if (storyIn == 1)
        {
            RoomModule.Inst.ReqEnterRoom(1);
        }
        else
        {
            MonSingleton<LoginModule>.Inst.CloseLoginPanels();
            RoomModule.Inst.ShowRoomListPanel();
            if (GameMgr.attentionPoint[0] || GameMgr.attentionPoint[1] || GameMgr.attentionPoint[3]
                || GameMgr.attentionPoint[7] || GameMgr.attentionPoint[8])
            {
                GoActivity(true);
            }
        }
        Data.AppCache.RankingCache.ClearCD();
        // Set last, after the hero and screen are chosen; Start reads it on later menu loads.
        GameMgr.clientLogin = true;
    }

    private void RevRankInfoHandler(S2C10007 msg)
    {
        // Flags 5 and 6 mark an unclaimed ranking reward: reward value 0 and a rank above zero, so
        // GoldReward 0 with GoldRank 12 sets flag 5, while GoldRank 0 clears it.
        GameMgr.attentionPoint[5] = msg.GoldReward == 0 && msg.GoldRank > 0u;
        GameMgr.attentionPoint[6] = msg.MedalReward == 0 && msg.MedalRank > 0u;
    }

    private void RevLoginPlaceHandler(S2C10008 msg)
    {
        GameMgr.LastLoginLocation = msg.LastLoginLocation;
        GameMgr.CurLoginLocation = msg.CurLoginLocation;
        // Both locations are stored before the login-exception popup is shown.
        RoomModule.Inst.PopLoginException();
    }

    /// <summary>
    /// 活动
    /// </summary>
    public void GoActivity(bool autoClose = false)
    {
        // The auto-close choice is kept in autoCloseActivity; the post-login call passes true.
        NetMgr.Inst.SendMsg(new C2S10700());
        autoCloseActivity = autoClose;
    }

    /// <summary>
    /// 充值奖励
    /// </summary>
    public void GoNewPayAward()
    {
        NetMgr.Inst.SendMsg(new C2S10701());
    }

    /// <summary>
    /// 领取充值奖励
    /// </summary>
    public void GetNewPayAward()
    {
        // No request is sent unless the reward manager reports the reward as claimable.
        if (NewPayAwardMgr.GetInstance().canGet == false)
        {
            return;
        }
        NetMgr.Inst.SendMsg(new C2S10702());
    }

    /// <summary>
    /// 领取登录奖励
    /// </summary>
    public void GetLoginAward()
    {
        NetMgr.Inst.SendMsg(new C2S10706());
    }

    /// <summary>
    /// 购买新手礼包
    /// </summary>
    public void BuyGiftBagBtn()
    {
        // Release builds send no purchase request from here.
        if (GameMgr.releaseVersion)
        {
            return;
        }
        NetMgr.Inst.SendMsg(new C2S10704());
    }

    /// <summary>
    /// 前往礼包
    /// </summary>
    public void GoGift()
    {
        // While the gift-list sync cooldown is above zero, the local list is refreshed and no
        // request goes to the server.
        if (GiftMgr.GetInstance().syncGiftListCD > 0)
        {
            GiftMgr.GetInstance().UpdateGiftList();
            return;
        }
        NetMgr.Inst.SendMsg(new C2S10703());
    }

    /// <summary>
    /// 获取礼包
    /// </summary>
    public void GetGift(int id)
    {
        var msg = new C2S10705();
        msg.Id = id;
        NetMgr.Inst.SendMsg(msg);
    }

    /// <summary>
    /// 更新人物（在进入房间前）
    /// </summary>
    private bool UpdateHeroByRoom()
    {
        // Resets curHero to the current hero type at the room's minimum hero level; when the
        // current room has no config, it logs, leaves curHero unchanged and returns false, and
        // both battle handlers go on regardless.
        var room = Singleton<RoomListDao>.Inst.GetCurRoom();
        if (room == null)
        {
            Debug.LogError("当前房间的配置不存在: " + GameMgr.curRoom);
            return false;
        }
        GameMgr.curHero = GameMgr.GetHeroIdByParam(GameMgr.CurHeroType, room.HeroLvMin);
        return true;
    }
    #region 3.2 事件监听

    private void OnApplicationQuit()
    {
        // Closes the network connection when the application quits.
        NetMgr.Inst.Close();
    }

    private void InitListener()
    {
        // These listeners stay for the whole lifetime of the Menu, unlike the login listeners that
        // each Login call adds.
        NetMgr.Inst.AddMsgListener<S2C10701>(AwardInHandler);
        NetMgr.Inst.AddMsgListener<S2C10702>(GetAwardHandler);
        NetMgr.Inst.AddMsgListener<S2C10704>(BuyNewGiftHandler);
        NetMgr.Inst.AddMsgListener<S2C10100>(StoryInHandler);
        NetMgr.Inst.AddMsgListener<S2C10101>(BombInHandler);
    }

    private void RemoveListener()
    {
        NetMgr netMgr = NetMgr.Inst;
        // If NetMgr no longer exists, nothing is removed.
        if (null == netMgr)
        {
            return;
        }
        NetMgr.Inst.RemoveMsgListener<S2C10000>(LoginHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10006>(RevUserInfoHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10007>(RevRankInfoHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10701>(AwardInHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10702>(GetAwardHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10704>(BuyNewGiftHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10100>(StoryInHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10008>(RevLoginPlaceHandler);
        NetMgr.Inst.RemoveMsgListener<S2C10101>(BombInHandler);
    }

    /// <summary>
    /// 活动入口
    /// </summary>
    private void InActiveHandler(S2C10700 msg)
    {
        // Writes the server's award count into the login-award config for each matching day count
        // and skips days with no config.
        using (var enumerator = msg.LoginAwardCfg.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var cfg = enumerator.Current;
                var isAward = Singleton<DataMgr>.Inst.GetLoginAwardCfg(cfg.DayCount);
                if (isAward != null)
                {
                    isAward.award = cfg.AwardCount;
                }
            }
        }
        awardList = msg.AwardList.ToArray();
        GameMgr.monthCardDay = msg.MonthCardDay;
        GameMgr.hasGetMonthCardGold = msg.MonthCardGold;
        // Flag 1 means a month card is active and today's card gold is unclaimed, for example 10
        // days left with MonthCardGold 0.
        GameMgr.attentionPoint[1] = GameMgr.monthCardDay > 0 && GameMgr.hasGetMonthCardGold.Equals(0);
        Singleton<PanelMgr>.Inst.OpenPanel("LandingactivitiePanel", null);
    }

    /// <summary>
    /// 充值奖励 3.32
    /// </summary>
    private void AwardInHandler(S2C10701 msg)
    {
        // The remaining time is set before UpdateInfo receives the new award list.
        NewPayAwardMgr.GetInstance().remainTime = msg.Time;
        newPayAwardList = msg.AwardList.ToArray();
        NewPayAwardMgr.GetInstance().UpdateInfo(newPayAwardList);
    }

    /// <summary>
    /// 领取充值奖励 3.32
    /// </summary>
    private void GetAwardHandler(S2C10702 msg)
    {
        MonSingleton<ItemModule>.Inst.SetGold(msg.UserGold, "领取新手充值礼包");
        MonSingleton<ItemModule>.Inst.SetGem(msg.UserGem, "领取新手充值礼包");
        MonSingleton<UserModule>.Inst.SetRank(msg.UserRank);
        MonSingleton<ItemModule>.Inst.UpdateItemsByMsg(msg.Items);
        // A HeroId of 0 means the reward has no hero; a hero of another type (id / 100) starts the
        // change-hero guide before curHero is replaced, so current type 2 with HeroId 305 triggers
        // it.
        if (msg.HeroId > 0)
        {
            if (GameMgr.CurHeroType != msg.HeroId / 100)
            {
                GameMgr.StartGuideChangeHero();
            }
            GameMgr.curHero = msg.HeroId;
        }
        NewPayAwardMgr.GetInstance().GetAwardSuccess();
    }

    /// <summary>
    /// 礼包列表
    /// </summary>
    private void GiftInHandler(S2C10703 msg)
    {
        // The manager gets an array copy of the list, while the cache keeps the message's own
        // list.
        GiftMgr.GetInstance().UpdateGiftList(msg.GiftList.ToArray());
        Data.AppCache.GiftCache.GiftsCacheList = msg.GiftList;
    }

    /// <summary>
    /// 购买新手礼包
    /// </summary>
    private void BuyNewGiftHandler(S2C10704 msg)
    {
        MonSingleton<ItemModule>.Inst.SetGold(msg.Gold, "购买新手礼包");
        // Gold is updated before the activity UI is told that the purchase succeeded and the
        // change-hero guide starts.
        Landingactivitie_UI.GetInstance().BuyGiftBagSuccess();
        GameMgr.StartGuideChangeHero();
    }

    /// <summary>
    /// 剧情响应
    /// </summary>
    private void StoryInHandler(S2C10100 msg)
    {
        // Story entry saves the current hero in lastCurHero and switches to the story hero;
        // UpdateHeroByRoom then replaces curHero again from the room config when that config
        // exists.
        GameMgr.curIns = 1;
        MonSingleton<ItemModule>.Inst.SetGold(msg.UserGold, null);
        MonSingleton<ItemModule>.Inst.SetGem(msg.Gem, null);
        Core.Singleton<GlobalClient>.Inst.posID = 1;
        GameMgr.lastCurHero = GameMgr.curHero;
        GameMgr.curHero = GlobalConstants.storyHeroID;
        UpdateHeroByRoom();
        GameMgr.LoadScene("Battle");
        // Story battles use mode 2 and run offline; both values are set after the scene load is
        // called.
        GameMgr.curMode = 2;
        GameMgr.offlineMode = true;
    }

    /// <summary>
    /// 炸药座炸
    /// </summary>
    private void BombInHandler(S2C10101 msg)
    {
        MonSingleton<ItemModule>.Inst.SetGold(msg.UserGold, null);
        MonSingleton<ItemModule>.Inst.SetGem(msg.Gem, null);
        // Works like story entry, but keeps the current hero type, skips lastCurHero, and uses
        // mode 3.
        Core.Singleton<GlobalClient>.Inst.posID = 1;
        UpdateHeroByRoom();
        GameMgr.LoadScene("Battle");
        GameMgr.curMode = 3;
        GameMgr.offlineMode = true;
    }

    #endregion
}
