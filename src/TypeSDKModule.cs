using UnityEngine;

/// <summary>
/// 渠道SDK(TypeSDK)的封装。本机没有接入渠道SDK：UseSDK为false，登录和支付走游戏自己的流程
/// </summary>
public class TypeSDKModule : Core.MonSingleton<TypeSDKModule>
{
    public bool UseSDK = false;

    public bool IsShowLoginByAccountAndPwd = true;

    public string LoginChannel = "QW";

    public void Login()
    {
        Debug.LogWarning("TypeSDK未接入，不能用渠道登录");
    }

    public void Logout()
    {
        Debug.LogWarning("TypeSDK未接入，不能用渠道登出");
    }

    public void UpdatePlayerInfo()
    {
    }

    public void PayItem(string orderId, string goodsId, string desc, float cost)
    {
        Debug.LogWarning(string.Format("TypeSDK未接入，不能支付：order={0} goods={1} cost={2}", orderId, goodsId, cost));
    }
}
