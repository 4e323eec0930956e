/*
 * Runs the DJS end-of-round screen: a tips page shows first, then after two seconds the results
 * page, filled from the server message passed at open and from cached grand-prix data. Continuing
 * costs 5 diamonds, and a confirmed continue dispatches a re-enter request. The panel closes only
 * when the response reports code 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Core;
using Core.Module;
using Data.Vo;
using Data.Model.Battle;
using Core.Pool;
using Core.Event;
using UIComponent.Extends;
using Data;
using UIBase.Battle;
using Core.Manager.ResManager;
using Protocol.DJS;

namespace Module.Battle.View
{
    public class DJsOverPanel : UIBaseDjsOverPanel
    {
        Coroutine mHideTipsCor;

        public override bool OnOpen(params object[] paramList)
        {
            m_ctrlPanel.selectedPage = "OverTips";
            // The coroutine runs on the battle module singleton, so OnClose has to stop it through
            // the kept handle.
            mHideTipsCor = MonSingleton<BattleModule>.Inst.StartCoroutine(HideTipsHandler());
            // Exit is wired before the parameters are read, and a parameter error leaves the
            // battle directly.
            m_InfoUi.m_btnExit.onClick.Add(ExitGame);

            S2C11602 param;
            string ErrorMsg = Core.Utils.ParamsHelper.GetParams(paramList, out param);
            if (!string.IsNullOrEmpty(ErrorMsg))
            {
                Debug.LogError(ErrorMsg);
                ExitGame();
                return false;
            }

            // When Finish is 1, the continue button stays disabled and gets no click handler; any
            // other value enables it.
            if (param.Finish != 1)
            {
                m_InfoUi.m_btnContinue.enabled = true;
                m_InfoUi.m_btnContinue.onClick.Add(ContinueHandler);
            }
            else
            {
                m_InfoUi.m_btnContinue.enabled = false;
            }

            GrandPrixVo grandPrixVo = Data.AppCache.BattleCache.GrandPrixVo;
            m_InfoUi.m_txtRanking.text = grandPrixVo.TodayRanking.ToString();
            m_InfoUi.m_txtTotalScore.text = param.CurScore.ToString();
            m_InfoUi.m_txtAddition.text = param.VipAddtion + "%";
            m_InfoUi.m_txtTodayMax.text = param.DayMaxScore.ToString();
            m_InfoUi.m_txtWeekMax.text = param.WeekMaxScore.ToString();
            // The shown cost is fixed at 5, matching the diamond check in ContinueHandler, and
            // this text is passed into the confirm message.
            m_InfoUi.m_txtContinueDiamond.text = 5.ToString();

            mOwner.AddEventListener("BattleEvent_ReEnterDjsResp", ReEnterDjsHandler);

            m_tips.m_tipsAnim.Play();
            AudioMgr.GetInstance().PlaySound("djsover", false);

            return true;
        }

        protected override void OnClose()
        {
            m_tips.m_tipsAnim.Stop();
            m_InfoUi.m_mainUiAnim.Stop();
            m_InfoUi.m_btnExit.onClick.Remove(ExitGame);
            m_InfoUi.m_btnContinue.onClick.Remove(ContinueHandler);
            if (mHideTipsCor != null)
            {
                MonSingleton<BattleModule>.Inst.StopCoroutine(mHideTipsCor);
                mHideTipsCor = null;
            }
        }

        IEnumerator HideTipsHandler()
        {
            yield return new WaitForSeconds(2);
            m_ctrlPanel.selectedPage = "OverPanel";
            // Cleared here so OnClose does not try to stop a coroutine that has already finished.
            mHideTipsCor = null;
            m_InfoUi.m_mainUiAnim.Play();
            yield return null;
        }

        void ExitGame()
        {
            AudioMgr.GetInstance().PlaySound("cancel", false);
            MonSingleton<BattleModule>.Inst.Exit(Module.Battle.Enums.ExitEventType.None);
        }

        void ContinueHandler()
        {
            // With at least 5 diamonds, a confirm box opens and reports the pressed button to
            // ConfirmEnterDjs; otherwise only a not-enough-diamonds notice appears.
            if (GameMgr.diamond >= 5)
            {
                Helpers.TipsHelper.ShowMsgBoxByTips(2060, new object[] { m_InfoUi.m_txtContinueDiamond.text },
                    "提示", ConfirmEnterDjs, Module.Common.View.MsgBox.Button.OkCancel, "确认", "取消");
            }
            else
            {
                Helpers.TipsHelper.ShowMsgBox("您的钻石不足！", "提示", null,
                    Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
            }
        }

        void ConfirmEnterDjs(Module.Common.View.MsgBox.Button button)
        {
            if (button != Module.Common.View.MsgBox.Button.Ok) return;
            // Disabled while the request is pending so a second confirm cannot dispatch it again;
            // ReEnterDjsHandler re-enables it.
            m_InfoUi.m_btnContinue.enabled = false;
            mOwner.DispatchEvent("BattleEvent_ReEnterDjs", null);
        }

        void ReEnterDjsHandler(Core.Module.CallbackVo callbackVo)
        {
            // Re-enabled on every response, and a parameter error or a nonzero code leaves the
            // panel open for another try or exit.
            m_InfoUi.m_btnContinue.enabled = true;
            int code;
            string ErrorMsg = callbackVo.GetParams(out code);
            if (!string.IsNullOrEmpty(ErrorMsg))
            {
                return;
            }

            if (code != 0)
            {
                return;
            }

            Close();
        }
    }
}
