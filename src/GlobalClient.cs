/*
 * Acts as the client-wide gateway between gameplay or UI code and the game server. Public methods
 * build C2S messages from local state and send them through NetMgr. Some send without waiting, and
 * others use Request with a private callback that applies the reply. The constructor registers
 * handlers for server pushes (room join and leave, gold, gem, rank, medal, recharge orders, server
 * notices); these write into GameMgr, the item and user modules, the Battle scene and the
 * otherUserInfos list. ClientExec must run once per frame to count down the timers kept here and
 * to drive the loading screen and several managers. Seats with posID above 2 are mirrored, so
 * outgoing shot coordinates and incoming seat indices are flipped for them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core;
using Config;
using UnityEngine;
using Data;
using GameData;
using Helpers;
using Managers;
using Core.Net;
using Protocol;
using Protocol.Common;
using Core.Panel;
using Module.Buy;
using Protocol.Task;
using Protocol.Shop;
using Module.RoleInfo;
using Module.Statistics;
using Module.Item;
using Module.Common;
using Protocol.Attr;
using Module.Hint;
using Data.CfgData.Dao;
using Data.CfgData.View;
using Protocol.Vip;
using Module.Guide;
using static Module.Common.View.MsgBox;
using Module.QQGift;
using Protocol.Activity;
using Protocol.Share;
using Module.Bundle;
using Protocol.Room;
using Protocol.Battle;
using Protocol.Gamrsvr;

public class GlobalClient : Singleton<GlobalClient>
{
    public int user_gold;
    public int zoneID = 0;
    public int posID = 0;
    public int myMedal;
    /// <summary>
    /// Other players in the current room, filled by RoomOtherInHandler and trimmed by
    /// RoomOtherOutHandler. Lookups by user_id scan it linearly and stop at the first match.
    /// </summary>
    public List<OtherUserInfo> otherUserInfos = new List<OtherUserInfo>();

    public int eventID = 0;
    public int eventFinish = 0;
    public float eventTime = 0;

    public int shootTime = 0;
    /// <summary>
    /// When canShoot is false, Shoot returns before sending anything. RoomOut clears it together
    /// with canHit.
    /// </summary>
    public string broadcastSave = null;
    private GameObject objLoading;
    public bool canShoot;
    /// <summary>
    /// Gates both Hit and HitRange: while false, no hit message reaches the server.
    /// </summary>
    public bool canHit = false;
    /// <summary>
    /// Seconds left before the deferred server notice in the delaySend fields is shown.
    /// SeverMsgHandler sets it and ClientExec counts it down.
    /// </summary>
    private float delaySendTime = 0f;
    private int delaySendID = 0;
    private int delaySendType = 0;
    private string delaySendContent = null;
    /// <summary>
    /// Instance id the deferred notice belongs to. The notice is shown only if GameMgr.insID still
    /// equals it when the timer runs out.
    /// </summary>
    private string delaySendInsID;
    public bool isShowScene = false;

    /// <summary>
    /// Purchase cooldown in seconds. SetPayCD sets it, ClientExec decrements it, and CanPay refuses
    /// while it is above zero.
    /// </summary>
    private float payCD = 0;
    public float payPopupCD = 0;

    /// <summary>
    /// Read every frame by ShowLoading via ClientExec, so flipping this flag is enough to show or
    /// hide the loading UI.
    /// </summary>
    public bool showLoading = true;
    public float waitForCircleTime = 0;

    /// <summary>
    /// Rank point thresholds loaded once in InitListener. Entry r is the point total needed to pass
    /// rank r in MedalUpdateHandler.
    /// </summary>
    private int[] mAllRankNeed;
    /// <summary>
    /// Rank the last level-up panel started from. It is zero until the first medal update for this
    /// user, which seeds it from GameMgr.rank.
    /// </summary>
    private int mRankFrom;

    public GlobalClient()
    {
        // Handlers are registered once, when the singleton is first built. NetMgr and DataMgr must
        // already be available at that point.
        InitListener();
    }

    #region 发往服务器的消息处理

    /// <summary>退出房间</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RoomOut(bool sendMsg = true)
    {
        // Both gates are closed before any message goes out, so no shot or hit is sent while
        // leaving.
        canHit = false;
        canShoot = false;
        if (sendMsg)
        {
            // When connected, only the leave request is sent. The Menu scene is loaded later by
            // RoomOutHandler once the server confirms. When disconnected, or when sendMsg is
            // false, the scene is loaded right away.
            if (NetMgr.Inst.Connected)
            {
                C2S10110 msg = new C2S10110();
                NetMgr.Inst.SendMsg(msg);
                return;
            }
        }

        GameMgr.LoadScene("Menu");
    }

    /// <summary> 发射炮弹 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Shoot(Vector3 target, int bulletId)
    {
        // Quietly drops shots while shooting is disabled. No guide, UI or network side effect
        // happens in that case.
        if (!canShoot) return;

        GuideModule.Inst.FinishGuide(3, Enums.GuideType.Common);

        if (Endless_UI.Inst != null)
        {
            Endless_UI.Inst.HideGuidePos(null);
        }

        MonSingleton<Module.Battle.BattleModule>.Inst.SelfDjsShoot();

        C2S10200 msg = new C2S10200();
        msg.IdBullet = bulletId;
        // Coordinates go out rounded to one decimal. Math.Round on double uses round-half-to-even
        // by default, so 3.14159 becomes 3.1.
        msg.X = (float)Math.Round(target.x, 1);
        float z = target.z;

        // Mirrored seats see the table flipped along z, so z is negated before sending. A local
        // target z of 2.37 is sent as -2.4.
        if (IsMirror())
        {
            z *= -1;
        }

        msg.Z = (float)Math.Round(z, 1);

        NetMgr.Inst.SendMsg(msg);

        // Resets the idle counter that GameMgr keeps for time without shooting.
        GameMgr.noShootTime = 0;
    }

    /// <summary> 切换英雄 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChangeHero(int id = 0)
    {
        Module.RoleInfo.UserModule.Inst.ChangeHero(id);
    }

    /// <summary> 购买技能 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuySkill()
    {
        C2S10603 msg = new C2S10603();
        NetMgr.Inst.Request<S2C10603>(msg, BuySkillHandler);
    }

    /// <summary> 请求购买技能响应处理 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void BuySkillHandler(S2C10603 msg, ResponseVo rsp)
    {
        // Request callbacks here first check rsp.Timeout and then for a null msg, so state is
        // changed only by a real reply.
        if (rsp.Timeout)
        {
            Debug.LogError("请求购买技能消息超时");
            return;
        }

        if (msg == null)
        {
            return;
        }

        Module.Item.ItemModule.Inst.SetGem(msg.UserGem, "奖章购买技能");

        // After the gem balance is updated, the local hero is switched to state 1 through Battle.
        Battle.GetInstance().GetHero(GameMgr.userID).ChangeState(1);
    }

    /// <summary> 击中生物 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Hit(int insId, int id, int bulletId, Vector3 pos, float times)
    {
        if (!canHit)
        {
            return;
        }

        // Wraps the single target in a list, because C2S10204 carries a list of instance ids that
        // HitRange fills directly.
        List<int> list = new List<int>();
        list.Add(insId);

        C2S10204 msg = new C2S10204();
        msg.InsId = list;
        msg.Id = id;
        msg.IdBullet = bulletId;
        msg.X = (float)Math.Round(pos.x, 1);
        msg.Y = (float)Math.Round(pos.y, 1);
        msg.Z = (float)Math.Round(pos.z, 1);
        // The times multiplier is rounded to one decimal, like the coordinates.
        msg.W = (float)Math.Round(times, 1);
        NetMgr.Inst.SendMsg(msg);
    }

    /// <summary> 击中生物（可以型） </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HitRange(List<int> InsId, int id, int bulletId, Vector3 pos, float times)
    {
        if (!canHit)
        {
            return;
        }

        C2S10204 msg = new Protocol.Battle.C2S10204();
        msg.InsId = InsId;
        msg.Id = id;
        msg.IdBullet = bulletId;
        msg.X = (float)Math.Round(pos.x, 1);
        msg.Y = (float)Math.Round(pos.y, 1);
        msg.Z = (float)Math.Round(pos.z, 1);
        msg.W = (float)Math.Round(times, 1);
        NetMgr.Inst.SendMsg(msg);
    }

    /// <summary> 生物死亡（系统BOSS） 已经没用了</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Kill(int insId)
    {
        Debug.LogError("调用了已经禁用的Kill, monId = " + insId);
    }

    /// <summary> 生物死亡（系统BOSS） 已经没用了</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Kill(int[] insIds)
    {
        Debug.LogError("调用了已经禁用的Kill, monIdCout = " + insIds.Length);
    }

    /// <summary> 撞到生物 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Crash(int killID, int hitID, int damage)
    {
        // Hit and Kill are swapped relative to the parameter order: killID goes into Kill and
        // hitID into Hit.
        C2S10207 msg = new C2S10207();
        msg.Hit = hitID;
        msg.Kill = killID;
        msg.Count = damage;
        NetMgr.Inst.SendMsg(msg);
    }

    /// <summary> 触发活动 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CallEvent(int id)
    {
        S2C10223 msg = new S2C10223();
        msg.Id = id;
        NetMgr.Inst.SendMsg(msg);
    }

    /// <summary> 打开Loading界面 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShowLoading()
    {
        // Runs every frame through ClientExec. The UI is created on first use and afterwards only
        // reactivated, so repeated calls do not reload it.
        if (showLoading)
        {
            if (objLoading == null)
            {
                objLoading = UIMgr.LoadUI(UIMgr.UiLoading);
            }
            else
            {
                objLoading.SetActive(true);
            }

            Loading_UI.GetInstance().ShowUpdate();
            return;
        }

        // Hiding just deactivates the object and sets updateContent, so the next show reuses the
        // same instance.
        if (objLoading != null)
        {
            objLoading.SetActive(false);
            Loading_UI.GetInstance().updateContent = true;
        }
    }

    #endregion 发往服务器的消息处理


    #region 任务相关请求

    /// <summary> 请求任务完成 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CompleteTask()
    {
        C2S10302 msg = new C2S10302();
        msg.TaskId = CurTaskData.data.id;

        // A per-condition completion mask is sent only for tasks of type 1; other types send just
        // the task id.
        if (CurTaskData.data.type == 1)
        {
            //完成条件ID，如果有多个，可以用"|"链接 
            int[] complateIndex = new int[GlobalConstants.taskCountMax];
            Array.Clear(complateIndex, 0, complateIndex.Length);
            // Condition i counts as complete when curFinish[i] has reached target[i][1].
            for (int i = 0; i < CurTaskData.taskCount; i++)
            {
                if (CurTaskData.curFinish[i] >= CurTaskData.target[i][1])
                {
                    complateIndex[i] = 1;
                }
            }

            int complate = 0;
            // Packs the flags into bits, with condition i setting bit i. For example, with three
            // conditions where 0 and 2 are met, the mask is 1 | 4 = 5.
            for (int i = 0; i < GlobalConstants.taskCountMax; i++)
            {
                if (complateIndex[i] != 1) continue;

                complate |= (1 << i);
            }

            msg.I = complate;
        }

        NetMgr.Inst.Request<S2C10302>(msg, ReqTaskComplateHandler);
    }

    /// <summary> 请求完成任务响应处理 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ReqTaskComplateHandler(S2C10302 msg, ResponseVo responseVo)
    {
        if (responseVo.Timeout)
        {
            Debug.LogError("请求任务完成失败");
            return;
        }

        // The reward panel receives a single synthetic AwardInfo for the current user.
        AwardInfo[] resultArr = new AwardInfo[1];
        resultArr[0] = new AwardInfo();
        resultArr[0].user_id = GameMgr.userID;
        resultArr[0].medal = 4;
        // Award type 1 fills gold and type 2 fills rank_point. Other types are ignored, and a
        // later entry of the same type overwrites an earlier one.
        foreach (var item in msg.AwardList)
        {
            int type = item.Type;
            switch (type)
            {
                case 1: resultArr[0].gold = item.Count; break;
                case 2: resultArr[0].rank_point = item.Count; break;
            }
        }
        TaskController.GetInstance().LoadResult(1, resultArr);
    }

    #endregion 任务相关请求


    #region 剧情关卡相关请求

    /// <summary> 请求完成剧情 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CompleteStory()
    {
        C2S10304 msg = new C2S10304();
        NetMgr.Inst.SendMsg(msg);
        // The hero saved before the story (lastCurHero) is restored once completion has been sent.
        GameMgr.curHero = GameMgr.lastCurHero;
        GlobalFunctions.Log("story_finish");
    }
    #endregion 剧情关卡相关请求


    #region 金币消息
    /// <summary> 客户端弹出金币变化时 同步数据给服务器 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoldUpdateToSever()
    {
        C2S10104 msg = new C2S10104();
        msg.UserGold = GameMgr.gold;
        NetMgr.Inst.SendMsg(msg);
    }

    /// <summary> 服务器金币变化时 同步数据给客户端特效专用 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoldUpdateToClient()
    {
        // Uses the same message as GoldUpdateToSever, but with -1 in place of a real gold amount.
        C2S10104 msg = new C2S10104();
        msg.UserGold = -1;
        NetMgr.Inst.SendMsg(msg);
    }
    #endregion 金币消息

    #region 导弹消息
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HitMissile(int insId)
    {
        C2S10209 msg = new C2S10209();
        msg.InsId = insId;
        NetMgr.Inst.SendMsg(msg);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HitByMissile()
    {
        C2S10210 msg = new C2S10210();
        NetMgr.Inst.SendMsg(msg);
    }
    #endregion 导弹消息

    #region 武器界面相关消息
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoHero()
    {
        C2S10601 msg = new C2S10601();
        NetMgr.Inst.Request<S2C10601>(msg, EnterHeroPanelHandler);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void EnterHeroPanelHandler(S2C10601 msg, ResponseVo rsp)
    {
        if (rsp.Timeout)
        {
            Debug.LogError("请求进入武器界面超时");
            return;
        }

        if (msg == null)
        {
            return;
        }

        // Stores the server's allCostGold figure from the reply.
        GameMgr.allCostGold = msg.Gold;

        // The owned hero list is replaced only when the reply carries one. It is sorted before
        // UpdateNewOwnHero runs; a null list keeps the old contents.
        if (msg.List != null)
        {
            GameMgr.ownHero.Clear();

            for (int i = 0; i < msg.List.Count; i++)
            {
                GameMgr.ownHero.Add(msg.List[i]);
            }

            GameMgr.ownHero.Sort();

            GameMgr.UpdateNewOwnHero();
        }

        // The unlock UI is opened only when isShowScene is set and no instance already exists.
        Relievelocked_UI one = UnityEngine.Object.FindObjectOfType<Relievelocked_UI>();
        if (isShowScene)
        {
            if (one == null)
                UIMgr.LoadUI(UIMgr.UiRelievelocked);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoDaily()
    {
        C2S10300 msg = new C2S10300();
        NetMgr.Inst.SendMsg(msg);
    }
    #endregion 武器界面相关消息


    /// <summary> 领取每日任务奖励 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetDailyAward(int id)
    {
        Debug.LogError("已经装逻辑移入DailyTaskModule");
    }


    /// <summary> 领取在线奖励 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetOnlineAward()
    {
        C2S10709 msg = new C2S10709();
        NetMgr.Inst.Request<S2C10709>(msg, GetOnlineAwardHandler);
    }

    /// <summary> 领取在线奖励响应处理 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void GetOnlineAwardHandler(S2C10709 msg, ResponseVo responseVo)
    {
        if (responseVo.Timeout)
        {
            Debug.LogError("领取在线奖励请求超时");
            return;
        }

        // The reward amount shown is read from the "Label" child of the clicked button in the open
        // Onlinerewards_UI, so that UI must be present when the reply arrives.
        Module.Hint.HintModule.Inst.ShowRewardResultsPanel(UnityEngine.Object.FindObjectOfType<Onlinerewards_UI>().clickObj.transform.FindChild("Label").GetComponent<UILabel>().text, 0);

        // The next countdown is taken from the server; ClientExec then decrements it each frame.
        GameMgr.onlineAwardTime = msg.OnlineAwardTime;
        Module.Item.ItemModule.Inst.SetGold(msg.UserGold, "领取在线奖励");

        UnityEngine.Object.FindObjectOfType<Onlinerewards_UI>().GetAwardSuccess();
    }

    #region 战场相关消息

    /// <summary> 获取战场相关数据 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetBattleData()
    {
        C2S10203 msg = new C2S10203();
        NetMgr.Inst.SendMsg(msg);
    }

    #endregion 战场相关消息

    #region 购买相关
    /// <summary> 购买金币 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuyGold(int id)
    {
        Module.Buy.BuyModule.Inst.Buy(id);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShareSuccess()
    {
        C2S11000 msg = new C2S11000();
        msg.Id = ShareMgr.GetInstance().shareID;
        NetMgr.Inst.SendMsg(msg);
    }

    /// <summary> 购买话费 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuyPhoneUse(int id, string phonenum)
    {
        // The product id is adjusted by the phone number's operator type. A result of 0 means the
        // number was not recognised, and no request is sent.
        id = GetThingIDBaseOnSp(id, phonenum);
        if (id == 0)
        {
            Helpers.TipsHelper.ShowMsgbox("电话号码格式不正确!");
            return;
        }
        C2S10605 msg = new C2S10605();
        msg.PhoneNum = phonenum;
        msg.Id = id;
        NetMgr.Inst.Request<S2C10605>(msg, BuyPhoneUseHandler);
    }

    /// <summary> 购买话费 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void BuyPhoneUseHandler(S2C10605 msg, ResponseVo rsp)
    {
        ShopData shopdata;
        if (rsp.Timeout)
        {
            Debug.LogError("请求购买话费消息超时");
            return;
        }

        if (msg == null)
        {
            return;
        }

        Module.Item.ItemModule.Inst.SetGem(msg.UserGem, "奖章购话费");

        // The gem balance is applied even when the purchase failed, which a non-positive Id
        // signals.
        if (msg.Id <= 0)
        {
            Helpers.TipsHelper.ShowMsgbox("购买商品失败!");
            return;
        }
        // The success text uses the product's display text from the shop cache. An unknown id only
        // logs.
        shopdata = Data.AppCache.BuyCache.GetShopDataById(msg.Id);
        if (shopdata == null)
        {
            Debug.Log("GlobalClient->BuyPhoneUseHandler-> shopdata = null");
            return;
        }
        Helpers.TipsHelper.ShowMsgbox("购买" + shopdata.text + "成功!");
    }
    #endregion 购买相关

    #region 解锁相关
    /// <summary> 解锁炮请求 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnlockHero(int lvl, int id = 0)
    {
        C2S10602 msg = new C2S10602();
        msg.HeroLevel = lvl;
        msg.HeroId = id;
        NetMgr.Inst.Request<S2C10602>(msg, UnlockHeroHandler);
    }

    /// <summary> 解锁炮响应 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void UnlockHeroHandler(S2C10602 msg, ResponseVo rsp)
    {
        int heroId = 0;
        Relievelocked_UI relievelocked_UI = null;

        if (rsp.Timeout)
        {
            Debug.LogError("请求解锁炮消息超时");
            return;
        }

        if (msg == null)
        {
            return;
        }

        heroId = msg.HeroId;

        // Hero ids encode their type as id / 100; for example, 305 is type 3. Unlocking a hero of
        // a different type than the current one starts the change-hero guide.
        if (GameMgr.CurHeroType != heroId / 100)
        {
            GameMgr.StartGuideChangeHero();
        }

        GameMgr.curHero = heroId;

        // The hero model is reloaded only when a Battle instance exists, so unlocking from the
        // menu just records curHero.
        if (MonSingleton<Battle>.IsExist(false, true))
        {
            Battle.GetInstance().LoadHero(heroId);
        }

        relievelocked_UI = UnityEngine.Object.FindObjectOfType<Relievelocked_UI>();
        if (relievelocked_UI != null)
        {
            relievelocked_UI.UnlockedSuccess();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChangeFace(int id)
    {
        C2S11200 msg = new C2S11200();
        msg.FaceId = id;
        NetMgr.Inst.Request<S2C11200>(msg, ChangeFaceHandler);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ChangeFaceHandler(S2C11200 msg, ResponseVo rsp)
    {
        // This callback checks HasError rather than Timeout, and then shows a tip and logs
        // ErrorInfo.
        if (rsp.HasError)
        {
            Helpers.TipsHelper.PopTips("换头像失败, 系统错误", null);
            Debug.LogError(rsp.ErrorInfo);
            return;
        }

        Module.RoleInfo.UserModule.Inst.SetFace(msg.FaceId);
    }

    /// <summary> 购买VIP礼包 </summary>
    [Obsolete("已经不用了，原来给旧界面使用的")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuyVipGift(int id)
    {
        Debug.LogError("调用错误: GlobalClient.BuyVipGift");
        Module.Buy.BuyModule.Inst.Buy(id);
    }
    #endregion 解锁相关


    #region 修改昵称
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ChangeName(string name)
    {
        C2S11201 msg = new C2S11201();
        msg.UserName = name;
        NetMgr.Inst.Request<S2C11201>(msg, ChangeNameHandler);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ChangeNameHandler(S2C11201 msg, ResponseVo rsp)
    {
        if (rsp.Timeout)
        {
            Debug.LogError("请求修改玩家名字超时");
            return;
        }

        if (msg == null)
        {
            return;
        }

        Helpers.TipsHelper.ShowMsgbox("修改昵称成功!");
        Module.RoleInfo.UserModule.Inst.SetName(msg.UserName);

        GameMgr.changeName = 1;
    }
    #endregion 修改昵称



    #region 月卡

    /// <summary> 购买月卡 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuyMonthCard()
    {
        //真正版本不让发送

        if (GameMgr.releaseVersion)
        {
            // When releaseVersion is set, nothing is sent and no callback will run.
            return;
        }

        C2S10501 msg = new C2S10501();
        NetMgr.Inst.Request<S2C10501>(msg, BuyMonthCardHandler);
    }

    /// <summary> 购买月卡响应 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void BuyMonthCardHandler(S2C10501 msg, ResponseVo rsp)
    {
        if (rsp.Timeout)
        {
            Debug.LogError("购买月卡请求超时");
            return;
        }

        if (msg == null)
        {
            return;
        }

        // Records the remaining card days, then resets the daily claim flag to 0, which leaves
        // attentionPoint[1] set to true.
        GameMgr.monthCardDay = msg.MonthCardDay;

        GameMgr.hasGetMonthCardGold = 0;

        if (GameMgr.hasGetMonthCardGold.Equals(0))
        {
            GameMgr.attentionPoint[1] = true;
        }
        else
        {
            GameMgr.attentionPoint[1] = false;
        }

        Module.Hint.HintModule.Inst.ShowPaySuccessPanel(0, "购买月卡成功!");

        GameMgr.StartGuideChangeHero();
    }

    /// <summary> 领取月卡当日金币 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GetMonthCardGold()
    {
        C2S10503 msg = new C2S10503();
        NetMgr.Inst.Request<S2C10503>(msg, GetMonthCardGoldHandler);
    }

    /// <summary> 领取月卡当日金币响应 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void GetMonthCardGoldHandler(S2C10503 msg, ResponseVo rsp)
    {
        if (rsp.Timeout)
        {
            Debug.LogError("月卡期间领取金币请求超时");
            return;
        }

        if (msg == null)
        {
            return;
        }

        // Marks today's claim as taken, which leaves attentionPoint[1] false.
        GameMgr.hasGetMonthCardGold = 1;

        if (GameMgr.hasGetMonthCardGold.Equals(0))
        {
            GameMgr.attentionPoint[1] = true;
        }
        else
        {
            GameMgr.attentionPoint[1] = false;
        }

        Module.Item.ItemModule.Inst.SetGold(msg.Gold, "领取月卡每日金币");
        Module.Hint.HintModule.Inst.ShowRewardResultsPanel("15000", 0);
    }
    #endregion

    /// <summary> 客户端每帧处理的一些逻型 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClientExec()
    {
        // attentionPoint[10] ends each frame true, unless the online award countdown is still
        // above zero.
        GameMgr.attentionPoint[10] = true;

        if (GameMgr.onlineAwardTime > 0)
        {
            // Countdown in seconds. It is clamped to exactly 0 on the frame it runs out, and the
            // attention flag is raised on that frame.
            GameMgr.onlineAwardTime -= Time.deltaTime;
            GameMgr.attentionPoint[10] = false;

            if (GameMgr.onlineAwardTime <= 0)
            {
                GameMgr.onlineAwardTime = 0;
                GameMgr.attentionPoint[10] = true;
            }
        }

        if (payCD > 0)
        {
            payCD -= Time.deltaTime;
        }

        if (payPopupCD > 0)
        {
            payPopupCD -= Time.deltaTime;
        }

        ShowLoading();

        GiftMgr.GetInstance().Update();

        if (GameMgr.showNewPayAwardIn)
        {
            NewPayAwardMgr.GetInstance().Update();
        }

        DailyMgr.GetInstance().Update();
        // A deferred server notice fires once, when its timer crosses zero. It is dropped if the
        // player has since moved to another instance.
        if (delaySendTime > 0)
        {
            delaySendTime -= Time.deltaTime;
            if (delaySendTime <= 0)
            {
                delaySendTime = 0;
                if (delaySendInsID == GameMgr.insID)
                {
                    Helpers.TipsHelper.ShowMsgbox(delaySendContent, delaySendID, delaySendType);
                    // Clearing the id stops the same notice from matching again.
                    delaySendInsID = null;
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ClearOtherInfo(int user_id)
    {
        // Only the first entry with this user_id is removed and its hero destroyed. An unknown id
        // changes nothing.
        for (int i = 0; i < otherUserInfos.Count; i++)
        {
            if (otherUserInfos[i].user_id == user_id)
            {
                otherUserInfos.RemoveAt(i);
                Battle.GetInstance().DestroyOtherHero(user_id);
                return;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearOtherInfo()
    {
        // Empties the list and removes every other player's hero from Battle together, keeping the
        // two in step.
        otherUserInfos.Clear();
        Battle.GetInstance().DestroyOtherHero();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateGold(int userId, int userGold)
    {
        // The local user's gold goes through ItemModule. Other players' gold is written to their
        // cached entry, and unknown ids are ignored.
        if (GameMgr.userID == userId)
        {
            Module.Item.ItemModule.Inst.SetGold(userGold, "同步金币");
            return;
        }

        for (int i = 0; i < otherUserInfos.Count; i++)
        {
            OtherUserInfo user = otherUserInfos[i];
            if (user.user_id != userId)
            {
                continue;
            }

            user.user_gold = userGold;
            break;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateGem(int userId, int userGem)
    {
        // Only the local user's gem count is tracked; updates for other players are dropped.
        if (GameMgr.userID == userId)
            Module.Item.ItemModule.Inst.SetGem(userGem, "同步奖章");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateRank(int user_id, int user_rank)
    {
        // For other players the rank is cached on the first matching entry, and the method returns
        // without touching guides or daily tasks.
        if (GameMgr.userID != user_id)
        {
            OtherUserInfo user = null;
            for (int i = 0; i < otherUserInfos.Count; i++)
            {
                user = otherUserInfos[i];
                if (user.user_id == user_id)
                {
                    user.user_rank = user_rank;
                    break;
                }
            }
            return;
        }

        Module.RoleInfo.UserModule.Inst.SetRank(user_rank);

        // Runs only while a Battle exists. It looks for a room config whose minimum rank (above 1)
        // equals the player's new rank, to offer a move to that room.
        if (MonSingleton<Battle>.IsExist(true, true))
        {
            RoomListData[] list = RoomListDao.Inst.GetCfgs();

            for (int i = 0; i < list.Length; i++)
            {
                RoomListData data = list[i];
                // Configs with rankLimitMin of 1 or less, or not equal to GameMgr.rank, are
                // skipped. The loop breaks after the first config that passes this check, whether
                // or not the prompt is shown.
                if (data.rankLimitMin <= 1 || data.rankLimitMin != GameMgr.rank)
                {
                    continue;
                }

                int rankGuideStep = GuideModule.Inst.GetGuideStep(Enums.GuideType.SwitchScene);
                // The prompt appears only if this switch-scene guide step has not been reached yet
                // and the next room after curRoom is the matching one. The step is marked finished
                // before the dialog, so it is not offered twice.
                if (rankGuideStep < data.id && GameMgr.curRoom + 1 == data.id)
                {
                    GuideModule.Inst.FinishGuide(data.id, Enums.GuideType.SwitchScene);

                    Helpers.TipsHelper.ShowMsgBoxByTips(2045, null, "提示", delegate (Module.Common.View.MsgBox.Button button)
                    {
                        if (button != Module.Common.View.MsgBox.Button.Ok)
                        {
                            return;
                        }

                        // On OK, the target zone is stored for automatic entry and RoomOut leaves
                        // the current room; RoomOutHandler later loads the Menu.
                        GameMgr.AutoEnterZoneId = data.id;
                        this.RoomOut();
                    },
                    Module.Common.View.MsgBox.Button.OkCancel, "进入", "取消", null);
                }
                break;
            }
        }

        DailyMgr.GetInstance().TaskExec(7, GameMgr.rank);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateMedal(int user_id, int medal)
    {
        // The local user's medal count is kept in myMedal; other players' counts are kept on their
        // cached entries.
        if (user_id == GameMgr.userID)
        {
            myMedal = medal;
            return;
        }

        for (int i = 0; i < otherUserInfos.Count; i++)
        {
            OtherUserInfo user = otherUserInfos[i];
            if (user.user_id != user_id)
            {
                continue;
            }

            user.medal = medal;
            break;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public OtherUserInfo GetOtherUserInfo(int user_id)
    {
        // Returns null when no cached player has this id.
        OtherUserInfo otherUser = null;
        for (int i = 0; i < otherUserInfos.Count; i++)
        {
            if (otherUserInfos[i].user_id != user_id)
            {
                continue;
            }

            otherUser = otherUserInfos[i];
            break;
        }

        return otherUser;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetMedal()
    {
        myMedal = 0;
        for (int i = 0; i < otherUserInfos.Count; i++)
        {
            OtherUserInfo user = otherUserInfos[i];
            user.medal = 0;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetMirrorPos(int pos)
    {
        // Maps seat indices between the server's layout and the local view. On a mirrored seat, 1
        // becomes 3 and 4 becomes 2; otherwise pos is returned unchanged.
        if (!IsMirror())
        {
            return pos;
        }

        if (pos <= 2)
        {
            pos += 2;
        }
        else
        {
            pos -= 2;
        }
        return pos;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsMirror()
    {
        // Seats numbered above 2 view the table flipped. Shoot and GetMirrorPos both rely on this
        // test.
        return posID > 2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetUserName(int user_id)
    {
        // This placeholder is returned when the id is neither the local user nor a cached other
        // player.
        string userName = "XXXXXX";

        if (GameMgr.userID == user_id)
        {
            userName = GameMgr.userName;
        }
        else
        {
            OtherUserInfo user = GetOtherUserInfo(user_id);

            if (user != null)
            {
                userName = user.user_name;
            }
        }

        return userName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private int GetThingIDBaseOnSp(int thingID, string phoneNum)
    {
        // The operator type from DataMgr selects the id offset. Type 0 yields 0, which marks an
        // invalid number, type 1 keeps the id, and types 2 and 3 add 100 and 200. For example, id
        // 5 with type 2 becomes 105.
        int type = Singleton<DataMgr>.Inst.GetSpNumType(phoneNum);
        switch (type)
        {
            case 0:
                thingID = 0;
                break;
            case 1:
                break;
            case 2:
                thingID = thingID + 100;
                break;
            case 3:
                thingID = thingID + 200;
                break;
            default:
                break;
        }

        return thingID;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CanPay()
    {
        if (payCD > 0)
        {
            return false;
        }

        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPayCD()
    {
        // Blocks CanPay for two seconds of frame time, as ClientExec counts it down.
        payCD = 2;
    }

    /// <summary> 添加PB消息的网络监听 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void InitListener()
    {
        NetMgr net = NetMgr.Inst;
        net.AddMsgListener<S2C10108>(RoomOtherInHandler);
        net.AddMsgListener<S2C10202>(ChangeSkillStateHandler);
        net.AddMsgListener<S2C10606>(RechargeHandler);
        net.AddMsgListener<S2C10105>(GemUpdateHandler);
        net.AddMsgListener<S2C10613>(ProtoSynIapppaySwitch);
        net.AddMsgListener<S2C10609>(RechargeGetGoldHandler);
        net.AddMsgListener<S2C11000>(ShareSuccessHandler);
        // Rank thresholds are loaded here, before the medal handler is registered, so
        // MedalUpdateHandler never sees a null table.
        mAllRankNeed = Singleton<DataMgr>.Inst.GetAllRankNeed();
        net.AddMsgListener<S2C10107>(MedalUpdateHandler);
        net.AddMsgListener<S2C10104>(UpdateGoldHandler);
        net.AddMsgListener<S2C11100>(SeverMsgHandler);
        net.AddMsgListener<S2C10109>(RoomOtherOutHandler);
        net.AddMsgListener<S2C10615>(YybRechargeHandler);         //应用宝
        net.AddMsgListener<S2C10106>(RankUpdateHandler);
        net.AddMsgListener<S2C10110>(RoomOutHandler);
    }

    /// <summary> 移除网络监听 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void RemoveListener()
    {
        // Removes the same message and handler pairs that InitListener adds.
        NetMgr net = NetMgr.Inst;

        net.RemoveMsgListener<S2C11000>(ShareSuccessHandler);
        net.RemoveMsgListener<S2C10104>(UpdateGoldHandler);
        net.RemoveMsgListener<S2C10108>(RoomOtherInHandler);
        net.RemoveMsgListener<S2C10606>(RechargeHandler);
        net.RemoveMsgListener<S2C10105>(GemUpdateHandler);
        net.RemoveMsgListener<S2C10106>(RankUpdateHandler);
        net.RemoveMsgListener<S2C10107>(MedalUpdateHandler);
        net.RemoveMsgListener<S2C10109>(RoomOtherOutHandler);
        net.RemoveMsgListener<S2C10110>(RoomOutHandler);
        net.RemoveMsgListener<S2C10202>(ChangeSkillStateHandler);
        net.RemoveMsgListener<S2C10609>(RechargeGetGoldHandler);
        net.RemoveMsgListener<S2C10613>(ProtoSynIapppaySwitch);
        net.RemoveMsgListener<S2C10615>(YybRechargeHandler);     //应用宝
        net.RemoveMsgListener<S2C11100>(SeverMsgHandler);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RoomOtherInHandler(S2C10108 msg)
    {
        if (msg == null)
        {
            return;
        }

        List<GameUserData> userDatas = msg.UserData;
        if (userDatas == null)
        {
            return;
        }

        // Each joining player becomes an OtherUserInfo. It is cached only if Battle managed to
        // load the player's hero, so the list and the scene stay in step.
        foreach (GameUserData userData in userDatas)
        {
            OtherUserInfo user = new OtherUserInfo();
            user.user_type = userData.Type;
            user.user_id = userData.Uin;
            user.user_name = userData.Name;
            user.user_face = userData.FaceId;
            user.user_gold = userData.UserGold;
            user.user_rank = userData.Rank;
            user.user_vip = userData.VipLev;
            user.hero_id = userData.HeroId;
            user.pos_id = userData.PosId;

            if (!Battle.GetInstance().LoadOtherHero(user, null))
            {
                continue;
            }

            otherUserInfos.Add(user);

            // The server seat index is converted to the local view before the VIP badge is placed.
            int pos = GetMirrorPos(user.pos_id);
            Battle.GetInstance().UpdateVipBadge(user.user_vip, pos, false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RoomOtherOutHandler(S2C10109 msg)
    {
        if (msg == null)
        {
            return;
        }

        int userId = msg.Uin;
        ClearOtherInfo(userId);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void GemUpdateHandler(S2C10105 msg)
    {
        int userId = msg.Uin;
        int userGem = msg.Gem;

        UpdateGem(userId, userGem);

        // GetGem is raised only when the common guide is at step 6 and the update is for the local
        // user.
        int guideStep = GuideModule.Inst.GetGuideStep(Enums.GuideType.Common);
        if (guideStep != 6)
        {
            return;
        }

        if (msg.Uin != GameMgr.userID)
        {
            return;
        }

        GameMgr.GetGem = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RankUpdateHandler(S2C10106 msg)
    {
        int id = msg.Uin;
        int rank = msg.Rank;
        UpdateRank(id, rank);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void MedalUpdateHandler(S2C10107 msg)
    {
        if (GameMgr.userID != msg.Uin)
        {
            return;
        }

        // The starting rank is seeded lazily, on the first medal update for this user.
        if (mRankFrom == 0)
        {
            mRankFrom = GameMgr.rank;
        }

        GameMgr.rankPoint = msg.Medal;

        // Checks whether the new points pass the threshold of the current rank. If not, nothing
        // happens.
        int id = mRankFrom + 1;
        if (GameMgr.rankPoint < mAllRankNeed[id - 1])
        {
            return;
        }

        // Finds the first rank whose threshold is still above the points. For example, with
        // thresholds {0,100,300,600}, from rank 1 with 350 points the result is 3.
        for (int i = id; i < mAllRankNeed.Length; i++)
        {
            if (GameMgr.rankPoint >= mAllRankNeed[i])
                continue;

            id = i;
            break;
        }

        AudioMgr.GetInstance().PlaySound("rank_up", false, true, 1f, false);

        if (!GameMgr.NguiKillFgui)
        {
            // The panel gets the old and new ranks and is opened only when NguiKillFgui is false.
            // mRankFrom is advanced either way.
            Singleton<PanelMgr>.Inst.OpenPanel("UpgradePanel", new object[] { mRankFrom, id });
        }

        mRankFrom = id;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ChangeSkillStateHandler(S2C10202 msg)
    {
        // Players without a loaded hero are ignored.
        Hero hero = Battle.GetInstance().GetHero(msg.Uin);
        if (hero != null)
        {
            hero.ChangeState(msg.State);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RechargeHandler(S2C10606 msg)
    {

        if (msg == null)
        {
            return;
        }

        int goodID;
        string orderId;
        ShopData shopdata;
     
        goodID = msg.GoodsId;
        orderId = msg.OrderId;
        // The server returns an order for a shop item. An item missing from the shop cache stops
        // both the SDK payment and the tracking call.
        shopdata = Data.AppCache.BuyCache.GetShopDataById(goodID);
        if (shopdata == null)
        {
            UnityEngine.Debug.Log("GlobalClient_ProcessMsg->RechargeHandler->shopdata = null");
            return;
        }

        UnityEngine.Debug.Log("已返回充值订单号");

        // The SDK payment runs only when the SDK module is enabled. Tracking below runs in every
        // case where the item was found.
        if (MonSingleton<TypeSDKModule>.Inst.UseSDK)
        {
            // 调用SDK的充值
            MonSingleton<TypeSDKModule>.Inst.PayItem(orderId, goodID.ToString(), shopdata.desc, shopdata.cost);
        }

        // 调用Appsflyer的追踪上报
        MonSingleton<AppsFlyerMgr>.Inst.TrackPayInfo(orderId, goodID.ToString(), shopdata.desc, shopdata.cost, GameMgr.userID.ToString());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void YybRechargeHandler(S2C10615 msg)
    {
        Debug.Log("服务器返回订单消息，goodId=" + msg.GoodsId + ",orderId=" + msg.OrderId + ",result=" + msg.Result);

        if (msg == null)
        {
            return;
        }

        // A non-zero Result means the order is not valid, so nothing further happens.
        if (msg.Result != 0)
        {
            return;
        }

        int goodID;
        string orderId;
        ShopData shopdata;

        goodID = msg.GoodsId;
        orderId = msg.OrderId;
        shopdata = Data.AppCache.BuyCache.GetShopDataById(goodID);
        if (shopdata == null)
        {
            UnityEngine.Debug.Log("GlobalClient_ProcessMsg->YybRechargeHandler->shopdata = null");
            return;
        }

        UnityEngine.Debug.Log("有效充值订单号");

        if (TencentSDK.Inst.UseSDK)
        {
            // 调用SDK的充值
            TencentSDK.Inst.BuyGood(orderId, goodID.ToString(), shopdata.desc, (int)(shopdata.cost * 10));
        }
    }

    /// <summary>
    /// Sdk支付回调
    /// </summary>
    /// <param name="resultCode">Result code.</param>
    /// <param name="resultDesc">Result desc.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void PayHandler(int resultCode, string resultDesc)
    {
        // Resumes the AFK and buff checks and the heartbeat once the SDK reports back. A result
        // code of 0 means success.
        Managers.NetMgr.Inst.StopCheckAfkAndBuff(false);
        Core.Singleton<Managers.HeartbeatMgr>.Inst.Pause = false;

        if (resultCode == 0)
        {
            Helpers.TipsHelper.PopTips("充值成功：" + resultDesc, null);
        }
        else
        {
            Helpers.TipsHelper.PopTips("充值失败：" + resultDesc, null);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RechargeGetGoldHandler(S2C10609 msg)
    {
        UnityEngine.Debug.Log("游戏服务器返回充值成功，金币 +" + msg.Gold);

        // The new total comes from UserGold, and the popup shows only the amount added (Gold).
        Module.Item.ItemModule.Inst.SetGold(msg.UserGold, "玩家充值金币");
        Module.Hint.HintModule.Inst.ShowRewardResultsPanel(msg.Gold.ToString(), 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ProtoSynIapppaySwitch(S2C10613 msg)
    {
        GameMgr.IappPayStatus = msg.Status;
    }

    /// <summary> 分享成功 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ShareSuccessHandler(S2C11000 msg)
    {
        Module.Item.ItemModule.Inst.SetGold(msg.UserGold, "分享获得金币");
        Module.Item.ItemModule.Inst.SetGem(msg.UserGem, "分享获得奖章");
        // A share reward can change gold, gems, rank and items together; each is applied from the
        // same message before ShareMgr is told.
        Module.RoleInfo.UserModule.Inst.SetRank(msg.UserRank);
        Module.Item.ItemModule.Inst.UpdateItemsByMsg(msg.Items);
        ShareMgr.GetInstance().ShareSuccess();
    }

    /// <summary> 消息服务器下发消息 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void SeverMsgHandler(S2C11100 msg)
    {
        if (msg == null)
        {
            return;
        }

        // A notice tied to an instance id is held for 5 seconds and then shown by ClientExec. A
        // newer one arriving before then overwrites the pending one.
        if (msg.InsId != null)
        {
            delaySendID = msg.Id;
            delaySendType = msg.Type;
            delaySendContent = msg.Content;
            delaySendInsID = msg.InsId;
            delaySendTime = 5;
        }
        else
        {
            // Notices without an instance id are shown at once, unless a Relievelocked_UI is open;
            // in that case they are dropped.
            Relievelocked_UI relievelocked_UI = UnityEngine.Object.FindObjectOfType<Relievelocked_UI>();
            if ((UnityEngine.Object)relievelocked_UI == (UnityEngine.Object)null)
                Helpers.TipsHelper.ShowMsgbox(msg.Content, msg.Id, msg.Type);
        }

        // NetMgr's cached messages are cleared after every notice, whether it was deferred or
        // shown.
        Managers.NetMgr.Inst.ClearCacheMsg();
    }

    /// <summary> 更新金币 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void UpdateGoldHandler(S2C10104 msg)
    {
        UpdateGold(msg.Uin, msg.UserGold);
    }

    /// <summary> 角色退出房间回调 </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void RoomOutHandler(S2C10110 revMsg)
    {
        // The level exit is reported and the final gold applied before the Menu scene loads. This
        // is the path RoomOut relies on after sending its request.
        Module.Statistics.StatisticsModule.Inst.ExitLevel(GameMgr.curRoom.ToString(), true, string.Empty);
        Module.Item.ItemModule.Inst.SetGold(revMsg.UserGold, "离开房间同步金币");
        GameMgr.LoadScene("Menu");
    }
}
