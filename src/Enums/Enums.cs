namespace Enums
{
    /// <summary>
    /// 弹框点击结果
    /// </summary>
    public enum PromptEnum
    {
        Clicked_Ok,
        Clicked_Close,
        Clicked_Cancel,
        Clicked_Background,
        OK = Clicked_Ok
    }

    /// <summary>
    /// 引导类型
    /// </summary>
    public enum GuideType
    {
        Common,
        SwitchScene,
        Vip
    }

    /// <summary>
    /// 红点下标（GameMgr.attentionPoint）
    /// </summary>
    public enum AttentionPoint
    {
        StandingactivitieAward = 0,
        DailleayWelfare = 2
    }

    /// <summary>
    /// 进入房间结果
    /// </summary>
    public enum EnterRoomResult
    {
        Success,
        NoBullet,
        LevelErr,
        GoldErr,
        SysErr
    }

    /// <summary>
    /// 登录错误码（0 为成功）
    /// </summary>
    public enum LoginErrorEnum
    {
        PendingNew = 1,
        ProtoFault,
        IpForbid,
        DevNull,
        Version,
        AccountFault,
        DupLogin,
        GameOutService,
        SysForbid,
        SysFault,
        AccountBinded,
        AccountNotExist,
        FetchCoinFailure,
        LoginTooFrequency,
        Rd3AuthFailure,
        AuthTimeout,
        AuthKeyError
    }

    /// <summary>
    /// 兑换结果
    /// </summary>
    public enum ExchangeResult
    {
        ExchangeResult_OK,
        ExchangeResult_PwdNull,
        ExchangeResult_ExchangePwdNotSet,
        ExchangeResult_PwdErr,
        ExchangeResult_PwdErrCountMax,
        ExchangeResult_NoEnoughGem,
        ExchangeResult_StockErr,
        ExchangeResult_Forbidden,
        ExchangeResult_SysErr
    }

    /// <summary>
    /// 新增地址错误码（0 为成功）
    /// </summary>
    public enum AddAddressResult
    {
        AddAddressResult_Exist = 1,
        AddAddressResult_SysErr
    }

    /// <summary>
    /// 删除地址错误码（0 为成功）
    /// </summary>
    public enum DelAddressResult
    {
        DelAddressResult_NotExist = 1,
        DelAddressResult_SysErr
    }

    /// <summary>
    /// 处理订单错误码（0 为成功）
    /// </summary>
    public enum UseOrderResult
    {
        UseOrderResult_AddrErr = 1,
        UseOrderResult_StatusErr,
        UseOrderResult_SysErr
    }

    /// <summary>
    /// 购买结果中的货币类型（BuyResultVo.AwardItems 下标）
    /// </summary>
    public enum CurrencyInfoType
    {
        Diamond,
        Horn
    }

    public enum GenderType
    {
        Male,
        Female
    }
}
