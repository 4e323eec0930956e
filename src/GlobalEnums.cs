/// <summary>
/// 商城页签（BuyPanel.m_cTab 下标）
/// </summary>
public enum ShopTypes
{
    SLT_Gold = 0,
    SLT_Diamond = 1,
    SLT_Item = 2,
    SLT_Gem = SLT_Diamond
}

/// <summary>
/// 排行榜类型
/// </summary>
public enum SortListTypes
{
    SLT_Gold,
    SLT_Rank,
    SLT_VIP,
    SLT_Achievement
}

/// <summary>
/// 结算名次奖牌
/// </summary>
public enum Medal
{
    GOLD,
    SILVER,
    CUPPER
}

/// <summary>
/// 调试控制台：服务器地址名
/// </summary>
public enum IpNameEnum
{
    强总,
    春风,
    内部测试服,
    外网,
    外网测试服
}

/// <summary>
/// 调试控制台：日志级别
/// </summary>
public enum DefLogType
{
    All,
    Warning,
    Error
}
