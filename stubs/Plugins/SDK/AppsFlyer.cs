// Stand-in for the AppsFlyer tracking SDK (static AppsFlyer class): every call only writes itself to the log.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    private static void Log(string call, string arg)
    {
        Debug.Log("AppsFlyer: " + call + "(" + arg + ")");
    }

    public static void setIsDebug(bool shouldEnable)
    {
        Log("setIsDebug", shouldEnable.ToString());
    }

    public static void setCollectIMEI(bool shouldCollect)
    {
        Log("setCollectIMEI", shouldCollect.ToString());
    }

    public static void setCollectAndroidID(bool shouldCollect)
    {
        Log("setCollectAndroidID", shouldCollect.ToString());
    }

    public static void init(string devKey)
    {
        Log("init", devKey);
    }

    public static void setAppID(string appId)
    {
        Log("setAppID", appId);
    }

    public static void loadConversionData(string callbackObject)
    {
        Log("loadConversionData", callbackObject);
    }

    public static void setCurrencyCode(string currencyCode)
    {
        Log("setCurrencyCode", currencyCode);
    }

    public static void setCustomerUserID(string customerUserId)
    {
        Log("setCustomerUserID", customerUserId);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        List<string> parts = new List<string>();
        if (eventValues != null)
        {
            foreach (KeyValuePair<string, string> kv in eventValues)
            {
                parts.Add(kv.Key + "=" + kv.Value);
            }
        }
        Log("trackRichEvent", eventName + ", {" + string.Join(", ", parts) + "}");
    }
}
