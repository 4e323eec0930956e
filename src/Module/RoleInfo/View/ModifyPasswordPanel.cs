/*
 * Collects the old password and a new one typed twice, validates them locally, and dispatches a
 * change request to the owner, which can close the panel through an event. Opening attaches two
 * button handlers and one listener. Closing removes them and clears all three fields, so each open
 * should be matched by a close.
 */
using Data.Model.User;
using Helpers;
using FairyGUI;
using Core.Module;
using UnityEngine;
using Module.Common.ViewCtrl.Update;

namespace Module.RoleInfo.View
{
    public class ModifyPasswordPanel : UIBase.RoleInfo.UIBaseModifyPasswordPanel
    {
        protected override void OnInit()
        {
            xe.visible = false;
        }

        public override bool OnOpen(object[] paramList)
        {
            m_btnUnsetPwdOk.onClick.Add(OnOk);

            mOwner.AddEventListener("RoleInfoEvent_CloseModifyPasswordPanel", CloseHandler);
            m_btnRechargeBack.onClick.Add(Close);
            return true;
        }

        void CloseHandler(CallbackVo obj)
        {
            Close();
        }

        /// <summary>
        /// Checks run top to bottom and stop at the first failure, giving one tip per click. The
        /// old and new passwords each need at least 8 characters, while the confirmation is checked
        /// only for being non-empty and for matching.
        /// </summary>
        void OnOk(EventContext context)
        {
            string oldpwd;
            string newpwd;
            string newpwdConfirm;
            if (string.IsNullOrEmpty(m_txtOldPwd.text))
            {
                TipsHelper.PopTips("旧密码不能为空");
                return;
            }

            if (m_txtOldPwd.text.Length < 8)
            {
                TipsHelper.PopTips("旧密码为8~16位字母和数字组合");
                return;
            }
            oldpwd = m_txtOldPwd.text;



            if (string.IsNullOrEmpty(m_txtNewPwd.text))
            {
                TipsHelper.PopTips("新密码不能为空");
                return;
            }

            if (m_txtNewPwd.text.Length < 8)
            {
                TipsHelper.PopTips("新密码为8~16位字母和数字组合");
                return;
            }
            newpwd = m_txtNewPwd.text;



            if (string.IsNullOrEmpty(m_txtNewPwd2.text))
            {
                TipsHelper.PopTips("请再次输入新密码");
                return;
            }
            newpwdConfirm = m_txtNewPwd2.text;



            // string.Equals is ordinal, so a confirmation that differs only in letter case is
            // rejected.
            if (!newpwd.Equals(newpwdConfirm))
            {
                TipsHelper.PopTips("两次输入密码不相同");
                return;
            }

            // The confirmation is not sent. Only the old and new passwords go with the request.
            mOwner.DispatchEvent("RoleInfoEvent_ProtoReqChangePwd", oldpwd, newpwd);
        }

        protected override void OnClose()
        {
            m_btnRechargeBack.onClick.Remove(Close);
            m_btnUnsetPwdOk.onClick.Remove(OnOk);
            m_txtOldPwd.text = string.Empty;
            m_txtNewPwd.text = string.Empty;
            m_txtNewPwd2.text = string.Empty;
            mOwner.RemoveEventListener("RoleInfoEvent_CloseModifyPasswordPanel", CloseHandler);
        }
    }
}
