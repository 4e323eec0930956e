/*
 * Shows the notice list handed over when the panel opens, one row per NoticeVo with date, title
 * and body. Controller m_c1 switches to page 1 when there is no list, an empty list or a parameter
 * error. The frame's close button is hooked to Close on each open and unhooked on close.
 */
using System.Collections.Generic;
using Core.Utils;
using Data.Model.Notice;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using UIBase.Common;
using UIBase.Notice;
using UnityEngine;

namespace Module.Notice.View
{
    public class NoticePanel : UIBaseNoticePanel
    {
        private GListExt<NoticeVo> mList;
        protected override void OnInit()
        {
            mList = new GListExt<NoticeVo>(m_list, ItemRenderer);
        }

        /// <summary>
        /// Called by the list for each row; the notice's Time is cast to uint before being
        /// formatted as year-month-day.
        /// </summary>
        private void ItemRenderer(int index, NoticeVo itemData, GObject item, bool isSelect)
        {
            if (itemData == null)
            {
                visible = false;
                return;
            }
            var content = item as UIBaseNoticeContent;
            visible = true;
            content.m_txtTime.text = TimeHelper.GetTimeStringYMD((uint)itemData.Time);
            content.m_title.text = itemData.Title;
            content.m_content.text = itemData.Content;
        }

        public override bool OnOpen(object[] paramList)
        {
            (m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Add(Close);
            string error = string.Empty;
            List<NoticeVo> data = ParamsHelper.TryGetParam<List<NoticeVo>>(paramList, 0, ref error, null);
            // Any error reading the first parameter clears the list and shows page 1 instead of
            // throwing.
            if (!string.IsNullOrEmpty(error))
            {
                m_c1.selectedIndex = 1;
                mList.Data = null;
                Debug.LogError("打开NoticePanel错误:" + error);
                return true;
            }
            if (data == null)
                m_c1.selectedIndex = 1;
            else
                m_c1.selectedIndex = (data.Count > 0) ? 0 : 1;
            mList.Data = data;
            return true;
        }
        protected override void OnClose()
        {
            (m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Remove(Close);
        }
    }
}
