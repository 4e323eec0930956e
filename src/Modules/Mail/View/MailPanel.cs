/*
 * Shows the mail list from the shared mail cache beside a detail view for the selected mail. While
 * open, it listens to list clicks and to the owner's UpdateMail notification. A notification
 * rebuilds the whole view from the cache, while a click only pushes the selected mail into the
 * detail view. Closing removes both listeners. OnInit must run first, since it links the detail
 * view to the owner and creates the list wrapper that refreshes rely on.
 */
using Core.Module;
using Data;
using Data.Model.Mail;
using FairyGUI;
using FairyGUI.Extend;
using Module.Mail.View;
using Module.Mail.View.MailItemPart;
using Notifys;
using UnityEngine;
using UIBase.Mail;
using Core.Param;
using Managers.Datas;
using Module.MessageBox;

namespace Modules.Mail.View
{
    public class MailPanel : UIBaseMailPanel
    {
        private GListExt<MailVo> mGListExtMail;
        private MailInfoView mMailInfoView;
        /// <summary>
        /// Taken from AppCache at init; every refresh reads MailList from it, so the panel shows
        /// whatever the cache holds at that moment.
        /// </summary>
        private MailCache mDataCache;

        protected override void OnInit()
        {
            mMailInfoView = m_mailInfo as MailInfoView;
            if (mMailInfoView != null)
                mMailInfoView.SetOwner(mOwner);
            else
                Debug.LogError("mMailInfoView == null");

            mGListExtMail = new GListExt<MailVo>(m_listMail, MailItemRenderer);
            mDataCache = AppCache.MailCache;
        }

        public override bool OnOpen(object[] paramList)
        {
            m_listMail.onClickItem.Add(OnSelectMail);//选择发生文本变动

            mOwner.AddEventListener(MailNotify.UpdateMail, RefreshPanelHandler);

            RefreshPanel();
            return true;
        }

        protected override void OnClose()
        {
            // Clear removes every click handler on the list, not only OnSelectMail.
            m_listMail.onClickItem.Clear();
            mOwner.RemoveEventListener(MailNotify.UpdateMail, RefreshPanelHandler);
        }

        private void RefreshPanelHandler(CallbackVo callbackVo)
        {
            RefreshPanel();
        }
        /// <summary>刷新面板数据</summary>
        private void RefreshPanel()
        {
            // Empty cache gives page 1 of m_ctrlNoMail, no rows, a count of 0/50 and a cleared
            // detail view.
            if (mDataCache.MailList.Count < 1)//没有邮件
            {
                m_ctrlNoMail.selectedIndex = 1;
                mGListExtMail.Data = null;
                m_txtMailNum.text = "0/" + 50;
                mMailInfoView.SetData(null);
            }
            else                              //有邮件
            {
                m_ctrlNoMail.selectedIndex = 0;
                mGListExtMail.Data = mDataCache.MailList;
                // The old selection is kept unless there is none or it now points past the end,
                // e.g. index 4 after the list shrinks to 3 mails; in both cases the first mail is
                // selected.
                int oldSelect = mGListExtMail.SelectIndex;
                if (oldSelect < 0)//没有邮件被选择
                {
                    mGListExtMail.SelectIndex = 0;
                }
                else if (oldSelect >= mDataCache.MailList.Count)
                {
                    mGListExtMail.SelectIndex = 0;
                }
                m_txtMailNum.text = mDataCache.MailList.Count + "/" + 50;
                mMailInfoView.SetData(mGListExtMail.SelectItem);
            }
        }
        /// <summary> 列表项渲染器 </summary>
        private void MailItemRenderer(int index, MailVo vo, GObject item, bool isSelect)
        {
            UIBaseMailItem render = item as UIBaseMailItem;
            if (render == null)
            {
                Debug.LogError("itemRenderer == null");
                return;
            }

            // A null entry hides the row instead of drawing its fields.
            if (vo == null)
            {
                render.visible = false;
                return;
            }
            else
                render.visible = true;

            render.m_txtTitle.text = vo.Title;         //邮件标题
            render.m_txtDate.text = vo.CreateTime.ToString("yyyy-MM-dd");//邮件时间

            // Any status other than UnRead shows the readed page.
            if (vo.Statu == MailConst.Status.UnRead)//邮件状态
                render.m_ReadState.selectedPage = "unread";
            else
                render.m_ReadState.selectedPage = "readed";

            // Only the first attachment is drawn in the row's icon.
            if (vo.HasAttach)//邮件是否有附件
            {
                render.m_CtrlHasAttach.selectedPage = "hasAttach";
                MailUiTools.DrawIco(render.m_item, vo.Attachments[0]);//附件显示
            }
            else
            {
                render.m_CtrlHasAttach.selectedPage = "noAttach";
                MailUiTools.DrawIco(render.m_item, null);//附件显示
            }
        }

        /// <summary> 选择了邮件回调 </summary>
        private void OnSelectMail()
        {
            MailVo vo = mGListExtMail.SelectItem;
            if (vo != null)
            {
                mMailInfoView.SetData(mGListExtMail.SelectItem);
            }
            else
            {
                // A click that leaves no selected item is only logged; the detail view keeps its
                // previous mail.
                Debug.LogError("选择了错误的项:" + mGListExtMail.SelectIndex);
            }
        }
    }
}
