/*
 * Mail record with its attachments. HasAttach and IsExpired are derived from the status, the item
 * list and server time, and SortByCreateTime orders mails for List.Sort.
 */
using System;
using System.Collections.Generic;
using Data.Model.Item;

namespace Data.Model.Mail
{
    public class MailVo
    {
        public UInt32 Id;
        public int TemplateId;
        public string Title;
        public string Content;
        public MailStatu Statu;
        public DateTime CreateTime;
        public UInt32 Expiration;
        public List<ItemVo> Attachments;

        /// <summary>
        /// 是否有附件
        /// </summary>
        public bool HasAttach
        {
            get
            {
                // A mail marked received reports no attachments even if the list still holds
                // items.
                if (Statu == MailStatu.Recv)
                    return false;

                return Attachments.Count > 0;
            }
        }

        /// <summary>
        /// 是否已失效
        /// </summary>
        public bool IsExpired
        {
            get { return Expiration < Core.Utils.ServerTimeUtil.GetSerTime(); }
        }

        //排序
        public static int SortByCreateTime(MailVo item, MailVo compare)
        {
            // Newer mails sort first: when compare is newer, the result is positive, so item goes
            // after it.
            if (compare.CreateTime > item.CreateTime)
            {
                return 1;
            }
            if (compare.CreateTime < item.CreateTime)
            {
                return -1;
            }
            return 0;
        }
    }
}
