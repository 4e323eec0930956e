/*
 * Handles entering a game room, the room-preview cut scene, horn text messages and the grand prix
 * data for the lobby. ReqEnterRoom checks a 3-second request lock, the room config, rank or VIP,
 * and gold, then sends C2S10112. The S2C10112 reply reaches EnterRoomHandler, which on success
 * records the zone and hero and calls PlayCutSceneAnim. That renders a preview model's camera into
 * a texture and hands it to the UI as a material; the "RoomEvent_CutSceneFinish" event then loads
 * the Battle scene. Grand prix replies are written into the shared BattleCache.GrandPrixVo before
 * refresh events are dispatched to the views.
 */
using System;
using System.Reflection;
using Core;
using Core.Module;
using Core.Panel;
using Core.Utils;
using Managers;
using UIEvent;
using static Module.Common.View.MsgBox;
using Module.Common.View;
using UIBase.Room;
using UIBase.GrandPrix;
using UnityEngine;
using Protocol.Base;
using Protocol.Item;
using static Data.AppCache;
using Data.CfgData;
using FairyGUI;
using Core.Interface;

using Data.CfgData.Dao;
using Data.CfgData.Excel;
using Helpers;
using Protocol.Room;
using Module.Common;
using Master;
using Module.Room.View;
using DG.Tweening;
using Data;
using Protocol.Shop;
using Data.Model.Battle;
using Managers.Res;
using Module.Buy;
using Protocol.DJS;

namespace Module.Room
{
    public partial class RoomModule : Core.Module.BaseModule<RoomModule>
    {
        /// <summary>
        /// Parent for instantiated preview models. PlayCutSceneAnim first looks here for an
        /// existing "(Clone)" child, so a model loaded once is reused on later entries.
        /// </summary>
        private GameObject mRoomPreviewRoot;
        /// <summary>
        /// Built once in OnInit and reused by every cut scene. Its main texture is replaced with
        /// the current preview camera's render texture before it is dispatched to the UI.
        /// </summary>
        private Material mUiTextureMatria;
        /// <summary>
        /// Real-time deadline, in seconds since startup, before which ReqEnterRoom refuses new
        /// requests; 0 means unlocked. Example: a request at t=10.0 sets 13.0, so a second click at
        /// t=11.5 returns false.
        /// </summary>
        private float mEnterRoomTimeout = 0;

        public RoomModule()
        {
            LoadModuleHandler += delegate()
            {
                return ModuleLoadType.SyncNoCode;
            };
        }

        protected override string GetId()
        {
            return "room";
        }

        protected override void OnInit()
        {
            UIBase.Room.RoomBinder.BindAll();

            #region GrandPrix
            OnInit_GrandPrix();
            #endregion

            #region 消息

            // Server replies to the enter-room request and to the online player count request.
            this.AddMsgListener<S2C10112>(EnterRoomHandler);
            this.AddMsgListener<S2C10111>(UpdatePlayerCount);
            #endregion

            #region 事件

            this.AddEventListener("RoomEvent_CutSceneFinish", CurSceneFinishHandler);
            this.AddEventListener("RoomEvent_ReqRoomOnlinePlayerCount", RequestOnlinePlayerCountHandler);

            // Reply to a horn text send, handled by HornTextAuditHandler.
            this.AddMsgListener<S2C11510>(HornTextAuditHandler);
            #endregion

            // Reuses an existing scene object with this name, so init does not add a second root
            // when one is already there.
            mRoomPreviewRoot = GameObject.Find("roomPreviewRoot");
            if (mRoomPreviewRoot == null)
            {
                mRoomPreviewRoot = new GameObject("roomPreviewRoot");
            }
            mUiTextureMatria = new Material(Shader.Find("Unlit/Transparent Circle"));
            this.AddEventListener("RoomEvent_ReqSendHornText", ReqSendHornTextHandler);

            // The horn input panel and the room list panel are registered here; the grand prix
            // panel is registered in OnInit_GrandPrix.
            this.RegisterPanel<HornInputTextPanel>("Room.HornInputTextPanel", "ui://6oh2bnb5fbky7n", LayerType.Panel);
			this.RegisterPanel<RoomListPanel>("Room.RoomListPanel", "ui://6oh2bnb5p6432", LayerType.Panel);

            // The guide-finish notify is relayed as a room event, while the task and rank notifies
            // go to UiNotifyHandler.
            RegisterNotify("GuideNotify_FinishGuide", FinishGuideHandler);
            RegisterNotify("DailyTaskNotify_TaskFinish", UiNotifyHandler);


            RegisterNotify("UserNotify_ChangeRank", UiNotifyHandler);



            this.AddMsgListener<S2C11613>(SynDjsTimeHandler);
            OnInit_Warhead();
        }

        protected override void OnDispose()
        {
            // Unsubscribes the player-count reply before the grand prix and warhead dispose hooks
            // run.
            RemoveMsgListener<S2C10111>(UpdatePlayerCount);
            #region GrandPrix
            OnDispose_GrandPrix();
            #endregion

            OnDispose_Warhead();
        }

        /// <summary>
        /// 进入房间
        /// </summary>
        /// <param name="revMsg"></param>
        private void EnterRoomHandler(S2C10112 revMsg)
        {
            // Any reply, success or failure, clears the request lock so the player can retry at
            // once.
            mEnterRoomTimeout = 0;
            // Result codes not named in the switch below keep the generic unknown-error text.
            Enums.EnterRoomResult result = (Enums.EnterRoomResult)revMsg.Result;
            if(result == Enums.EnterRoomResult.Success)
            {
                GlobalClient data = Core.Singleton<GlobalClient>.Inst;

                // Stores the server-confirmed zone in both the client globals and GameMgr before
                // the current room config is read.
                data.zoneID = revMsg.ZoneId;

                GameMgr.curRoom = revMsg.ZoneId;

                RoomListData configRoom = Core.Singleton<Data.CfgData.Dao.RoomListDao>.Inst.GetCurRoom();

                // Picks the hero from the current hero type and the room's minimum hero level.
                GameMgr.curHero = GameMgr.GetHeroIdByParam(GameMgr.CurHeroType, configRoom.HeroLvMin);

                PlayCutSceneAnim(configRoom);
            }
            else
            {
                string errInfo = "未知错误";
                switch(result)
                {
                    case Enums.EnterRoomResult.NoBullet:
                        errInfo = "没有子弹";
                        break;
                    case Enums.EnterRoomResult.LevelErr:
                        errInfo = "军衔或VIP等级不够";
                        break;
                    case Enums.EnterRoomResult.GoldErr:
                        errInfo = "金币不足";
                        break;
                    case Enums.EnterRoomResult.SysErr:
                        errInfo = "系统错误";
                        break;
                }

                // Shows a single Ok button; dismissing it runs EnterRoomErrHandler, which clears
                // the cut scene.
                TipsHelper.ShowMsgBox(errInfo, "错误", EnterRoomErrHandler, MsgBox.Button.Ok, "确认", "取消");
            }

        }
        /// <summary>
        /// Switches to online battle mode (curMode 1, offlineMode false) and enables shooting and
        /// hitting before the Battle scene loads. It also clears the request lock.
        /// </summary>
        private void CurSceneFinishHandler(CallbackVo callbackVo)
        {
            GameMgr.curMode = 1;
            GameMgr.offlineMode = false;

            GlobalClient data = Core.Singleton<GlobalClient>.Inst;
            data.canShoot = true;
            data.canHit = true;

            GameMgr.LoadScene("Battle");
            mEnterRoomTimeout = 0;
        }

        private void EnterRoomErrHandler(MsgBox.Button button)
        {
            ClearCutSceneAnim();
        }

        /// <summary>
        /// Returns true once the preview camera renders into a texture the UI can show. Every
        /// failure path, including exceptions, calls ClearCutSceneAnim and returns false.
        /// </summary>
        private bool PlayCutSceneAnim(RoomListData roomCfg)
        {
            // Blocks panel back-navigation while the cut scene is being prepared.
            PanelMgr.BackLock = true;

            // Unity names instantiated objects with a "(Clone)" suffix, so this finds a model
            // instantiated on an earlier entry.
            Transform go = mRoomPreviewRoot.transform.FindChild(roomCfg.preview + "(Clone)");
            UnityEngine.Object prefab;
            if (go == null)
            {
                prefab = ResMgr.Inst.Load("Prefabs/Model/RoomList/" + roomCfg.preview, false);
                if (prefab == null)
                {
                    ClearCutSceneAnim();
                    return false;
                }

                GameObject temp = Instantiate(prefab) as GameObject;
                if(temp == null)
                {
                    ClearCutSceneAnim();
                    return false;
                }
                go = temp.transform;
                if(go == null)
                {
                    ClearCutSceneAnim();
                    return false;
                }
                go.parent = mRoomPreviewRoot.transform;
                // Locks requests again for 3 seconds when a new model is instantiated, because
                // EnterRoomHandler already cleared the lock before calling this method.
                mEnterRoomTimeout = Time.realtimeSinceStartup + 3f;
            }

            try
            {
                go.gameObject.SetActive(true);

                Camera camera = go.GetComponentInChildren<Camera>();

                // Screen-sized temporary texture with a 24-bit depth buffer.
                RenderTexture renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);

                RenderTexture.active = renderTexture;
                renderTexture.hideFlags = HideFlags.DontSave;

                camera.targetTexture = renderTexture;
                // The material shown by the UI now samples the camera's render texture.
                mUiTextureMatria.mainTexture = go.GetComponentInChildren<Camera>().targetTexture;

                mUiTextureMatria.SetFloat("_Radio", 0.5f);
                // Aspect comes from the UI root size. Example: 1920 by 1080 gives about 1.78.
                float aspect = GRoot.inst.width / GRoot.inst.height;
                mUiTextureMatria.SetFloat("_Aspect", aspect);

                DispatchEvent("RoomEvent_SetCutScene", mUiTextureMatria);

                // Turns off the current UICamera, if there is one, while the preview is shown.
                if (UICamera.current != null)
                {
                    UICamera.current.enabled = false;
                }
                return true;
            }
            catch(Exception e)
            {
                // A preview with no Camera child makes camera null; the null dereference on the
                // next use is caught here and handled like any other failure.
                Debug.LogError(e);
                ClearCutSceneAnim();
                return false;
            }
        }

        /// <summary>
        /// Returns false when the root or the path's child is missing; otherwise sets the child
        /// active or inactive and returns true.
        /// </summary>
        private bool SetGoActive(Transform root, string path, bool active)
        {
            if (root == null)
                return false;

            Transform child = root.transform.Find(path);
            if (child == null)
                return false;

            child.gameObject.SetActive(active);
            return true;
        }

        /// <summary>
        /// 请求房间人数
        /// </summary>
        /// <param name="callbackVo"></param>
        private void RequestOnlinePlayerCountHandler(CallbackVo callbackVo)
        {
            // The reply arrives as S2C10111 and is handled by UpdatePlayerCount.
            var msg = new C2S10111();
            SendMsg(msg);
        }

        private void FinishGuideHandler(CallbackVo callbackVo)
        {
            DispatchEvent("RoomEvent_FinishGuide", callbackVo.Data);
        }

        private void UpdatePlayerCount(S2C10111 msg)
        {
            // An empty count list is not forwarded to the views.
            if (msg.PlayerCount.Count > 0)
                DispatchEvent("RoomEvent_UpdateOnlineCount", msg.PlayerCount);
        }

        private void SynDjsTimeHandler(S2C11613 msg)
        {
            // Integer begin and end times become strings on the shared GrandPrixVo before the
            // views are told to refresh.
            Data.AppCache.BattleCache.GrandPrixVo.BeginTime = Helpers.TimeHelper.IntTime2StringTime(msg.BeginTime);
            Data.AppCache.BattleCache.GrandPrixVo.EndTime = Helpers.TimeHelper.IntTime2StringTime(msg.EndTime);

            DispatchEvent("RoomEvent_RefreshDjsTime", null);
        }

        /// <summary>
        /// 请求发送文字
        /// </summary>
        /// <param name="callbackVo"></param>
        private void ReqSendHornTextHandler(CallbackVo callbackVo)
        {
            string content;
            int stillSend;
            // GetParams fills content and stillSend and returns an error string. A non-empty error
            // shows tip 2072, is logged, and nothing is sent.
            string err = callbackVo.GetParams(out content, out stillSend);
            if (!string.IsNullOrEmpty(err))
            {
                Helpers.TipsHelper.ShowMsgBoxByTips(2072);
                UnityEngine.Debug.LogError(err);
                return;
            }

            if (string.IsNullOrEmpty(content))
            {
                Helpers.TipsHelper.ShowMsgBoxByTips(2072);
                return;
            }

            // Content whose GetStrByteLen result exceeds 100 is rejected with a tip and not sent.
            if (Core.Utils.StrHelper.GetStrByteLen(content) > 100)
            {
                Helpers.TipsHelper.PopTips("喇叭内容不能超过50个字符");
                return;
            }

            C2S11510 msg = new C2S11510();
            // The stillSend flag from the caller is passed through unchanged.
            msg.BStillSend = stillSend;
            msg.Content = content;

            SendMsg(msg);
        }

        /// <summary>
        /// 接受被屏蔽的状态
        /// </summary>
        /// <param name="msg"></param>
        private void HornTextAuditHandler(S2C11510 msg)
        {
            //发送成功
            if (msg.Result == 0)
            {
                UnityEngine.Debug.Log("发送成功，审核通过");
                Helpers.TipsHelper.PopTips("使用喇叭成功");
                // The local horn count is decremented only after the server returns result 0. Any
                // other result is sent to the views as "RoomEvent_HornTextError".
                Data.AppCache.UserCache.HornNum--;
                //关闭面板
                DispatchEvent("RoomEvent_CloseHornInputTextPanel", null);
            }
            else
            {
                DispatchEvent("RoomEvent_HornTextError", msg.Result);
            }
        }
        /// <summary>
        /// Returns true only when C2S10112 was sent. The checks run in this order: request lock,
        /// room config, rank with VIP, then gold.
        /// </summary>
        public bool ReqEnterRoom(int roomId)
        {
            if (Time.realtimeSinceStartup < mEnterRoomTimeout)
            {
                return false;
            }

            // The lock is set before validation, so a request that fails the config, rank or gold
            // check still blocks further requests for 3 seconds.
            mEnterRoomTimeout = Time.realtimeSinceStartup + 3f;
            AudioMgr.Inst.PlaySound("roomin");

            RoomListData room = Core.Singleton<Data.CfgData.Dao.RoomListDao>.Inst.GetCfg(roomId);
            if (room == null)
            {
                UnityEngine.Debug.LogError("当前房间的配置不存在: " + GameMgr.curRoom);
                return false;
            }

            // Name of the room's minimum rank for the tip text; "—" is used when no rank data
            // exists.
            RankData rankData = Core.Singleton<DataMgr>.Inst.GetRankData(room.rankLimitMin);
            string rankName;
            if (rankData != null)
            {
                rankName = rankData.name;
            }
            else
            {
                rankName = "—";
            }

            // Entry is blocked only when both rank and VIP are below their minimums. Example: rank
            // 3 under a minimum of 5, with VIP 2 meeting a minimum of 2, continues to the gold
            // check.
            if(GameMgr.rank < room.rankLimitMin)  //级别不够
            {
                if (GameMgr.vipLvl < room.vipLimitMin)  //VIP等级也不够
                {
                    var tcfg = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2035);

                    string content = string.Format(tcfg.content, rankName, room.vipLimitMin);
                    // In this dialog Ok opens the mall and Cancel opens the rank help, as handled
                    // by MsgBoxEnterRoomHandler.
                    TipsHelper.ShowMsgBox(content, "提示", MsgBoxEnterRoomHandler, MsgBox.Button.OkCancelClose, "前往充值", "查看军衔");
                    
                    return false;
                }
            }

            if(GameMgr.gold < room.coinMin)  //金币不足
            {
                TipsHelper.ShowMsgbox("您的金币不足" + room.coinMin);
                return false;
            }

            // The room id is sent as the zone id; the reply is handled by EnterRoomHandler.
            C2S10112 msg = new C2S10112();
            msg.ZoneId = roomId;
            Managers.NetMgr.Inst.SendMsg(msg);

            return true;
        }

        /// <summary>
        /// Ok opens the mall on the gold tab and Cancel opens RankLevelHelpPanel. Any other button
        /// only plays the click sound.
        /// </summary>
        private void MsgBoxEnterRoomHandler(MsgBox.Button button)
        {
            if(button==MsgBox.Button.Ok)
            {
                AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
                Core.MonSingleton<BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
            }
            else if(button==MsgBox.Button.Cancel)
            {
                AudioMgr.GetInstance().PlaySound("button");
                PanelMgr.Inst.OpenPanel("RankLevelHelpPanel", null);
            }
            else
                AudioMgr.GetInstance().PlaySound("button");
        }

        public void ShowGrandPrixPanel()
        {
            OpenPanel("GrandPrixPanel", null);
        }


        public void ShowRoomListPanel()
        {
            OpenPanel("RoomListPanel", null);
        }

        public void PopLoginException()
        {
            DispatchEvent("RoomEvent_PopLoginException", null);
        }

        public void RequestOnlineCount()
        {
            // Passing null is harmless because the handler does not read its argument.
            this.RequestOnlinePlayerCountHandler(null);
        }


        #region 大奖赛

        private void OnInit_GrandPrix()
        {

            // Grand prix replies: base info, daily and weekly rewards, the player's own day and
            // week rankings, and the week champions.
            this.AddMsgListener<S2C11605>(RevDjsInitDataHandler);
            this.AddMsgListener<S2C11609>(ResponseBaseInfo);
            this.AddMsgListener<S2C11610>(ResponseBaseDailyInfo);
            this.AddMsgListener<S2C11611>(ResponseBaseWeekInfo);

            this.AddMsgListener<S2C11607>(ResponseSelfDayRankingInfo);
            this.AddMsgListener<S2C11608>(ResponseSelfWeekRankingInfo);
            this.AddMsgListener<S2C11612>(ResponseWeekChampionsHandler);

            this.AddEventListener("RoomEvent_RequestDjsBaseInfo", RequestDjsBaseInfoHandler);
            this.AddEventListener("RoomEvent_RequestWeekChampions", RequestWeekChampionsHandler);

            GrandPrixBinder.BindAll();

            // The panel is registered after GrandPrixBinder.BindAll has bound the grand prix UI
            // types.
            this.RegisterPanel<GrandPrixPanel>("GrandPrix.GrandPrixPanel", "ui://8qf5qrooh6ww2", LayerType.Panel);
        }

        private void RevDjsInitDataHandler(S2C11605 msg)
        {
        }

        private void OnDispose_GrandPrix()
        {

        }

        /// <summary>
        /// Sends three requests together; their replies go to ResponseBaseInfo,
        /// ResponseBaseDailyInfo and ResponseBaseWeekInfo.
        /// </summary>
        private void RequestDjsBaseInfoHandler(CallbackVo callbackVo)
        {
            C2S11609 msg = new C2S11609();
            SendMsg(msg);

            C2S11610 msg2 = new C2S11610();
            SendMsg(msg2);

            C2S11611 msg3 = new C2S11611();
            SendMsg(msg3);
        }

        private void RequestWeekChampionsHandler(CallbackVo callbackVo)
        {
           C2S11612 msg =new C2S11612();
            SendMsg(msg);
        }

        private void ResponseSelfDayRankingInfo(S2C11607 msg)
        {
            //界面显示
            Data.AppCache.BattleCache.GrandPrixVo.TodayRanking = msg.DayRank;

            Data.AppCache.BattleCache.GrandPrixVo.DayMaxScore = msg.DayScore;

            // The event argument is the reward type as an int, so a single listener can tell the
            // daily refresh from the weekly one.
            DispatchEvent("RoomEvent_RefreshSelfRankingInfo", ((int)GrandPrixRewardType.Daily));
        }

        private void ResponseSelfWeekRankingInfo(S2C11608 msg)
        {
            Data.AppCache.BattleCache.GrandPrixVo.WeekRanking = msg.WeekRank;

            Data.AppCache.BattleCache.GrandPrixVo.WeekScore = msg.WeekScore;

            DispatchEvent("RoomEvent_RefreshSelfRankingInfo", ((int)GrandPrixRewardType.Week));
        }

        private void ResponseBaseInfo(S2C11609 msg)
        {
            string y, m, d;

            //载入开始结束时间给界面显示
            Helpers.TimeHelper.IntDate2StringDate((int)msg.BeginDate,out y, out m, out d);
            Data.Model.Battle.GrandPrixVo grand = Data.AppCache.BattleCache.GrandPrixVo;
            // Stores only month and day as "m.d"; the year from the conversion is discarded.
            grand.BeginDate = m + "." + d;

            Helpers.TimeHelper.IntDate2StringDate((int)msg.EndDate,out y, out m, out d);
            grand.EndDate = m + "." + d;

            // Day score and the day and week ranks are overwritten here too, so this reply
            // replaces data from the 11607 and 11608 replies.
            grand.DayMaxScore = msg.DayScore;
            grand.TodayRanking = msg.DayRank;
            grand.WeekRanking = msg.WeekRank;




            //活动
            bool isAct = msg.Start == 1;

            //子弹
            grand.BulletCount = msg.BulletCount;

            // IsApplied is true only when FreeBuyBullet is 1 and BulletCount is 0 or less.
            // Example: FreeBuyBullet 1 with BulletCount 0 gives true; with BulletCount 5 it gives
            // false.
            if (msg.FreeBuyBullet == 1)
            {
                if (msg.BulletCount <= 0)//发子弹
                {
                    grand.IsApplied = true;
                }
                else
                {
                    grand.IsApplied = false;
                }
            }
            else
            {
                grand.IsApplied = false;
            }

            //活动剩余时间
            int remainTime = msg.Interval;

            // Listeners receive an object array of [isAct, remainTime], where isAct is Start == 1
            // and remainTime is the raw Interval.
            DispatchEvent("RoomEvent_RefreshDjsBaseInfo", new object[] { isAct, remainTime });
        }

        private void ResponseBaseDailyInfo(S2C11610 msg)
        {

            DispatchEvent("RoomEvent_RefreshDjsDailyReward", msg.DayRewards);
        }

        private void ResponseBaseWeekInfo(S2C11611 msg)
        {

            DispatchEvent("RoomEvent_RefreshDjsWeekReward", msg.WeekRewards);
        }

        private void ResponseWeekChampionsHandler(S2C11612 msg)
        {
            // Stores the champions on the shared GrandPrixVo; no refresh event is dispatched from
            // here.
            Data.AppCache.BattleCache.GrandPrixVo.UpdateWeekChampions(msg.Champions);
        }
        #endregion

        #region 勇士战

        private void OnInit_Warhead()
        {
            // The warhead rank, switch and VIP notifies all go to the shared UiNotifyHandler.
            RegisterNotify("WarheadNotify_UpdateRanks", UiNotifyHandler);
            
            RegisterNotify("CommonNotify_UpdateSwitch", UiNotifyHandler);
            RegisterNotify("VipNotify_UpdateVipInfo", UiNotifyHandler);
        }

        private void OnDispose_Warhead()
        {
            
        }

        #endregion
    }
}
