/*
 * Runs the battle HUD. OnInit caches the BattleCache and its GrandPrixVo. OnOpen wires the button
 * clicks and the mOwner event listeners, and OnClose removes the button handlers and the diamond
 * and Djs listeners. GameMgr.curRoom picks the mode: room 1 shows the "djs" page and follows
 * score, bullet and ranking events read from mDjsData, while any other room shows "general" and
 * listens for finished daily tasks. The auto-fire flag lives in BattleCache, and the button only
 * asks BattleModule to flip it. Diamond drops create a FairyGUI object that plays its own
 * transition, then tweens toward the collecting hero and removes itself.
 */
using DG.Tweening;
using Data;
using Core;
using Data.Model.Battle;
using FairyGUI;
using Helpers;
using Logic;
using Logic.Character;
using Module.Battle;
using Module.Battle.Enums;
using Core.Module;
using Module.Common;
using Module.Common.View;
using Module.GemMall;
using Module.Set;
using UIBase.Battle;
using UnityEngine;

namespace Module.Battle.View
{
    public class BattleHudPanel : UIBaseBattleHudPanel
    {
        /// <summary>
        /// Copy of m_miniMenu set in OnInit, so it is null until OnInit has run.
        /// </summary>
        private UIBaseLeftHelpComp mMiniMenu;
        private BtnDailyTaskView mBtnDailyTask;
        private WebViewBehavior mWebView;
        /// <summary>
        /// Read once when the panel object is built; OnKeFu loads this address into the web view.
        /// </summary>
        private string mKefuUrl = CommonModule.WebApiKefu;
        private BattleCache mBattleCache;

        public override bool CanBack
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// OnInit must run before OnOpen, because OnOpen reads mBattleCache right away. mDjsData is
        /// captured here once, so if the cache later holds a different GrandPrixVo instance, this
        /// panel keeps reading the old one.
        /// </summary>
        protected override void OnInit()
        {
            mBattleCache = AppCache.BattleCache;

            mMiniMenu = m_miniMenu;

            OnInit_Djs();
        }

        public override bool OnOpen(object[] paramList)
        {
            // Syncs the auto-fire button with the cache before any click or event can arrive; the
            // handler ignores its argument, so null is fine.
            UpdateAutoFireHandler(null);

            SetSize(GRoot.inst.width, GRoot.inst.height);

            #region 最小化菜单
            mMiniMenu.m_btnQuit.onClick.Add(ExitBattleHandler);

            //隐藏最小化菜单
            m_leftHelpShow.selectedIndex = 0;
            //小托盘展开按钮

            mMiniMenu.m_btnShow.onClick.Add(ShowHideMiniMenu);

            // These view objects are not kept in fields; constructing them is all that is done
            // here.
            new BtnExchangeMallView(m_btnExchangeMall);

            new BtnGameMallView(m_btnMall);

            // Room 1 is the Djs mode, and OnClose repeats the same test so the Djs listeners are
            // only removed when they were added.
            if (GameMgr.curRoom == 1)
            {
                Open_Djs();
            }
            else
            {
                m_ctrlMode.selectedPage = "general";
                mOwner.AddEventListener("DailyTaskNotify_TaskFinish", TaskFinishHandler);
            }

            m_autoFire.onClick.Add(AutoFireHandler);
            mOwner.AddEventListener("BattleNotify_UpdateAutoFire", UpdateAutoFireHandler);

            //客服
            mMiniMenu.m_btnService.onClick.Add(OnKeFu);

            mMiniMenu.m_btnSet.onClick.Add(ShowSetPanel);

            mMiniMenu.m_btnBaike.onClick.Add(ShowWikiPanel);

            mOwner.AddEventListener("BattleEvent_DropDiamond", DropDiamondHandler);

            mBtnDailyTask = new BtnDailyTaskView(m_btnDailyTask);

            m_btnOpenDjs.onClick.Add(OnGotoDjsHandler);
            #endregion

            return true;
        }

        private void OnGotoDjsHandler()
        {
            // ConfirmGotoDjs receives whichever button the player pressed.
            TipsHelper.ShowMsgBox("确定前往大奖赛吗？", "提示", ConfirmGotoDjs, MsgBox.Button.OkCancel, "确认", "取消");
        }

        private void ConfirmGotoDjs(MsgBox.Button button)
        {
            // Only Ok leaves the battle; Cancel or closing the box keeps the battle running.
            if (button == MsgBox.Button.Ok)
            {
                MonSingleton<BattleModule>.Inst.Exit(ExitEventType.GotoDjsPanel);
            }
        }

        private void UpdateAutoFireHandler(CallbackVo callbackVo)
        {
            if (mBattleCache.IsAutoShoot)
            {
                m_autoFire.m_Button.selectedPage = "on";
            }
            else
            {
                m_autoFire.m_Button.selectedPage = "off";
            }
        }

        private void AutoFireHandler()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            // The button page is not changed here; it only changes in UpdateAutoFireHandler, which
            // reads the cache again.
            MonSingleton<BattleModule>.Inst.SetAutoFire(!mBattleCache.IsAutoShoot);
        }

        private void TaskFinishHandler(CallbackVo callbackVo)
        {
            mBtnDailyTask.ShowTips("有一个任务完成了", 2f);
        }

        protected override void OnClose()
        {
            m_autoFire.onClick.Remove(AutoFireHandler);

            mMiniMenu.m_btnQuit.onClick.Remove(ExitBattleHandler);
            mMiniMenu.m_btnSet.onClick.Remove(ShowSetPanel);
            mMiniMenu.m_btnBaike.onClick.Remove(ShowWikiPanel);

            mMiniMenu.m_btnShow.onClick.Remove(ShowHideMiniMenu);
            m_leftHelpShow.selectedIndex = 0;
            if (GameMgr.curRoom == 1)
            {
                OnClose_Djs();
            }

            mMiniMenu.m_btnService.onClick.Remove(OnKeFu);

            mOwner.RemoveEventListener("BattleEvent_DropDiamond", DropDiamondHandler);

            m_btnOpenDjs.onClick.Remove(OnGotoDjsHandler);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            mBtnDailyTask.Update();
        }

        private void DropDiamondHandler(CallbackVo callbackVo)
        {
            // The event carries three values; the first int is discarded, the second is the
            // collecting user and the third is the world position the diamond starts from.
            int ignored = 0;
            int userId = 0;
            Vector3 start;
            callbackVo.GetParams<int, int, Vector3>(out ignored, out userId, out start);

            Hero hero = global::Battle.GetInstance().GetHero(userId);
            // An unknown hero means no sound and no animation for this drop.
            if (hero == null) return;

            // The pickup sound plays only for the local player; other players' drops are animated
            // silently.
            if (userId == GameMgr.userID)
            {
                AudioMgr.GetInstance().PlaySound("collect_diamond", false, true);
            }

            Vector3 at = hero.transform.position;

            // Both points are converted into GRoot local space once. The end point is fixed at
            // drop time, so the diamond does not follow a hero who moves later.
            Vector2 startPos = GRoot.inst.WorldToLocal(start);
            Vector2 end = GRoot.inst.WorldToLocal(at);
            UIBaseDropDiamond dropDiamond = UIBaseDropDiamond.CreateInstance();

            dropDiamond.xy = startPos;
            dropDiamond.scale = new Vector2(1.2f, 1.2f);

            m_DropItemLayer.AddChild(dropDiamond);

            //钻石飞行效果
            dropDiamond.m_t0.Play(delegate()
            {
                /**复杂放慢移动效果*/
                float amountDis = Vector2.Distance(startPos, end);
                // The tween starts only after the m_t0 transition finishes, and its getter reads
                // the current xy, so it starts from wherever the transition left the diamond.
                // SetUpdate(true) runs it on DOTween's independent update, which ignores
                // Time.timeScale.
                DOTween.To(() => dropDiamond.xy, ab =>
                {
                    // dropDiamond is the captured local that is nulled below, so any tween step
                    // after disposal returns here.
                    if (dropDiamond == null) return;

                    dropDiamond.xy = ab;

                    float dis = Vector2.Distance(ab, end);

                    // Scale shrinks with the remaining distance: at the start dis equals
                    // amountDis, giving 0.8 + 0.4 = 1.2; halfway it is 1.0; at the end it is 0.8.
                    float scaleDis = dis / amountDis * 0.4f;
                    dropDiamond.scale = new Vector2(0.8f + scaleDis, 0.8f + scaleDis);

                    #region 钻石飞行效果
                    // The linear tween ends exactly on end, so the final step always gets within 5
                    // units, plays the fly sound for the local player and disposes the object.
                    if (dis <= 5)
                    {
                        if (userId == GameMgr.userID)
                        {
                            AudioMgr.GetInstance().PlaySound("diamond_fly", false, true);
                        }

                        m_DropItemLayer.RemoveChild(dropDiamond);
                        dropDiamond.Dispose();
                        dropDiamond = null;
                    }
                    #endregion

                }, end, 0.5f)
                    .SetDelay(0.1f)
                    .SetEase(Ease.Linear)
                    .SetUpdate(true);
            });
        }

        #region 系统按钮
        private void OnKeFu(EventContext context)
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            // The WebViewBehavior is added to the Endless_UI object on first use and reused
            // afterwards; if Endless_UI is absent, nothing loads and the next click tries again.
            if (mWebView == null)
            {
                if (Endless_UI.GetInstance() != null)
                {
                    mWebView = Endless_UI.GetInstance().gameObject.AddComponent<WebViewBehavior>();
                }
            }

            if (mWebView != null)
            {
                mWebView.LoadURL(mKefuUrl);
            }
        }

        private void ShowHideMiniMenu()
        {
            // Flips between index 0 (collapsed) and 1 and keeps the toggle button's selected state
            // matching. Any other index is left unchanged.
            if (m_leftHelpShow.selectedIndex == 0)
            {
                m_leftHelpShow.selectedIndex = 1;
                mMiniMenu.m_btnShow.selected = true;
            }
            else if (m_leftHelpShow.selectedIndex == 1)
            {
                m_leftHelpShow.selectedIndex = 0;
                mMiniMenu.m_btnShow.selected = false;
            }
        }
        #endregion

        private void ExitBattleHandler()
        {
            AudioMgr.GetInstance().PlaySound("cancel", false, true);
            // ExitEventType.None is a plain exit, unlike the GotoDjsPanel exit used by
            // ConfirmGotoDjs.
            MonSingleton<BattleModule>.Inst.Exit(ExitEventType.None);
        }

        private void ShowSetPanel()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            // The test uses Unity's object truthiness, so a destroyed Endless_UI also blocks the
            // settings panel.
            if (MonSingleton<Endless_UI>.Inst)
            {
                MonSingleton<SetModule>.Inst.OpenSetPanel();
            }
        }

        private void ShowWikiPanel()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            // Clears panrt_page on the freshly loaded list.
            UIMgr.LoadUI(UIMgr.UiBaike).GetComponent<BaikeList_UI>().panrt_page = null;
        }

        private void ShowGemMallPanel()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            if (MonSingleton<GemMallModule>.Inst != null)
            {
                MonSingleton<GemMallModule>.Inst.EnterGemMall();
            }
        }

        private void ShowDailyPanel()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            if (Singleton<GlobalClient>.Inst != null)
            {
                Singleton<GlobalClient>.Inst.GoDaily();
            }
        }

        #region 未知

        private void ShareBtn(GameObject obj)
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            UIMgr.LoadUI(UIMgr.UiShare).GetComponent<Share_UI>().shareId = 2;
        }

        /// <summary>
        /// Opens the same UI as ShowWikiPanel but leaves panrt_page as it is.
        /// </summary>
        private void BaiKe(GameObject obj)
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            UIMgr.LoadUI(UIMgr.UiBaike);
        }

        private void SetBtn(GameObject obj)
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);

            MonSingleton<SetModule>.Inst.OpenSetPanel();
        }

        private void HelpBtn(GameObject obj)
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);
        }
        #endregion

        #region 大奖赛
        /// <summary>
        /// The Djs numbers shown on the HUD are read from this object, never from the event
        /// payloads.
        /// </summary>
        private GrandPrixVo mDjsData;

        private void OnInit_Djs()
        {
            mDjsData = mBattleCache.GrandPrixVo;
        }

        private void Open_Djs()
        {
            // Fills the score, bullet and rank displays before listening, so the HUD is correct
            // even if no event ever arrives.
            UpdateDjsInfoHandler(null);

            mOwner.AddEventListener("BattleNotify_UpdateDjsInfo", UpdateDjsInfoHandler);
            mOwner.AddEventListener("BattleNotify_UpdateTodayScore", UpdateTodaoScoreHandler);
            mOwner.AddEventListener("BattleNotify_UpdateTodayRanking", ChangeRankingHandler);
            mOwner.AddEventListener("BattleNotify_UpdateBulletCount", UpdateBulletCountHandler);

            m_ctrlMode.selectedPage = "djs";
            // The progress bar icon shows the local player's current face.
            m_djsHud.m_processBar.m_heroIco.url = UserHelper.GetUserFaceIcon(GameMgr.curFace);
        }

        private void OnClose_Djs()
        {
            mOwner.RemoveEventListener("BattleNotify_UpdateDjsInfo", UpdateDjsInfoHandler);
            mOwner.RemoveEventListener("BattleNotify_UpdateTodayScore", UpdateTodaoScoreHandler);
            mOwner.RemoveEventListener("BattleNotify_UpdateBulletCount", UpdateBulletCountHandler);
            mOwner.RemoveEventListener("BattleNotify_UpdateTodayRanking", ChangeRankingHandler);
        }

        private void ChangeRankingHandler(CallbackVo callbackVo)
        {
            UpdateRank(mDjsData.TodayRanking);
        }

        private void UpdateBulletCountHandler(CallbackVo callbackVo)
        {
            UpdateBulletCount();
        }

        private void UpdateTodaoScoreHandler(CallbackVo callbackVo)
        {
            UpdateDjsScore();
        }

        /// <summary>
        /// Full refresh of all three Djs displays, also used once when Open_Djs runs.
        /// </summary>
        private void UpdateDjsInfoHandler(CallbackVo callbackVo)
        {
            UpdateDjsScore();
            UpdateBulletCount();
            UpdateRank(mDjsData.TodayRanking);
        }

        private void UpdateDjsScore()
        {
            int score;
            score = mDjsData.CurScore;

            // A negative score is logged and displayed as 0.
            if (score < 0)
            {
                Debug.LogError("score < 0, score = " + score);
                score = 0;
            }

            m_djsHud.m_txtScore.text = score.ToString();
        }

        private void UpdateBulletCount()
        {
            m_djsHud.m_txtBulletCount.text = mDjsData.BulletCount.ToString();
        }

        private void UpdateRank(int rank)
        {
            // Ranks 1 to 100 drive the bar directly; anything else counts as unranked. For
            // example, 0 or 150 gives a value of 100 and "lost", 1 gives 1 and "king", and 37
            // gives 37 and "general".
            if (rank > 100 || rank <= 0)
            {
                m_djsHud.m_processBar.value = 100d;
                m_djsHud.m_processBar.m_ctrlRank.selectedPage = "lost";
            }
            else
            {
                m_djsHud.m_processBar.value = rank;
                m_djsHud.m_processBar.m_ctrlRank.selectedPage = rank == 1 ? "king" : "general";
            }
        }

        #endregion
    }
}
