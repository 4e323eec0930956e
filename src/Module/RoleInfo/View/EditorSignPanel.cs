/*
 * Edits the player's signature, starting from the text in UserCache, and limits submissions with a
 * one-minute cooldown on the real-time clock. The text is trimmed and stripped of line breaks when
 * the field loses focus and again right before sending. The owner performs the request and answers
 * with either a success event, which starts the cooldown and closes the panel, or a failure event,
 * which shows a sensitive-word tip.
 */
using System.Collections.Generic;
using Core.Module;
using Data.Model.User;
using Data.Table;
using UnityEngine;

namespace Module.RoleInfo.View
{
    public class EditorSignPanel : UIBase.RoleInfo.UIBaseEditorSignPanel
    {
        /// <summary>
        /// Real-time stamp before which sending is refused. The starting value of 0 lets the first
        /// attempt through.
        /// </summary>
        private float mNextSendTime = 0;

        protected override void OnInit()
        {
        }

        public override bool OnOpen(object[] paramList)
        {
            m_txtEditorSign.text = UserCache.Inst.SignCache;
            m_txtEditorSign.onFocusOut.Add(CheckInput);
            mOwner.AddEventListener("RoleInfoEvent_ResSetSignText", CloseSetSignHandler);

            m_btnOk.onClick.Add(ChangeSignText);

            mOwner.AddEventListener("RoleInfoEvent_ResSetFailedSign", ResSetFailedSignHandler);
            return true;
        }

        protected override void OnClose()
        {
            m_txtEditorSign.onFocusOut.Remove(CheckInput);
            m_btnOk.onClick.Remove(ChangeSignText);
        }

        void CheckInput()
        {
            string str = m_txtEditorSign.text.Trim();
            str = str.Replace("\n", string.Empty).Replace("\r", string.Empty);
            m_txtEditorSign.text = str;
        }

        void ChangeSignText(FairyGUI.EventContext context)
        {
            // The comparison is strict, so a click at exactly the stored time is still refused.
            if (Time.realtimeSinceStartup > mNextSendTime)
            {
                CheckInput();
                mOwner.DispatchEvent("RoleInfoEvent_SetSignText", m_txtEditorSign.text);
            }
            else
            {
                Helpers.TipsHelper.ShowMsgBoxByTips(2078, null, "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消", null);
            }
        }

        /// <summary>
        /// 接收设置签名的消息
        /// </summary>
        /// <param name="callbackVo"></param>
        void CloseSetSignHandler(CallbackVo callbackVo)
        {
            // The cooldown starts only on a success reply, so a rejected signature can be sent
            // again at once.
            mNextSendTime = Time.realtimeSinceStartup + 1 * 60f;
            Close();
        }

        void ResSetFailedSignHandler(CallbackVo callbackVo)
        {
            Helpers.TipsHelper.PopTips("更新签名失败，包含敏感词！");
        }
    }
}
