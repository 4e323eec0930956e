// Stand-in for the game server: the mail answers (read, delete, claim the attachments) from the account's mails.
using System.Collections.Generic;
using System.Linq;
using Protocol.Common;
using Protocol.Item;
using Protocol.Mail;

namespace GameServer
{
    public sealed partial class Handlers
    {
        private const int MailUnread = 0, MailRead = 1, MailClaimed = 2;          // MailStatu
        private const int FetchOk = 0, FetchDone = 1, FetchSysErr = 2;            // FetchAttEnum

        private void OnReadMail(Session s, C2S11402 m)
        {
            if (s.Account == null) return;
            foreach (MailInfo mail in s.Account.Mails.Where(x => m.Mails.Contains(x.MailId) && x.Status == MailUnread))
            {
                mail.Status = MailRead;
            }
        }

        private void OnDeleteMail(Session s, C2S11403 m)
        {
            if (s.Account == null) return;
            s.Account.Mails.RemoveAll(x => m.Mails.Contains(x.MailId));
        }

        /// <summary>Moves the attachments into the backpack once; a claimed or attachment-less mail answers "fetched".</summary>
        private void OnFetchAttach(Session s, C2S11404 m)
        {
            Account a = s.Account;
            if (a == null) return;
            MailInfo mail = a.Mails.FirstOrDefault(x => x.MailId == m.Id);
            int result = mail == null ? FetchSysErr : mail.Status == MailClaimed || mail.Attachments.Count == 0 ? FetchDone : FetchOk;
            if (result == FetchOk)
            {
                foreach (ItemInfo item in mail.Attachments)
                {
                    a.Items[item.Id] = a.Count(item.Id) + item.Count;
                }
                mail.Status = MailClaimed;
            }
            s.Send(new S2C11405 { Result = result, Id = m.Id });
            if (result == FetchOk)
            {
                s.Send(ItemCounts(a));
            }
        }
    }
}
