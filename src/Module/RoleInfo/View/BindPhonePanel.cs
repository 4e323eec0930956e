/*
 * Collects a phone number, a four-character verification code and a password typed twice, checks
 * them locally, and passes them to its owner as events instead of sending requests itself. Opening
 * attaches three button handlers and two owner-event listeners. Closing detaches all of them and
 * blanks the four text fields, so each open should be matched by a close. The get-code button is
 * driven from outside: the owner's update event sets its label and its enabled state.
 */
using Core.Module;
using Data.Model.Recharge;
using FairyGUI;
using Helpers;
using Module.Common.ViewCtrl.Update;
using Proto.RoleInfo;
using UnityEngine;
using Data.Model.User;

namespace Module.RoleInfo.View
{
    public class BindPhonePanel : UIBase.RoleInfo.UIBaseBindPhonePanel
    {
        protected override void OnInit()
        {
            xe.visible = false;
        }

        public override bool OnOpen(object[] paramList)
        {
            mOwner.AddEventListener("RoleInfoEvent_CloseBindPhone", CloseHandler);

            m_btnRechargeBack.onClick.Add(Close);
            m_btnGetCode.onClick.Add(OnGetCode);

            mOwner.AddEventListener("RoleInfoEvent_UpdateBindPhoneTime", UpdateBindPhoneTime);
            m_btnUnsetPwdOk.onClick.Add(OnOk);
            return true;
        }

        void UpdateBindPhoneTime(CallbackVo obj)
        {
            int surplusTime;
            string txt;
            // The event carries the remaining time first and the label text second, and the out
            // parameters read them in that order.
            obj.GetParams(out surplusTime, out txt);
            // Any nonzero remaining time, such as 42, keeps the button disabled, so a new code can
            // be requested only once it reaches 0.
            m_btnGetCode.enabled = surplusTime == 0;
            m_btnGetCode.text = txt;
        }

        //Handler
        void CloseHandler(CallbackVo obj)
        {
            Close();
        }

        /// <summary>
        /// Checks run in form order and stop at the first failure with a single tip, so one problem
        /// is reported per click. The bind request goes out only after every check passes.
        /// </summary>
        void OnOk(EventContext context)
        {
            string phone;
            string code;
            string pwd;
            string pwd2;

            if (string.IsNullOrEmpty(m_txtPhone.text))
            {
                TipsHelper.PopTips("手机号码不能为空");
                return;
            }

            if (!PhoneHelper.CheckPhoneNum(m_txtPhone.text))
            {
                TipsHelper.PopTips("手机号码格式不正确");
                return;
            }
            phone = m_txtPhone.text;

            if (string.IsNullOrEmpty(m_txtCode.text))
            {
                TipsHelper.PopTips("验证码不能为空");
                return;
            }

            // Only the length is checked, so "123" and "12345" are rejected, but any four
            // characters pass.
            if (m_txtCode.text.Length != 4)
            {
                TipsHelper.PopTips("请输入4位验证码");
                return;
            }
            code = m_txtCode.text;


            if (string.IsNullOrEmpty(m_txtPwd.text))
            {
                TipsHelper.PopTips("密码不能为空");
                return;
            }

            if (m_txtPwd.text.Length < 8)
            {
                TipsHelper.PopTips("密码为8~16位字母和数字组合");
                return;
            }
            pwd = m_txtPwd.text;


            if (string.IsNullOrEmpty(m_txtPwd2.text))
            {
                TipsHelper.PopTips("确认密码不能为空");
                return;
            }
            if (pwd.Length < 8)
            {
                TipsHelper.PopTips("密码为8~16位字母和数字组合");
                return;
            }
            pwd2 = m_txtPwd2.text;

            // string.Equals is ordinal and case-sensitive, so "Abcdefgh" and "abcdefgh" count as
            // different.
            if (!pwd.Equals(pwd2))
            {
                TipsHelper.PopTips("两次输入密码不相同");
                return;
            }

            // Only the first password is sent. The confirmation exists for the local match check
            // alone.
            mOwner.DispatchEvent("RoleInfoEvent_ProtoReqBindPhone", phone, code, pwd);
        }

        /// <summary>
        /// Uses the same phone checks as OnOk, so a code is requested only for a number that passes
        /// PhoneHelper.CheckPhoneNum.
        /// </summary>
        void OnGetCode(EventContext context)
        {
            string phone;
            if (string.IsNullOrEmpty(m_txtPhone.text))
            {
                TipsHelper.PopTips("手机号码不能为空");
                return;
            }


            if (!PhoneHelper.CheckPhoneNum(m_txtPhone.text))
            {
                TipsHelper.PopTips("手机号码格式不正确");
                return;
            }
            phone = m_txtPhone.text;

            mOwner.DispatchEvent("RoleInfoEvent_ProtoReqGetVerifyCode", phone);
        }

        /// <summary>
        /// Blanking the fields means a reopened panel starts empty and shows no earlier password or
        /// code.
        /// </summary>
        protected override void OnClose()
        {
            m_btnRechargeBack.onClick.Remove(Close);

            m_txtPwd.text = string.Empty;
            m_txtCode.text = string.Empty;
            m_btnGetCode.onClick.Remove(OnGetCode);
            m_txtPwd2.text = string.Empty;
            mOwner.RemoveEventListener("RoleInfoEvent_UpdateBindPhoneTime", UpdateBindPhoneTime);

            mOwner.RemoveEventListener("RoleInfoEvent_CloseBindPhone", CloseHandler);
            m_txtPhone.text = string.Empty;
            m_btnUnsetPwdOk.onClick.Remove(OnOk);
        }
    }
}
