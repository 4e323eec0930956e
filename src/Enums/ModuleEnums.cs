namespace Module.Common.Enums
{
    /// <summary>
    /// 系统开关状态
    /// </summary>
    public enum SwitchState
    {
        Open,
        Close
    }

    /// <summary>
    /// 系统开关类型（CommonCache.SwitchMap 下标）
    /// </summary>
    public enum SwitchType
    {
    }
}

namespace Module.Battle.Enums
{
    /// <summary>
    /// 增益类型
    /// </summary>
    public enum BuffType
    {
        DeCoinPer,
        LockTarget,
        ShootSpeed
    }

    /// <summary>
    /// 退出战斗后的去向
    /// </summary>
    public enum ExitEventType
    {
        None,
        GotoDjsPanel
    }
}

namespace Module.Item.Enum
{
    /// <summary>
    /// 货币类型
    /// </summary>
    public enum CoinType
    {
        Gold,
        Gem,
        Diamond
    }

    /// <summary>
    /// 赠送物品结果
    /// </summary>
    public enum ItemGiftResult
    {
        Ok,
        CurrencyErr,
        ItemCountErr,
        ItemErr,
        PwdErr,
        ReceiverErr,
        SysErr,
        VipErr
    }

    /// <summary>
    /// 物品触发类型（ItemExcel.triggerType）
    /// </summary>
    public enum TriggerType
    {
        AddBuffs
    }
}

namespace Module.Buy
{
    /// <summary>
    /// 商品大类（S2C10616.Sort / 100，与 BuyCache 的分类一致）
    /// </summary>
    public static class BuyType
    {
        public const int Gold = 0;
        public const int MonthCard = 1;
        public const int NewbieGift = 3;
        public const int Horn = 4;
        public const int Diamond = 5;
    }
}

namespace Module.Mail
{
    /// <summary>
    /// 提取附件结果
    /// </summary>
    public enum FetchAttEnum
    {
        Succ,
        Fetched,
        SysErr
    }
}

namespace Module.GemMall.View
{
    /// <summary>
    /// 兑换商城弹框类型
    /// </summary>
    public enum GemMallPopType
    {
        Recharge,
        SelectAddr,
        UnsetPwd,
        Exchange,
        AddAddress
    }
}

namespace Module.Room
{
    /// <summary>
    /// 大奖赛奖励类型
    /// </summary>
    public enum GrandPrixRewardType
    {
        Week,   // GrandPrixPanel's sub tab 0 (本周排行)
        Daily   // sub tab 1 (今日排行)
    }
}

namespace Module.RoleInfo
{
    /// <summary>
    /// 改名结果
    /// </summary>
    public enum ChangeNameResult
    {
        Ok,
        Unavailable,
        SameName,
        NoEnoughGold,
        LetterLimit,
        HasChanged,
        Empty,
        TooLong,
        NameExist,
        SysError
    }

    /// <summary>
    /// 获取验证码结果
    /// </summary>
    public enum eGetVerifyCodeRes
    {
        eGetVerifyCodeRes_OK,
        eGetVerifyCodeRes_MaxCount,
        eGetVerifyCodeRes_IntervalLimit,
        eGetVerifyCodeRes_AlreadyBinded,
        eGetVerifyCodeRes_SysErr
    }

    /// <summary>
    /// 绑定手机结果
    /// </summary>
    public enum eBindPhoneRes
    {
        eBindPhoneRes_OK,
        eBindPhoneRes_CodeErr,
        eBindPhoneRes_AlreadyBinded,
        eBindPhoneRes_CodeTimeOut,
        eBindPhoneRes_SysErr
    }

    /// <summary>
    /// 实名认证结果
    /// </summary>
    public enum eRealNameResult
    {
        eRealNameResult_OK,
        eRealNameResult_Exist,
        eRealNameResult_IdEmpty,
        eRealNameResult_NameEmpty,
        eRealNameResult_Unavailable,
        eRealNameResult_NameErr,
        eRealNameResult_SysErr
    }
}
