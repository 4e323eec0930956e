namespace Module.Login
{
    /// <summary>
    /// 登录模块事件名（与 LoginModule 中的字面量一致）
    /// </summary>
    public class LoginEvent
    {
        public const string CloseLoginPanels = "LoginEvent_CloseLoginPanels";

        public const string RefreshGetReward = "LoginEvent_RefreshGetReward";

        public const string RefreshGiftList = "LoginEvent_RefreshGiftList";

        public const string RefreshGetGiftReward = "LoginEvent_RefreshGetGiftReward";

        public const string GetLoginReward = "LoginEvent_GetLoginReward";

        public const string EnterGiftPanel = "LoginEvent_EnterGiftPanel";

        public const string GetGiftReward = "LoginEvent_GetGiftReward";

        public const string UseAccountLogin = "LoginEvent_UseAccountLogin";

        public const string GetVerificationCode = "LoginEvent_GetVerificationCode";

        public const string FindPasswordBack = "LoginEvent_FindPasswordBack";
    }
}

namespace Module
{
    /// <summary>
    /// 每日任务通知名
    /// </summary>
    public class DailyTaskNotify
    {
        public const string TaskFinish = "DailyTaskNotify_TaskFinish";
    }
}
