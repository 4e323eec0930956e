using UnityEngine;

/// <summary>
/// TalkingData统计的封装。本机没有接入统计SDK，只写日志
/// </summary>
public class TalkingDataSdk
{
    private static TalkingDataSdk mInstance;

    public static TalkingDataSdk Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new TalkingDataSdk();
            }
            return mInstance;
        }
    }

    public void TDS_OnInit()
    {
        Debug.Log("TalkingData: init");
    }

    public void TDS_OnCreateNewRole(string uid)
    {
        Debug.Log("TalkingData: new role " + uid);
    }

    public void TDS_OnPay(string orderId, int amount, string amountStr, string payType)
    {
        Debug.Log(string.Format("TalkingData: pay {0} {1} {2}", orderId, amountStr, payType));
    }

    public void OnPaySuccess()
    {
        Debug.Log("TalkingData: pay success");
    }

    public void OnPayFailed()
    {
        Debug.Log("TalkingData: pay failed");
    }

    public void OnBindPhone()
    {
        Debug.Log("TalkingData: bind phone");
    }
}
