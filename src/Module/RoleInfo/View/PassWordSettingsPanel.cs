/*
 * Collects a four-character password entered twice plus a verification code, checks them locally
 * and hands them to the owner through events. OnOpen wires the input handlers and owner-event
 * listeners and clears the fields, and OnClose removes most of them again. Requesting a code
 * dispatches an event and starts a 180-second lockout, which OnUpdate counts down each frame on
 * the button title. Each text field turns white while it holds text and returns to its starting
 * color when empty, and a success event from the owner closes the panel.
 */
using FairyGUI;
using System;
using Data.CfgData.Excel;
using Core;
using Core.Module;
using Data.CfgData.Dao;
using Helpers;
using Module.Common.View;
using UIBase.RoleInfo;
using UnityEngine;

namespace Module.RoleInfo.View
{
    public class PassWordSettingsPanel : UIBasePassWordSettingsPanel
    {
        /// <summary>
        /// Starting text color of the first password field, captured once in OnInit and used as the
        /// empty-field color for all three inputs.
        /// </summary>
        private Color mColor;
        /// <summary>
        /// Seconds left before another code can be requested; zero means no countdown is running.
        /// </summary>
        private float mCoolTime = 0;

        protected override void OnInit()
        {
            mColor = m_txtPwd1.color;
            m_txtError.visible = false;
        }

        public override bool OnOpen(object[] paramList)
        {
            mCoolTime = 0;
            m_btnGetCode.onClick.Add(OnGetCode);
            m_btnGetCode.enabled = true;
            m_txtPwd1.onChanged.Add(OnChangeText);
            m_txtPwd2.onChanged.Add(OnChangeText);
            m_txtCode.onChanged.Add(OnChangeText);
            m_btnRechargeBack.onClick.Add(Close);
            m_btnSetPwd.onClick.Add(SetPassword);

            mOwner.AddEventListener("RoleInfoEvent_SuccessAndClosePromptPanel", SetPasswordSuccessHandler);
            mOwner.AddEventListener("RoleInfoEvent_VerificationCodeError", VerificationCodeErrorHandler);

            m_txtCode.text = string.Empty;
            m_txtPwd1.text = string.Empty;
            m_txtPwd2.text = string.Empty;
            // Colors are reset together with the cleared text so each field reopens with its empty
            // look.
            m_txtPwd1.color = mColor;
            m_txtPwd2.color = mColor;
            m_txtCode.color = mColor;
            m_btnGetCode.asButton.title = "获取验证码";
            return true;
        }

        protected override void OnClose()
        {
            m_btnGetCode.onClick.Remove(OnGetCode);
            m_txtPwd1.onChanged.Remove(OnChangeText);
            m_txtPwd2.onChanged.Remove(OnChangeText);
            m_txtCode.onChanged.Remove(OnChangeText);
            m_btnSetPwd.onClick.Remove(SetPassword);

            mOwner.RemoveEventListener("RoleInfoEvent_SuccessAndClosePromptPanel", SetPasswordSuccessHandler);
            mOwner.RemoveEventListener("RoleInfoEvent_VerificationCodeError", VerificationCodeErrorHandler);
        }

        protected override void OnUpdate()
        {
            // Example: at 180 with a 0.3 s frame, the value becomes 179.7 and the title shows
            // "180s" because CeilToInt rounds up.
            if (mCoolTime > 0)
            {
                mCoolTime -= Time.deltaTime;
                // Clamping stops a large final frame from leaving a negative value, which would
                // show a negative title.
                if (mCoolTime < 0)
                {
                    mCoolTime = 0;
                }

                m_btnGetCode.asButton.title = Mathf.CeilToInt(mCoolTime) + "s";
                if (mCoolTime <= 0)
                {
                    m_btnGetCode.asButton.title = "获取验证码";
                    m_btnGetCode.enabled = true;
                }
            }
        }

        private void VerificationCodeErrorHandler(CallbackVo callbackVo)
        {
            TipsHelper.PopTips("验证码错误");
        }

        private void OnGetCode()
        {
            mOwner.DispatchEvent("RoleInfoEvent_GetVerificationCode", null);
            m_btnGetCode.enabled = false;
            // Button stays disabled until OnUpdate brings this back to zero.
            mCoolTime = 180;
            m_btnGetCode.asButton.title = Mathf.CeilToInt(mCoolTime) + "s";
        }

        private void SetPassword()
        {
            // An empty first entry and a wrong length both show tip 2027.
            if (string.IsNullOrEmpty(m_txtPwd1.text))
            {
                TipsExcel tips = TipsDao.Inst.GetCfg(2027);
                ShowTips(tips);
                return;
            }

            string pwd1 = m_txtPwd1.text;
            string pwd2 = m_txtPwd2.text;
            // Length counts characters, so "123" and "12345" are both rejected.
            if (pwd1.Length != 4)
            {
                TipsExcel tips = TipsDao.Inst.GetCfg(2027);
                ShowTips(tips);
                return;
            }

            // A second entry that differs from the first shows tip 2018.
            if (!pwd1.Equals(pwd2))
            {
                TipsExcel tips = TipsDao.Inst.GetCfg(2018);
                ShowTips(tips);
                return;
            }

            string codeStr = m_txtCode.text;
            int code = 0;
            // Non-numeric text leaves code at 0; only an empty field is rejected below.
            int.TryParse(codeStr, out code);
            if (string.IsNullOrEmpty(codeStr))
            {
                TipsExcel tips = TipsDao.Inst.GetCfg(2012);
                ShowTips(tips);
                return;
            }

            // The password goes out as a string and the code as a parsed int.
            mOwner.DispatchEvent("RoleInfoEvent_SetExchangePassWord",pwd1, code);
        }

        private void SetPasswordSuccessHandler(CallbackVo callbackVo)
        {
            Close();
        }

        private void OnChangeText(EventContext context)
        {
            // The sender is read as a GTextField because OnOpen attaches this handler only to the
            // three input fields.
            GTextField txt = context.sender as GTextField;
            if (string.IsNullOrEmpty(txt.text))
            {
                txt.color = mColor;
                return;
            }

            txt.color = Color.white;
        }

        private void ShowTips(TipsExcel tips)
        {
            // Type 1 opens a modal box, type 2 a transient tip, and any other type shows nothing.
            if (tips.type == 1)
            {
                TipsHelper.ShowMsgBox(tips.content, "提示", null, MsgBox.Button.Ok, "确认", "取消");
            }

            if (tips.type == 2)
            {
                TipsHelper.PopTips(tips.content);
            }
        }
    }
}
