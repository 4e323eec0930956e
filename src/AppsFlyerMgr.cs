/*
 * Sets up the AppsFlyer attribution plugin once and sends it in-app events: Start turns off IMEI
 * and Android ID collection, sets the key, app id and CNY currency, and asks for conversion data
 * under the object name "AppsFlyerMgr". The public Track methods each build a string-to-string
 * dictionary of parameters and pass it through the single private TrackEvent call. The lowercase
 * public methods receive results from the plugin by name and only print what they get, so this
 * object must keep those method names and that name.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerMgr : Core.MonSingleton<AppsFlyerMgr>
{
    private void Start()
    {
        // Keeps this object alive across scene loads so later Track calls and plugin callbacks
        // still have a receiver.
        DontDestroyOnLoad(this);
        //是否开启调试模式（发行版删除该功能）
        AppsFlyer.setIsDebug(true);
        //关闭IMEI收集功能
        AppsFlyer.setCollectIMEI(false);
        //关闭android ID收集功能
        AppsFlyer.setCollectAndroidID(false);

        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APPSFLYER_APP_ID");
        AppsFlyer.loadConversionData("AppsFlyerMgr");        //获取转化数据的回调方法）
        //设置货币代码
        AppsFlyer.setCurrencyCode("CNY");
    }

    /// <summary>
    /// 设置客户用户Id
    /// </summary>
    /// <param name="customerUserId"></param>
    public void SetCustomerUserId(string customerUserId)
    {
        AppsFlyer.setCustomerUserID(customerUserId);
    }

    /// <summary>
    /// 跟踪登录
    /// </summary>
    /// <param name="userId"></param>
    public void TrackLogin(string userId)
    {
        Dictionary<string, string> iosDict = new Dictionary<string, string>();
        string key = "qw_Login";
        // Dictionary.Add throws on a duplicate key; the keys here are fixed distinct literals, so
        // only the values vary and a null userId is stored as is.
        iosDict.Add("af_customer_user_id", userId);
        TrackEvent(key, iosDict);
    }

    /// <summary>
    /// 跟踪商品下单事件
    /// </summary>
    /// <param name="orderId"></param>
    /// <param name="goodId"></param>
    /// <param name="productName"></param>
    /// <param name="price"></param>
    /// <param name="userId"></param>
    public void TrackPayInfo(string orderId, string goodId, string productName, float price, string userId)
    {
        Dictionary<string, string> iosDict = new Dictionary<string, string>();
        // The good id and price are part of the event name, so each product and price pair gets
        // its own event, e.g. goodId "g1" and price 6 give "qw_Order_Item_g1_6".
        string key = string.Format("qw_Order_Item_{0}_{1}", goodId, price);
        iosDict.Add("productName", productName);
        iosDict.Add("af_content_id", goodId);
        iosDict.Add("af_currency", "CNY");
        // Order events report the amount as af_price, while purchase events report it as
        // af_revenue; the currency is the same CNY passed to setCurrencyCode in Start.
        iosDict.Add("af_price", price.ToString());
        iosDict.Add("userId", userId);
        iosDict.Add("af_order_id", orderId);
        TrackEvent(key, iosDict);
    }

    /// <summary>
    /// 跟踪商品购买完成
    /// </summary>
    /// <param name="orderId"></param>
    /// <param name="goodId"></param>
    /// <param name="productName"></param>
    /// <param name="price"></param>
    /// <param name="userId"></param>
    public void TrackPurchase(string orderId, string goodId,string productName, float price, string userId)
    {
        Dictionary<string, string> iosDict = new Dictionary<string, string>();
        // Same naming scheme as orders, e.g. "qw_Purchase_Item_g1_6", but this marks a completed
        // purchase.
        string key = string.Format("qw_Purchase_Item_{0}_{1}", goodId, price);
        iosDict.Add("productName", productName);
        iosDict.Add("af_content_id", goodId);
        iosDict.Add("af_currency", "CNY");
        iosDict.Add("af_revenue", price.ToString());
        iosDict.Add("userId", userId);
        iosDict.Add("af_order_id", orderId);
        TrackEvent(key, iosDict);
    }

    /// <summary>
    /// 跟踪事件
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="eventValue"></param>
    private void TrackEvent(string eventName, Dictionary<string, string> eventValue)
    {
        // Login, order and purchase events all reach the plugin through this one call.
        AppsFlyer.trackRichEvent(eventName, eventValue);
    }

    /// <summary>
    /// The conversion and attribution callbacks below only log their payloads; nothing else in this
    /// class reads them.
    /// </summary>
    public void didReceiveConversionData(string conversionData)
    {
        print("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);
    }

    public void didReceiveConversionDataWithError(string error)
    {
        print("AppsFlyerTrackerCallbacks:: got conversion data error = " + error);
    }

    public void didFinishValidateReceipt(string validateResult)
    {
        print("AppsFlyerTrackerCallbacks:: got didFinishValidateReceipt  = " + validateResult);
    }

    public void didFinishValidateReceiptWithError(string error)
    {
        print("AppsFlyerTrackerCallbacks:: got idFinishValidateReceiptWithError error = " + error);
    }

    public void onAppOpenAttribution(string validateResult)
    {
        print("AppsFlyerTrackerCallbacks:: got onAppOpenAttribution  = " + validateResult);
    }

    public void onAppOpenAttributionFailure(string error)
    {
        print("AppsFlyerTrackerCallbacks:: got onAppOpenAttributionFailure error = " + error);
    }

    //android
    public void onInAppBillingSuccess() {
        print("AppsFlyerTrackerCallbacks:: got onInAppBillingSuccess succcess");
    }

    /// <summary>
    /// Android billing failure only prints the error text.
    /// </summary>
    public void onInAppBillingFailure(string error) {
        print("AppsFlyerTrackerCallbacks:: got onInAppBillingFailure error = " + error);
    }
}
