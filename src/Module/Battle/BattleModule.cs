/*
 * Runs the battle scene: it registers the battle panels, asks the server for room data and, when
 * the reply arrives, fills the shared battle cache and starts the battle, with an Escape key
 * prompt to leave the room. A grand-prix mode is set up only when GameMgr.curRoom is 1. In that
 * mode it counts bullets, sends an out-of-bullets message after a two-second delay, handles paid
 * re-entry and shows the round-over panel. It also keeps a local score table for ranks 1 to 100 in
 * GrandPrixVo.TodayScoreArr and works out the player's own rank from it. The table is refreshed
 * from the server every 30 seconds and patched between replies so that its scores never rise as
 * the rank number goes up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using Core.Module;
using Core.Panel;
using Data;
using Data.Model.Battle;
using Data.Model.Item;
using Data.Model.Vip;
using Enums;
using FairyGUI;
using Protocol.Battle;
using Protocol.Common;
using Protocol.DJS;
using Protocol.Room;
using UnityEngine;
using Helpers;
using Module.Battle.Enums;
using Module.Battle.View;
using Module.Common.View;
using Module.Statistics;
using Module.VIP;
using UIBase.Battle;

namespace Module.Battle
{
    public class BattleModule : BaseModule<BattleModule>
    {
        /// <summary>
        /// Set from AppCache.BattleCache in OnInit, so every handler and public method reads and
        /// writes through it and depends on OnInit having run first.
        /// </summary>
        private BattleCache mCache;

        /// <summary>
        /// The pending delayed out-of-bullets send, or null when none is pending; only one is kept
        /// at a time.
        /// </summary>
        private Coroutine mSendDjsOverCoro;

        #region 初始化

        protected override string GetId()
        {
            return "Battle";
        }

        protected override void OnInit()
        {
            // Must be assigned before any listener below can fire, because all handlers read
            // mCache.
            mCache = AppCache.BattleCache;

            PanelMgr.BackLock = false;

            #region 界面和玩家数据初始化

            UIPackage.AddPackage("UIRes/Battle");
            BattleBinder.BindAll();

            this.RegisterPanel<BattleHudPanel>("Battle.BattleHudPanel", "ui://0r7ihs5wdbbu2", LayerType.Panel);
            this.RegisterPanel<UpgradePanel>("Battle.UpgradePanel", "ui://0r7ihs5wsp4w9", LayerType.Panel);
            this.RegisterPanel<BombTipPanel>("Battle.BombTipPanel", "ui://0r7ihs5wfbc812", LayerType.Panel);
            this.RegisterPanel<SwitchVipWeaponPanel>("Battle.SwitchVipWeaponPanel", "ui://0r7ihs5wk5wc16", LayerType.Panel);

            // The listener is registered before C2S10102 is sent at the end of OnInit, so the
            // reply cannot arrive unhandled.
            this.AddMsgListener<S2C10102>(RevRoomDataHandler);

            this.RegisterNotify("DailyTaskNotify_TaskFinish", UiNotifyHandler);
            this.RegisterNotify("UserNotify_ChangeHero", UiNotifyHandler);

            AddEventListener("BattleEvent_SwitchWeapon", SwitchWeaponHandler);

            // Registers the grand-prix panel and handlers only when GameMgr.curRoom is 1; in any
            // other room it does nothing.
            OnInit_DJS();

            SendMsg(new C2S10102());

            #endregion
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The leave-room prompt appears only when CloseLastUi returns true; choosing OK
                // plays a sound and leaves the room through RoomOut.
                if (UIMgr.CloseLastUi())
                {
                    const string title = "提示";
                    const string content = "是否退出房间";
                    const int prompt = 1;
                    TipsHelper.PopBox(title, content, prompt, type =>
                    {
                        switch (type)
                        {
                            case PromptEnum.OK:
                                AudioMgr.GetInstance().PlaySound("cancel", false, true);
                                GlobalClient.Inst.RoomOut(true);
                                break;
                        }
                    });
                }
            }

            // Runs every frame, but the timer checked inside limits rank requests to one every 30
            // seconds.
            Update_DJS();
        }

        protected override void OnDispose()
        {
            // Auto fire is switched off so it does not carry over into the next time the module is
            // used.
            mCache.IsAutoShoot = false;

            OnDispose_DJS();

            this.RemoveMsgListener<S2C10102>(RevRoomDataHandler);

            RemoveEventListener("BattleEvent_SwitchWeapon", SwitchWeaponHandler);

            // Clears every skill cooldown so that skills are ready again the next time a battle
            // starts.
            ResetSkillCd();
        }

        /// <summary>
        /// 重置技能冷却时间
        /// </summary>
        private void ResetSkillCd()
        {
            List<ItemVo> skills = AppCache.ItemCache.Skills;
            for (int i = skills.Count - 1; i >= 0; i--)
            {
                // Setting CdEnd to 0 marks the cooldown as already over.
                skills[i].CdEnd = 0;
            }
        }

        private void RevRoomDataHandler(S2C10102 revMsg)
        {
            // A reply with PosId 0 is rejected before any statistics, flags or cache fields
            // change, so the battle never starts.
            if (revMsg.PosId == 0)
            {
                UnityEngine.Debug.LogError("revMsg.PosId == 0");
                return;
            }

            MonSingleton<StatisticsModule>.Inst.EnterLevel(GameMgr.curRoom.ToString());

            // Passes the locally held totals together with the server's totals, so the statistics
            // module gets both the old and the new value for gold and medals.
            MonSingleton<StatisticsModule>.Inst.UpdateCoin("进房同步金币", "金币", GameMgr.gold, revMsg.UserGold, GameMgr.curRoom.ToString());
            MonSingleton<StatisticsModule>.Inst.UpdateCoin("进房同步奖章", "奖章", GameMgr.gem, revMsg.UserGem, GameMgr.curRoom.ToString());

            MonSingleton<StatisticsModule>.Inst.UpdateUserLevel(GameMgr.rank, revMsg.Rank);

            // Shooting and hit handling are switched back on before the battle starts.
            Core.Singleton<GlobalClient>.Inst.canShoot = true;
            Core.Singleton<GlobalClient>.Inst.canHit = true;

            GameMgr.curMode = 1;

            GameMgr.offlineMode = false;

            // The entry message and its arrival time are stored before EnterBattleInit runs, so
            // that setup can read them from the cache.
            mCache.EnterBattleVo.EnterMsg = revMsg;

            mCache.EnterBattleVo.RevTime = Time.realtimeSinceStartup;

            MonSingleton<global::Battle>.Inst.EnterBattleInit();
        }

        /// <summary>
        /// VIP切换武器
        /// </summary>
        /// <param name="callbackVo"></param>
        private void SwitchWeaponHandler(CallbackVo callbackVo)
        {
            // The event carries a Hero2Data whose param is compared against the VIP level.
            Hero2Data data;
            callbackVo.GetParams(out data);

            //vip等级
            if (data.param > Singleton<VipCache>.Inst.VipLevel)
            {
                // When param is above the player's VIP level, the choice is stored, the switch
                // panel closes and the VIP panel opens; no switch request is sent.
                AppCache.VipCache.SelHeroIndex = data.param;

                DispatchEvent("BattleEvent_CloseSwitchWeaponPanel");

                MonSingleton<VIPModule>.Inst.ShowVipPanel();
                return;
            }

            C2S10201 msg = new C2S10201();
            // Packs the hero id and the current hero level into one number; for example, id 3 at
            // level 5 gives 305.
            msg.HeroId = data.id * 100 + GameMgr.CurHeroLv;
            SendMsg(msg);
        }

        /// <summary>
        /// 自己开枪
        /// </summary>
        public void SelfShoot()
        {
            // Counts the player's shots on the scene; SendDjsOver refuses to send while this is
            // above zero.
            mCache.Self.ShootCount++;
        }

        private void ClearSendDjsOverCoro()
        {
            if (mSendDjsOverCoro != null)
            {
                StopCoroutine(mSendDjsOverCoro);
                mSendDjsOverCoro = null;
            }
        }

        /// <summary>
        /// 发送大奖赛子弹打完
        /// </summary>
        /// <returns></returns>
        public bool SendDjsOver()
        {
            // All four checks must pass in this order; true is returned only when the delayed send
            // has been scheduled.
            if (!mCache.IsDjsScene)
            {
                Debug.LogWarning("SendDjsOver: 不在大奖赛场景");
                return false;
            }

            if (mCache.Self.ShootCount > 0)
            {
                Debug.LogWarning("还有子弹在场景上");
                return false;
            }

            if (mCache.GrandPrixVo.BulletCount > 0)
            {
                Debug.LogWarning("大奖赛还有子弹");
                return false;
            }

            if (!GameMgr.canAttack)
            {
                Debug.LogWarning("大奖赛已经结束了");
                return false;
            }

            // Any earlier pending send is stopped first, so repeated calls restart the two-second
            // wait instead of queueing several sends.
            ClearSendDjsOverCoro();
            mSendDjsOverCoro = StartCoroutine(RealSendDjsOver(2));
            return true;
        }

        private IEnumerator RealSendDjsOver(float time)
        {
            yield return new WaitForSeconds(time);

            // canAttack is checked again after the wait, so no message is sent if the round ended
            // during those two seconds.
            if (GameMgr.canAttack)
            {
                Debug.Log("DjsOver： ClientSended");
                SendMsg(new C2S11614());
            }

            // Clearing the field stops ClearSendDjsOverCoro from trying to stop a coroutine that
            // has already finished.
            mSendDjsOverCoro = null;
        }

        #endregion

        #region 大奖赛流程
        public void SelfDjsShoot()
        {
            // Outside the grand-prix scene, shots do not use up the bullet count.
            if (!mCache.IsDjsScene)
            {
                return;
            }

            mCache.GrandPrixVo.BulletCount--;

            // A count that drops below zero is set back to 0 and the notify is skipped; for
            // example, firing at 0 gives -1, which is reset to 0.
            if (mCache.GrandPrixVo.BulletCount < 0)
            {
                Debug.LogError("GrandPrixVo.BulletCount < 0");
                mCache.GrandPrixVo.BulletCount = 0;
                return;
            }

            SendNotify("BattleNotify_UpdateBulletCount");
        }

        public void SetAutoFire(bool value)
        {
            // The notify is sent only when the value really changes, so setting the same value
            // twice does not refresh the UI.
            if (Data.AppCache.BattleCache.IsAutoShoot == value)
            {
                return;
            }

            Data.AppCache.BattleCache.IsAutoShoot = value;

            SendNotify("BattleNotify_UpdateAutoFire");
        }

        public void Exit(ExitEventType exitEvent = ExitEventType.None)
        {
            switch (exitEvent)
            {
                // AutoGoto is set before RoomOut so the grand-prix panel can be opened after
                // leaving; every other value just leaves the room.
                case ExitEventType.GotoDjsPanel:
                    mCache.GrandPrixVo.AutoGoto = true;
                    break;
            }

            Singleton<GlobalClient>.Inst.RoomOut(true);
        }

        public void ShowSwitchWeaponPanel()
        {
            OpenPanel("SwitchVipWeaponPanel");
        }

        public void ShowDropDiamond(int value, int userId, Vector3 pos)
        {
            DispatchEvent("BattleEvent_DropDiamond", value, userId, pos);
        }


        #endregion

        #region 大奖赛

        /// <summary>
        /// 大奖赛初始化
        /// </summary>
        private void OnInit_DJS()
        {
            // Only room 1 uses the grand-prix flow, so the other rooms get none of these panels or
            // listeners.
            if (GameMgr.curRoom != 1)
            {
                return;
            }

            RegisterPanel<DJsOverPanel>("Battle.DjsOverPanel", "ui://0r7ihs5wpmux2j", LayerType.Panel);
            this.AddMsgListener<S2C11605>(RevDjsInitDataHandler);
            this.AddMsgListener<S2C11606>(UpdateTodayScore);
            this.AddMsgListener<S2C11603>(RevTodayScoreListHandler);
            this.AddMsgListener<S2C11602>(GameOverHandler);
            this.AddMsgListener<S2C11604>(ContinueDjsHandler);
            AddEventListener("BattleEvent_ReEnterDjs", ReEnterDjsHandler);
        }

        private void OnDispose_DJS()
        {
        }

        /// <summary>
        /// 定时请求当天排名数据
        /// </summary>
        private void Update_DJS()
        {
            float now = Time.realtimeSinceStartup;
            GrandPrixVo grandPrixVo = mCache.GrandPrixVo;
            if (now > grandPrixVo.NextReqDayRankTime)
            {
                int offset = 25;
                // Asks for a 50-rank window starting 25 places above the player's rank. For
                // example, rank 40 asks for 15 to 64 and rank 10 asks for 1 to 50. Any rank above
                // 100, including the unranked value int.MaxValue, asks for 1 to 50.
                int startRank = grandPrixVo.TodayRanking > 100 ? 1 : Mathf.Max(grandPrixVo.TodayRanking - offset, 1);
                // The end rank is capped at 100; for example, rank 90 gives the window 65 to 100,
                // which is only 36 ranks.
                int endRank = Mathf.Min(startRank + 50 - 1, 100);
                RequestDayRank(startRank, endRank);
            }
        }

        private void ReEnterDjsHandler(CallbackVo callbackVo)
        {
            ReEnterDjs();
        }

        /// <summary>
        /// 大奖赛续费
        /// </summary>
        private void ReEnterDjs()
        {
            // No purchase is allowed while the bullet count is exactly 1000, and no request is
            // sent with fewer than 5 diamonds.
            if (mCache.GrandPrixVo.BulletCount == 1000)
            {
                TipsHelper.ShowMsgBox("您当前不需要购买子弹");
                return;
            }

            if (GameMgr.diamond < 5)
            {
                TipsHelper.ShowMsgBox("你的钻石不足!");
                return;
            }

            SendMsg(new C2S11604());
        }

        private void ContinueDjsHandler(S2C11604 msg)
        {
            // A Result of 0 means success; any other value is shown as too few diamonds. Both
            // paths send the result to listeners through BattleEvent_ReEnterDjsResp.
            if (msg.Result == 0)
            {
                GameMgr.canAttack = true;

                // ContinueReset runs before the bullet count is set, so the count from the server
                // is the one that stays.
                mCache.GrandPrixVo.ContinueReset();
                mCache.GrandPrixVo.BulletCount = msg.BulletCount;

                SendNotify("BattleNotify_UpdateDjsInfo");

                DispatchEvent("BattleEvent_ReEnterDjsResp", msg.Result);
            }
            else
            {
                TipsHelper.ShowMsgBox("您的钻石不足!");
                DispatchEvent("BattleEvent_ReEnterDjsResp", msg.Result);
            }
        }

        /// <summary>
        /// 大奖赛界面本身显示的数据
        /// </summary>
        /// <param name="msg"></param>
        private void RevDjsInitDataHandler(S2C11605 msg)
        {
            GrandPrixVo dGrandPrixVo = mCache.GrandPrixVo;
            dGrandPrixVo.BulletCount = msg.BulletCount;
            dGrandPrixVo.DayMaxScore = msg.DayScore;
            dGrandPrixVo.CurScore = msg.CurScore;
            // A server rank below 1 is stored as int.MaxValue, which the rank code treats as
            // unranked because it is outside 1 to 100.
            dGrandPrixVo.TodayRanking = msg.DayRank >= 1 ? msg.DayRank : int.MaxValue;
            dGrandPrixVo.DayResetInterval = msg.DayResetInterval;

            // Fills the table from the player's own score right away, before the full 1 to 100
            // list requested below arrives.
            UpdateVirtualDayRank();

            SendNotify("BattleNotify_UpdateDjsInfo");

            RequestDayRank(1, 100);
        }

        /// <summary>
        /// 大奖赛界面当天排名数据
        /// </summary>
        /// <param name="startRank"></param>
        /// <param name="endRank"></param>
        private void RequestDayRank(int startRank, int endRank)
        {
            // Clamps the range to 1 to 100 with the end never below the start, so Count is at
            // least 1; for example, (15, 64) gives Count 50.
            if (startRank < 1)
            {
                startRank = 1;
            }

            if (endRank > 100)
            {
                endRank = 100;
            }

            if (endRank < startRank)
            {
                endRank = startRank;
            }

            C2S11603 msg = new C2S11603();
            msg.BeginRank = startRank;
            msg.Count = endRank - startRank + 1;
            SendMsg(msg);

            // The next request time is set as soon as the request is sent, whether or not a reply
            // ever arrives.
            mCache.GrandPrixVo.NextReqDayRankTime = Time.realtimeSinceStartup + 30f;
        }
        
        #region 模拟当天排名数据
        private void UpdateVirtualDayRank()
        {
            int myRank = mCache.GrandPrixVo.TodayRanking;
            // Only a rank from 1 to 100 can be placed in the table, which is indexed directly by
            // rank number.
            if (myRank > 100 || myRank < 1)
            {
                return;
            }

            int score = mCache.GrandPrixVo.DayMaxScore;
            int[] scoreArr = mCache.GrandPrixVo.TodayScoreArr;
            // Puts the player's best score at their own rank and one point less at every lower
            // rank. For example, rank 3 with 500 sets slot 3 to 500 and slots 4 onward to 499.
            scoreArr[myRank] = score;

            int lowerScore = score - 1;
            for (int j = myRank + 1; j < scoreArr.Length; j++)
            {
                scoreArr[j] = lowerScore;
            }

            SendNotify("BattleNotify_UpdateTodayScoreList");
        }
        #endregion

        /// <summary>
        /// 当日最高分数实时刷新数据
        /// </summary>
        /// <param name="msg"></param>
        private void UpdateTodayScore(S2C11606 msg)
        {
            mCache.GrandPrixVo.DayMaxScore = msg.Score;
            mCache.GrandPrixVo.CurScore = msg.CurScore;
            SendNotify("BattleNotify_UpdateTodayScore");
            // The player's rank is worked out again from the updated score against the current
            // table.
            UpdateSelfDayRank();
        }

        #region 动态修改当天排名数据
        private void RevTodayScoreListHandler(S2C11603 msg)
        {
            GrandPrixVo grandPrixVo = mCache.GrandPrixVo;
            int[] todayScoreArr = grandPrixVo.TodayScoreArr;

            // An empty list sets every rank to zero, and then the UI and the player's rank are
            // updated.
            if (msg.RankInfos.Count < 1)
            {
                for (int i = 1; i < todayScoreArr.Length; i++)
                    todayScoreArr[i] = 0;

                SendNotify("BattleNotify_UpdateTodayScoreList");
                UpdateSelfDayRank();
                return;
            }

            List<DJSRankInfo> rankInfos = msg.RankInfos;
            int length = rankInfos.Count;
            bool isNeedUpDispUi = false;

            // The first entry is the anchor for both fill-in loops, the one going up and the one
            // going down.
            DJSRankInfo djsRankInfo3 = rankInfos[0];
            int upRank = (int) djsRankInfo3.Rank;
            int upScore = (int) djsRankInfo3.Score;
            int sepRank = (int) djsRankInfo3.Rank;
            int sepScore = (int) djsRankInfo3.Score;

            // 第一条之前的名次分数不能低于第一条
            for (int j = upRank - 1; j > 0 && todayScoreArr[j] < upScore; j--)
            {
                // Each slot above the anchor that is lower gets one point more than the slot below
                // it, capped at int.MaxValue. For example, with anchor rank 5 at 100, slot 4 with
                // 90 becomes 101, slot 3 with 95 becomes 102, and slot 2 with 200 ends the loop.
                if (upScore < int.MaxValue)
                    upScore++;
                if (j == grandPrixVo.TodayRanking)
                    Debug.Log(string.Format("1.自己的排行({0})由{1}变为{2}", grandPrixVo.TodayRanking, todayScoreArr[j], upScore));
                isNeedUpDispUi = true;
                todayScoreArr[j] = upScore;
            }

            for (int idx = 0; idx < length; idx++)
            {
                DJSRankInfo info = rankInfos[idx];
                if (info.Rank < 1 || info.Rank > 100)
                {
                    Debug.LogError(string.Concat("排行信息错误: info.Rank < 1 || info.Rank > 100, inof.Rank = ",
                        info.Rank));
                    continue;
                }
                // Score is unsigned, so anything above int.MaxValue is clamped before the cast to
                // int.
                if (info.Score > 2147483647u)
                {
                    Debug.LogError(info.Score > 2147483647u);
                    info.Score = 2147483647u;
                }

                if (idx == grandPrixVo.TodayRanking)
                    Debug.Log(string.Format("1.自己的排行({0})由{1}变为{2}", grandPrixVo.TodayRanking, todayScoreArr[idx], info.Score));
                isNeedUpDispUi = true;
                // Entries are written into the table by their rank, not by their position in the
                // list.
                todayScoreArr[info.Rank] = (int) info.Score;
            }

            // 第一条之后的名次分数不能高于第一条
            for (int j = sepRank + 1; j <= msg.RankTotalSize && todayScoreArr[j] > sepScore; j++)
            {
                // Going down from the anchor up to RankTotalSize, each slot that is higher gets
                // one point less than the one before, never below 0. For example, anchor 100 with
                // slot 6 at 120 and slot 7 at 110 gives 99 and 98.
                if (sepScore > 0)
                    sepScore--;
                if (j == grandPrixVo.TodayRanking)
                    Debug.Log(string.Format("1.自己的排行({0})由{1}变为{2}", grandPrixVo.TodayRanking, todayScoreArr[j], sepScore));
                isNeedUpDispUi = true;
                todayScoreArr[j] = sepScore;
            }

            // 旧信息
            for (int j = (int) msg.RankTotalSize + 1; j <= 100; j++)
            {
                if (j == grandPrixVo.TodayRanking)
                    Debug.Log(string.Format("1.自己的排行({0})由{1}变为{2}", grandPrixVo.TodayRanking, todayScoreArr[j], 0));
                // Ranks beyond the server's total size are set to zero; this loop does not set
                // isNeedUpDispUi.
                todayScoreArr[j] = 0;
            }

            if (isNeedUpDispUi)
            {
                SendNotify("BattleNotify_UpdateTodayScoreList");
                UpdateSelfDayRank();
            }
        }
        #endregion
        
        #region 动态修改自己玩家的排名

        /// <summary>
        /// 根据历史最高分数重新计算自己当天的排名
        /// </summary>
        private void UpdateSelfDayRank()
        {
            GrandPrixVo grandPrixVo = mCache.GrandPrixVo;
            int oldRank = grandPrixVo.TodayRanking;
            int newRank = oldRank;
            int myScore = grandPrixVo.RanksScore;

            // A score of 0 means unranked; the notify is sent only if the player was ranked
            // before.
            if (myScore == 0)
            {
                if (oldRank == int.MaxValue)
                    return;

                grandPrixVo.TodayRanking = int.MaxValue;
                SendNotify("BattleNotify_UpdateTodayRanking");
                return;
            }

            // Walks up from rank 100 and keeps every rank whose score is at or below the player's,
            // stopping at the first higher score. For example, with 500, 300 and 200 at ranks 1 to
            // 3 and a score of 250, the result is rank 3. If slot 100 is already higher, the rank
            // stays as it was.
            for (int index = 100; index >= 1; index--)
            {
                int compareScore = grandPrixVo.TodayScoreArr[index];
                if (myScore < compareScore)
                {
                    break;
                }
                newRank = index;
            }

            if (newRank == oldRank)
                return;
            grandPrixVo.TodayRanking = newRank;
            SendNotify("BattleNotify_UpdateTodayRanking");
        }
        #endregion
        /// <summary>
        /// 大奖赛本轮结束
        /// </summary>
        /// <param name="msg"></param>
        private void GameOverHandler(S2C11602 msg)
        {
            // The pending send is cancelled and attacking is switched off, so neither a delayed
            // send nor a new SendDjsOver can go out after the round is over.
            ClearSendDjsOverCoro();
            GameMgr.canAttack = false;
            OpenPanel("DjsOverPanel", msg);
        }
        #endregion
    }
}
