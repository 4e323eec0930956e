// Stand-in for the DataEye analytics SDK (DC* classes): every call only writes itself to the log.
using System.Collections.Generic;
using UnityEngine;

public enum DCGender
{
    UNKNOWN,
    MALE,
    FEMALE,
}

public enum DCAccountType
{
    DC_Anonymous,
    DC_Registered,
}

public enum DCTaskType
{
    DC_GuideLine,
    DC_MainLine,
    DC_BranchLine,
    DC_Daily,
    DC_Activity,
    DC_Other,
}

internal static class DCLog
{
    internal static void Log(string call, params object[] args)
    {
        Debug.Log("DataEye: " + call + "(" + string.Join(", ", args) + ")");
    }
}

public class DCAgent
{
    private static readonly DCAgent mInstance = new DCAgent();

    public static DCAgent getInstance()
    {
        return mInstance;
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        DCLog.Log("DCAgent.initWithAppIdAndChannelId", appId, channelId);
    }

    public static void setVersion(string version)
    {
        DCLog.Log("DCAgent.setVersion", version);
    }

    public static void onKillProcessOrExit()
    {
        DCLog.Log("DCAgent.onKillProcessOrExit");
    }
}

public static class DCAccount
{
    public static void login(string accountId)
    {
        DCLog.Log("DCAccount.login", accountId);
    }

    public static void logout()
    {
        DCLog.Log("DCAccount.logout");
    }

    public static void setAge(int age)
    {
        DCLog.Log("DCAccount.setAge", age);
    }

    public static void setGender(DCGender gender)
    {
        DCLog.Log("DCAccount.setGender", gender);
    }

    public static void setAccountType(DCAccountType type)
    {
        DCLog.Log("DCAccount.setAccountType", type);
    }

    public static void setLevel(int level)
    {
        DCLog.Log("DCAccount.setLevel", level);
    }
}

public static class DCLevels
{
    public static void begin(string levelId)
    {
        DCLog.Log("DCLevels.begin", levelId);
    }

    public static void complete(string levelId)
    {
        DCLog.Log("DCLevels.complete", levelId);
    }

    public static void fail(string levelId, string reason)
    {
        DCLog.Log("DCLevels.fail", levelId, reason);
    }
}

public static class DCTask
{
    public static void begin(string taskId, DCTaskType type)
    {
        DCLog.Log("DCTask.begin", taskId, type);
    }

    public static void complete(string taskId)
    {
        DCLog.Log("DCTask.complete", taskId);
    }

    public static void fail(string taskId, string reason)
    {
        DCLog.Log("DCTask.fail", taskId, reason);
    }
}

public static class DCItem
{
    public static void buy(string itemId, string itemType, int itemCount, int virtualCurrency, string currencyType, string consumePoint)
    {
        DCLog.Log("DCItem.buy", itemId, itemType, itemCount, virtualCurrency, currencyType, consumePoint);
    }

    public static void buyInLevel(string itemId, string itemType, int itemCount, int virtualCurrency, string currencyType, string consumePoint, string levelId)
    {
        DCLog.Log("DCItem.buyInLevel", itemId, itemType, itemCount, virtualCurrency, currencyType, consumePoint, levelId);
    }

    public static void get(string itemId, string itemType, int itemCount, string reason)
    {
        DCLog.Log("DCItem.get", itemId, itemType, itemCount, reason);
    }

    public static void getInLevel(string itemId, string itemType, int itemCount, string reason, string levelId)
    {
        DCLog.Log("DCItem.getInLevel", itemId, itemType, itemCount, reason, levelId);
    }

    public static void consume(string itemId, string itemType, int itemCount, string reason)
    {
        DCLog.Log("DCItem.consume", itemId, itemType, itemCount, reason);
    }

    public static void consumeInLevel(string itemId, string itemType, int itemCount, string reason, string levelId)
    {
        DCLog.Log("DCItem.consumeInLevel", itemId, itemType, itemCount, reason, levelId);
    }
}

public static class DCCoin
{
    public static void setCoinNum(long total, string coinType)
    {
        DCLog.Log("DCCoin.setCoinNum", total, coinType);
    }

    public static void gain(string reason, string coinType, long gain, long left)
    {
        DCLog.Log("DCCoin.gain", reason, coinType, gain, left);
    }

    public static void gainInLevel(string reason, string coinType, long gain, long left, string levelId)
    {
        DCLog.Log("DCCoin.gainInLevel", reason, coinType, gain, left, levelId);
    }

    public static void lost(string reason, string coinType, long lost, long left)
    {
        DCLog.Log("DCCoin.lost", reason, coinType, lost, left);
    }

    public static void lostInLevel(string reason, string coinType, long lost, long left, string levelId)
    {
        DCLog.Log("DCCoin.lostInLevel", reason, coinType, lost, left, levelId);
    }
}

public static class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
    {
        DCLog.Log("DCVirtualCurrency.paymentSuccess", orderId, iapId, currencyAmount, currencyType, paymentType);
    }

    public static void paymentSuccessInLevel(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType, string levelId)
    {
        DCLog.Log("DCVirtualCurrency.paymentSuccessInLevel", orderId, iapId, currencyAmount, currencyType, paymentType, levelId);
    }
}

public static class DCEvent
{
    public static void onEvent(string eventId)
    {
        DCLog.Log("DCEvent.onEvent", eventId);
    }

    public static void onEvent(string eventId, Dictionary<string, string> map)
    {
        DCLog.Log("DCEvent.onEvent", eventId, Describe(map));
    }

    public static void onEventBegin(string eventId)
    {
        DCLog.Log("DCEvent.onEventBegin", eventId);
    }

    public static void onEventBegin(string eventId, Dictionary<string, string> map)
    {
        DCLog.Log("DCEvent.onEventBegin", eventId, Describe(map));
    }

    public static void onEventEnd(string eventId)
    {
        DCLog.Log("DCEvent.onEventEnd", eventId);
    }

    private static string Describe(Dictionary<string, string> map)
    {
        if (map == null)
        {
            return "null";
        }
        List<string> parts = new List<string>();
        foreach (KeyValuePair<string, string> kv in map)
        {
            parts.Add(kv.Key + "=" + kv.Value);
        }
        return "{" + string.Join(", ", parts) + "}";
    }
}
