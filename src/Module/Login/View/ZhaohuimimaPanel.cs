// ------------------------------------------------------------------
//  Description : 找回密码面板
//  Create Date : 2017-02-10
// ------------------------------------------------------------------
using Core;
using FairyGUI;
using System;
using FairyGUIEvent = FairyGUI.Event;
using UIBase.Login;
using DG.Tweening;
using UnityEngine;
using Helpers;

namespace Module.Login.View
{
    /// <summary>
    /// Handles a phone-based password reset with a cooldown on the verification button.
    /// GetVerifyCode checks the phone, dispatches GetVerificationCode and disables mBtnVerify for
    /// 180 seconds. OnUpdate counts mTime down and re-enables the button at zero, so the disabled
    /// state doubles as the countdown flag. FindPasswordAndLogin checks the phone, the new
    /// password, its repeat and the numeric code in turn, then dispatches FindPasswordBack. OnOpen
    /// and OnClose add and remove the same handlers.
    /// </summary>
    public class ZhaohuimimaPanel : UIBaseZhaohuimimaPanel
    {
        /// <summary>
        /// Seconds left in the cooldown; it only matters while mBtnVerify is disabled.
        /// </summary>
        private float mTime;
        public GButton mBtnVerify;

        public ZhaohuimimaPanel()
            : base()
        {

        }

        protected override void OnInit()
        {
            this.mBtnVerify = m_yanZheng.asButton;
        }

        public override bool OnOpen(params object[] paramList)
        {
            mBtnVerify.onClick.Add(this.GetVerifyCode);
            m_queRen.onClick.Add(this.FindPasswordAndLogin);
            mOwner.AddEventListener(LoginEvent.CloseLoginPanels, this.ClosePanelWithoutPlaySound);
            // Reopening resets the title and enables the button, ending any countdown left from
            // before. The old mTime is overwritten on the next request.
            this.mBtnVerify.title = "获取验证码";
            mBtnVerify.enabled = true;

            return true;
        }

        protected override void OnClose()
        {
            this.mBtnVerify.onClick.Remove(this.GetVerifyCode);
            m_queRen.onClick.Remove(this.FindPasswordAndLogin);
            mOwner.RemoveEventListener(LoginEvent.CloseLoginPanels, this.ClosePanelWithoutPlaySound);
        }

        protected override void OnUpdate()
        {
            if (!mBtnVerify.enabled)
            {
                // Worked example: with mTime at 180, after 0.5 s it is 179.5 and the int cast
                // shows "179s". Values between 0 and 1 show "0s", and at or below zero the branch
                // below resets the button.
                this.mTime -= Time.deltaTime;
                if (mTime > 0)
                {
                    this.mBtnVerify.title = string.Format("{0}s", (int)this.mTime);
                }
                else
                {
                    this.mTime = 0;
                    mBtnVerify.enabled = true;
                    this.mBtnVerify.title = "获取验证码";
                }
            }
        }

        /// <summary>
        /// Only the phone format is checked. The cooldown starts right after the dispatch, whatever
        /// the request's outcome.
        /// </summary>
        private void GetVerifyCode()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
            string phone = m_shouJiHaoMa.text;
            if (!Helpers.PhoneHelper.CheckPhoneNum(phone))
            {
                TipsHelper.ShowMsgBox("请正确输入手机号码！", "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                return;
            }

            mOwner.DispatchEvent(LoginEvent.GetVerificationCode, phone);
            this.mTime = 180;
            mBtnVerify.enabled = false;
        }

        private void FindPasswordAndLogin()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
            string phone = m_shouJiHaoMa.text;
            string pwd = m_zhiMuZuHe1.text;
            string pwdAgain = m_zhiMuZuHe2.text;
            int code;
            // Parsed up front, but a failed parse is only reported after all password checks. The
            // code is sent as an int, so "0123" is sent as 123.
            bool codeIsNumber = int.TryParse(m_shoujiYanzhengma.text, out code);
            if (Helpers.PhoneHelper.CheckPhoneNum(phone) == false)
            {
                Helpers.TipsHelper.ShowMsgBox("请正确输入手机号码！", "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                return;
            }

            // Length must be 8 to 16 inclusive; the same message is reused for the character check
            // below.
            if (pwd.Length > 16 || pwd.Length < 8)
            {
                Helpers.TipsHelper.ShowMsgBox("请输入8-16位字母和数字组合密码！", "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                return;
            }

            bool allLettersOrDigits = true;
            // char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII. A single
            // symbol such as '!' fails the whole password.
            for (int i = 0; i < pwd.Length; i++)
            {
                bool b = char.IsLetterOrDigit(pwd, i);
                if (b == false)
                {
                    allLettersOrDigits = false;
                    break;
                }
            }
            if (allLettersOrDigits == false)
            {
                Helpers.TipsHelper.ShowMsgBox("请输入8-16位字母和数字组合密码！", "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                return;
            }

            // string.Equals(string) compares ordinally, so case and every character must match.
            if (false == pwd.Equals(pwdAgain))
            {
                Helpers.TipsHelper.ShowMsgBox("请确认两次密码输入相同！", "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                return;
            }
            if (codeIsNumber == false)
            {
                Helpers.TipsHelper.ShowMsgBox("验证码错误！", "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                return;
            }
            // Payload order is phone, password, code; listeners must read the array by these
            // positions.
            mOwner.DispatchEvent(LoginEvent.FindPasswordBack, new object[] { phone, pwd, code });
        }

        private void ClosePanel()
        {
            AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
            this.Close();
        }

        /// <summary>
        /// 关闭界面但不改变音效
        /// 这里接受参数，是因为事件系统传入进来就可以直接订阅事件
        /// </summary>
        /// <param name="vo"></param>
        private void ClosePanelWithoutPlaySound(Core.Module.CallbackVo vo)
        {
            this.Close();
        }
    }
}
