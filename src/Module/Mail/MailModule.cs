/*
 * Keeps the client's mail list in step with the server and turns UI events into mail requests.
 * Server messages S2C11400 and S2C11401 both go through UpdateMail, which builds MailVo entries
 * into the shared MailCache list, caps it at 50, refreshes the unread flag and broadcasts
 * UpdateMail. The read, fetch and delete UI events each carry a uint mail id. Read and delete
 * change the cache and send a one-way message, while fetch waits for the S2C11405 reply before
 * changing the mail. OnInit must run before any handler, because it sets the cache that all of
 * them use.
 */
using System;
using System.Collections.Generic;
using Core.Module;
using Core.Net;
using Data.Model.Mail;
using FairyGUI;
using Helpers;
using Modules.Mail.View;
using Module.Hint;
using Module.Common.View;
using Module.Mail.Enum;
using Module.Mail.View;
using Protocol.Mail;
using UIBase.Mail;

namespace Module.Mail
{
    public class MailModule : BaseModule<MailModule>
    {
        /// <summary>
        /// 邮件最长有效期LT90：1296000秒
        /// </summary>
        public const uint MaxExpiration = 1296000;

        /// <summary>
        /// Points at the app-wide mail cache, so changes made here are seen by every other reader
        /// of Data.AppCache.MailCache; it stays null until OnInit assigns it.
        /// </summary>
        private MailCache mDataCache;

        protected override string GetId()
        {
            return "Mail";
        }

        protected override void OnInit()
        {
            mDataCache = Data.AppCache.MailCache;

            // Bindings and the MailInfoView extension are registered before the panel, so the
            // panel's UI objects can be built as those types.
            MailBinder.BindAll();
            UIObjectFactory.SetPackageItemExtension("ui://i7ktbw7zm7y415", typeof(MailInfoView));

            this.RegisterPanel<MailPanel>("Mail.MailPanel", "ui://i7ktbw7zheok0", global::Core.Panel.LayerType.Panel);

            this.AddMsgListener<S2C11400>(InitMailHandler);
            this.AddMsgListener<S2C11401>(NewMailHandler);

            // Each of these events is expected to carry a single uint mail id, which the handlers
            // below extract.
            AddEventListener("MailModuleEvent_ReadMail", ReadMailHandler);
            AddEventListener("MailModuleEvent_FetchAttach", FetchAttachHandler);
            AddEventListener("MailModuleEvent_DeleteMail", DeleteMailHandler);
        }

        protected override bool IsGlobalModule()
        {
            return true;
        }

        private void ReadMailHandler(CallbackVo callbackVo)
        {
            uint paramCallback;
            // GetParams returns an error text when the parameter can't be read as a uint; a
            // non-empty result is logged and the request is dropped.
            string result = callbackVo.GetParams<uint>(out paramCallback);
            if (!string.IsNullOrEmpty(result))
            {
                mLogger.LogError(result, "ReadMailHandler");
                return;
            }
            MarkReadMail(paramCallback);
        }

        private void FetchAttachHandler(CallbackVo callbackVo)
        {
            uint paramCallback;
            string result = callbackVo.GetParams<uint>(out paramCallback);
            if (!string.IsNullOrEmpty(result))
            {
                mLogger.LogError(result, "FetchAttachHandler");
                return;
            }
            FetchAttach(paramCallback);
        }

        private void DeleteMailHandler(CallbackVo callbackVo)
        {
            uint paramCallback;
            string result = callbackVo.GetParams<uint>(out paramCallback);
            if (!string.IsNullOrEmpty(result))
            {
                mLogger.LogError(result, "DeleteMailHandler");
                return;
            }
            DeleteMail(paramCallback);
        }

        private void InitMailHandler(S2C11400 msg)
        {
            UpdateMail(msg.Mails);
        }

        private void NewMailHandler(S2C11401 msg)
        {
            UpdateMail(msg.Mails);
        }

        //更新邮件列表
        private void UpdateMail(List<Protocol.Common.MailInfo> mails)
        {
            // Initial and new mail take the same path; every incoming entry is appended as a fresh
            // MailVo to the existing list.
            int l = mails.Count;
            List<MailVo> mailList = mDataCache.MailList;
            for (int i = 0; i < l; i++)
            {
                Protocol.Common.MailInfo mailInfo = mails[i];
                MailVo mailVo = new MailVo();
                mailVo.Id = mailInfo.MailId;
                mailVo.TemplateId = (int) mailInfo.MailType;
                mailVo.Statu = (MailStatu) mailInfo.Status;
                // CreateTime is converted for display, but Expiration stays in raw protocol
                // seconds; for example, CreateTime 1000 gives Expiration 1000 + 1296000 = 1297000.
                mailVo.CreateTime = TimeHelper.ConvertIntDateTime(mailInfo.CreateTime);
                mailVo.Title = mailInfo.Title;
                mailVo.Content = mailInfo.Content;
                mailVo.Expiration = mailInfo.CreateTime + MaxExpiration;
                //邮件附件
                if (mailInfo.Attachments != null)
                {
                    int al = mailInfo.Attachments.Count;
                    // A null attachment list becomes an empty list, so later code can read
                    // Attachments.Count without a null check.
                    mailVo.Attachments = new List<Data.Model.Item.ItemVo>(al);
                    for (int j = 0; j < al; j++)
                    {
                        Data.Model.Item.ItemVo itemVo = new Data.Model.Item.ItemVo();
                        itemVo.SetData(mailInfo.Attachments[j]);
                        mailVo.Attachments.Add(itemVo);
                    }
                }
                else
                {
                    mailVo.Attachments = new List<Data.Model.Item.ItemVo>(0);
                }
                mailList.Add(mailVo);
            }
            // Sorting comes before trimming, so the entries removed from the front are decided by
            // SortByCreateTime's order.
            mailList.Sort(MailVo.SortByCreateTime);
            //超出数量上限,删除最早的邮件
            int number = mailList.Count - 50;
            if (number > 0)
            {
                mailList.RemoveRange(0, number);
            }
            UpdateRedTips();
            SendNotify(Notifys.MailNotify.UpdateMail);
        }

        //更新邮件红点
        private void UpdateRedTips()
        {
            // The loop stops at the first UnRead mail; an empty list leaves the flag false.
            bool haveMail = false;
            List<MailVo> mailList = mDataCache.MailList;
            for (int i = 0; i < mailList.Count; i++)
            {
                MailVo mailVo = mailList[i];
                if (mailVo.Statu != MailStatu.UnRead)
                {
                    continue;
                }
                haveMail = true;
                break;
            }
            // Attention point index 8 ends up true only while at least one mail is still UnRead.
            GameMgr.attentionPoint[8] = haveMail;
        }

        #region 标记已读

        private void MarkReadMail(uint id)
        {
            MailVo mailVo = mDataCache.GetMailVoById(id);
            if (mailVo == null)
            {
                mLogger.LogError("找不到ID为" + id + "的邮件", "MarkReadMail");
                return;
            }
            // The read mark goes out as a fire-and-forget list of one id, and the local status
            // changes at once without waiting for a reply.
            C2S11402 msg = new C2S11402();
            msg.Mails = new List<uint>(1);
            msg.Mails.Add(id);
            SendMsg(msg);
            mailVo.Statu = MailStatu.Read;
            UpdateRedTips();
            SendNotify(Notifys.MailNotify.UpdateMail, id);
        }
        #endregion

        #region 提取邮件
        private void FetchAttach(uint id)
        {
            C2S11404 msg = new C2S11404();
            msg.Id = id;
            // Unlike read and delete, nothing changes locally until the S2C11405 reply reaches
            // FatchReqHandler.
            Request<S2C11405>(msg, FatchReqHandler);
        }

        private void FatchReqHandler(S2C11405 msg, ResponseVo responseVo)
        {
            if (responseVo.HasError)
            {
                mLogger.LogError("提取邮件错误:" + responseVo.ErrorInfo, "FatchAttachHandler");
                return;
            }
            // Only Succ changes local data; every other result just shows a message box and leaves
            // the mail as it was.
            FetchAttEnum result = (FetchAttEnum)msg.Result;
            switch (result)
            {
               case FetchAttEnum.Fetched:
                {
                    Helpers.TipsHelper.ShowMsgBox("附件已经被提取，提取邮件附件失败", "提示", null);
                    break;
                }
                case FetchAttEnum.SysErr:
                {
                    Helpers.TipsHelper.ShowMsgBox("系统错误，提取邮件附件失败", "提示", null);
                    break;
                }
                case FetchAttEnum.Succ:
                {
                    // The mail is looked up by the id returned in the reply, not by the id that
                    // was sent.
                    MailVo mailVo = mDataCache.GetMailVoById(msg.Id);
                    if(mailVo == null)
                    {
                        mLogger.LogError("提取邮件错误：找不到邮件数据", "FatchAttachHandler");
                        return;
                    }
                    List<Data.Model.Item.ItemVo> attachItems = mailVo.Attachments;
                    // The old attachment list is kept for the award popup, then replaced with an
                    // empty one, so the view shows nothing left to fetch.
                    mailVo.Attachments = new List<Data.Model.Item.ItemVo>(0);
                    mailVo.Statu = MailStatu.Recv;

                    List<Data.Model.Item.AwardObjVo> awardObjList = Helpers.ItemHelper.GetAwardObjsByItems(-1, -1, -1, attachItems);
                    global::Core.MonSingleton<HintModule>.Inst.ShowAwardPopPanel(awardObjList, null);
                    
                    SendNotify(Notifys.MailNotify.UpdateMail, msg.Id);
                    break;
                }
                default:
                {
                    Helpers.TipsHelper.ShowMsgBox("提取邮件附件失败", "提示", null);
                    break;
                }
            }
        }
        #endregion

        #region 删除邮件
        private void DeleteMail(uint id)
        {
            // The mail is removed from the cache first, and the server is only told when that
            // removal succeeded, so an unknown id sends nothing.
            bool ok = mDataCache.RemoveMailById(id);
            if (!ok)
            {
                mLogger.LogError("删除邮件失败:" + id, "DeleteMail");
                return;
            }

            C2S11403 msg = new C2S11403();
            msg.Mails = new List<uint>(1);
            msg.Mails.Add(id);
            SendMsg(msg);

            SendNotify(Notifys.MailNotify.UpdateMail, id);
        }
        #endregion
        #region 销毁
        protected override void OnDispose()
        {
            
        }
        #endregion
    }
}
