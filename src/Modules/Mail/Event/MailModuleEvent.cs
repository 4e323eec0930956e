using Core.Module;

namespace Modules.Mail.Event
{
    /// <summary>
    /// Mail event names. Each value carries the class name as a prefix to keep it distinct.
    /// </summary>
    public class MailModuleEvent
    {
        /// <summary>
        /// 读取邮件
        /// </summary>
        public const string ReadMail = "MailModuleEvent_ReadMail";

        /// <summary>
        /// 领取邮件附件
        /// </summary>
        public const string FetchAttach = "MailModuleEvent_FetchAttach";

        /// <summary>
        /// 删除邮件
        /// </summary>
        public const string DeleteMail = "MailModuleEvent_DeleteMail";
    }
}
