namespace Data.Model.Buy
{
    /// <summary>
    /// 购买结果
    /// </summary>
    public enum BuyResultType
    {
        Success,
        Fail,
        Timeout
    }
}

namespace Data.Model.Mail
{
    /// <summary>
    /// 邮件状态（MailVo.Statu）
    /// </summary>
    public enum MailStatu
    {
        UnRead,
        Read,
        Recv,
        Unread = UnRead
    }

    public static class MailConst
    {
        /// <summary>
        /// 邮件状态（同 MailStatu）
        /// </summary>
        public static class Status
        {
            public const MailStatu UnRead = MailStatu.UnRead;
        }
    }
}
