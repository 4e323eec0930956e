using UnityEngine;

/// <summary>
/// 应用宝(QQ/微信)SDK的封装。本机没有接入：UseSDK为false，登录界面改用设备登录
/// </summary>
public class TencentSDK : Core.Singleton<TencentSDK>
{
    public bool UseSDK = false;

    public bool ManualLogout;

    //1 QQ, 2 微信
    public void TencentLogin(int type)
    {
        Debug.LogWarning("腾讯SDK未接入，不能登录, type=" + type);
    }

    public void AutoTencentLogin()
    {
    }

    public void TencentLogout()
    {
        ManualLogout = true;
    }

    public void BuyGood(string orderId, string goodsId, string desc, int price)
    {
        Debug.LogWarning(string.Format("腾讯SDK未接入，不能支付：order={0} goods={1} price={2}", orderId, goodsId, price));
    }
}
