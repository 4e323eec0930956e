/*
 * Holds the shared mail list and finds, removes or counts unread mails by linear scans over
 * MailList. Reset empties it.
 */
using System.Collections.Generic;
using Core;

namespace Data.Model.Mail
{
    public class MailCache : Singleton<MailCache>, ICache
    {
        public const int MaxMailCount = 50;

        public List<MailVo> MailList = new List<MailVo>();

        /// <summary>
        /// Returns the first mail with that id, or null when none matches.
        /// </summary>
        public MailVo GetMailVoById(uint id)
        {
            int length = MailList.Count;
            int index = 0;
            while (index < length)
            {
                MailVo mailVo = MailList[index];

                if (mailVo.Id == id)
                    return mailVo;

                ++index;
            }

            return null;
        }

        /// <summary>
        /// Removes only the first match and returns true, so later mails with the same id stay.
        /// Returns false and leaves the list unchanged when none matches.
        /// </summary>
        public bool RemoveMailById(uint id)
        {
            int length = MailList.Count;
            int index = 0;
            while (index < length)
            {
                MailVo mailVo = MailList[index];

                if (mailVo.Id != id)
                {
                    ++index;
                    continue;
                }

                MailList.RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts mails whose Statu equals MailStatu.Unread and skips every other status. An empty
        /// list gives 0.
        /// </summary>
        public int GetUnreadCount()
        {
            int unreadCount = 0;

            int length = MailList.Count;
            int index = 0;
            while (index < length)
            {
                MailVo mailVo = MailList[index];

                if (mailVo.Statu != MailStatu.Unread)
                {
                    ++index;
                    continue;
                }

                ++unreadCount;
                ++index;
            }

            return unreadCount;
        }

        public void Reset()
        {
            MailList.Clear();
        }
    }
}
