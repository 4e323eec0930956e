using System;
using Core.Module;
using Data.AUID.Mail;
using Data.Model.Item;
using Data.Model.Mail;
using FairyGUI;
using FairyGUI.Extend;
using Module.Common.View;
using UIBase.Mail;
using UnityEngine;

namespace Module.Mail.View
{
    /// <summary>
    /// Shows one mail's title, body and attachment list, and turns clicks into string events sent
    /// through the owner given by SetOwner. The m_ctrlType controller picks the layout: 0 with
    /// attachments, 1 without, 2 when no mail is shown.
    /// </summary>
    public class MailInfoView : UIBaseMailInfo
    {
        private GListExt<ItemVo> mGListExtReward;

        /// <summary>
        /// Dispatches every mail event, so SetOwner must run before SetData gets an unread mail and
        /// before any button click; otherwise mOwner is still null.
        /// </summary>
        private BaseDispatcher mOwner;

        private MailVo mCurMailVo;

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Binds m_listReward to RewardItemRenderer, which draws each attachment cell.
            mGListExtReward = new GListExt<ItemVo>(m_listReward, RewardItemRenderer);
            m_btnRev.onClick.Add(OnFetchReward);
            m_btnDel.onClick.Add(OnDelMail);
            // Starts in the no-mail layout until SetData supplies a mail.
            m_ctrlType.selectedIndex = 2;
        }

        /// <summary>
        /// 点击提取
        /// </summary>
        private void OnFetchReward()
        {
            MailVo mailVo = mCurMailVo;
            if (mailVo == null)
            {
                return;
            }
            // An empty attachment list does nothing, and an expired mail that has attachments
            // shows a message box instead of sending the event.
            if (mailVo.Attachments.Count <= 0)
            {
                return;
            }
            if (mailVo.IsExpired)
            {
                Helpers.TipsHelper.ShowMsgBox("逾期邮件，无法提取", "提示", null);
                return;
            }
            // Only the mail Id goes with the event.
            mOwner.DispatchEvent("MailModuleEvent_FetchAttach", mailVo.Id);
        }

        /// <summary>
        /// 删除邮件
        /// </summary>
        private void OnDelMail()
        {
            MailVo mailVo = mCurMailVo;
            if (mailVo == null)
            {
                return;
            }
            mOwner.DispatchEvent("MailModuleEvent_DeleteMail", mailVo.Id);
        }
        #region 渲染道具
        private void RewardItemRenderer(int index, ItemVo itemVo, GObject item, bool isSelect)
        {
            // Cells that are not UIBaseBoxItemRenderer are logged and left undrawn.
            UIBaseBoxItemRenderer render = item as UIBaseBoxItemRenderer;
            if (render == null)
            {
                Debug.LogError("reward == null");
                return;
            }
            MailUiTools.DrawIco(render, itemVo);
        }
        #endregion

        #region 外部接口
        public void SetOwner(BaseDispatcher owner)
        {
            mOwner = owner;
        }

        public void SetData(MailVo mailVo)
        {
            mCurMailVo = mailVo;
            // A null mail only switches to the empty layout, so the title, content and reward list
            // keep their old values.
            if (mailVo == null)
            {
                m_ctrlType.selectedIndex = 2;
                return;
            }
            m_txtTitle.text = mailVo.Title;
            m_txtContent.text = mailVo.Content;
            if (mailVo.HasAttach)
            {
                m_ctrlType.selectedIndex = 0;
                mGListExtReward.Data = mailVo.Attachments;
            }
            else
            {
                m_ctrlType.selectedIndex = 1;
                mGListExtReward.Data = null;
            }
            // The read event is sent again on each SetData call for as long as the mail's status
            // stays UnRead.
            if (mailVo.Statu == MailStatu.UnRead)
            {
                mOwner.DispatchEvent("MailModuleEvent_ReadMail", mailVo.Id);
            }
        }
        #endregion

        #region 销毁
        public override void Dispose()
        {
            // Removes the click handlers added in ConstructFromXML before the base teardown runs.
            m_btnRev.onClick.Clear();
            m_btnDel.onClick.Clear();
            base.Dispose();
        }
        #endregion
    }
}
