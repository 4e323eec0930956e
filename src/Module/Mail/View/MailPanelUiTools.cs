/*
 * Fills a box item renderer's icon and count from an item, or clears both when the item is null;
 * the mail list uses it to show a mail's first attachment or an empty slot.
 */
using UnityEngine;
using Data.Model.Dress;
using Data.Model.Item;
using Helpers;
using Nirvana;
using UIBase.Mail;

namespace Module.Mail.View
{
    public static class MailUiTools
    {
        public static void DrawIco(UIBaseBoxItemRenderer icoRenderer, ItemVo itemVo)
        {
            // A missing renderer is only logged and nothing is drawn.
            if (icoRenderer == null)
            {
                Debug.LogError("icoRenderer == null");
                return;
            }

            if (itemVo != null)
            {
                icoRenderer.m_texIcon.url = ItemHelper.GetUiIconUrl(itemVo.Cfg.icon);          //图片URL
                icoRenderer.m_txtCount.text = itemVo.Count.ToString(); //item个数
            }
            else
            {
                // Clearing both fields means a renderer drawn earlier for another item shows no
                // stale icon or count.
                icoRenderer.m_texIcon.url = null;                       //图片URL
                icoRenderer.m_txtCount.text = string.Empty;             //item个数
            }
        }


    }
}
