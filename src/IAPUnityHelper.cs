/*
 * Drives an in-app recharge flow through HTTP requests, server replies and native store callbacks.
 * AppleRecharge remembers the item id and posts a recharge request in a coroutine. On a "0" result
 * it keeps the returned order id and asks GlobalClient to buy gold for that item. Receipt strings
 * from the store are split into order, product, goods and receipt fields by
 * VerifyProductReceiptData and AppleConfirm, then posted to a confirm URL. Most failure and finish
 * paths end in BuyAfterProcess, which turns the buy button back on.
 */
using System;
using System.Collections;
using AssetBundles;
using Core;
using Core.Event;
using Game.Util;
using Helpers;
using Managers;
using Protocol.Login;
using SimpleJSON;
using UnityEngine;

public class IAPUnityHelper : MonSingleton<IAPUnityHelper>
{
	/// <summary>
	/// Members take the default values 0 to 6 in declaration order, so a server Result of 3 casts
	/// to CountLimit.
	/// </summary>
	private enum eReqRechargeResult
	{
		eReqRechargeResult_OK,
		eReqRechargeResult_FrequencyLimit1,
		eReqRechargeResult_FrequencyLimit2,
		eReqRechargeResult_CountLimit,
		eReqRechargeResult_MoneyLimit,
		eReqRechargeResult_IllegalUser,
		eReqRechargeResult_SysErr
	}

	private static string RechargeIp = "http://192.168.2.175:8080";

	private static string AppleRechargeUrl = "/applerecharge.aspx?uin={0}&goodsid={1}&amount={2}";

	private static string AppleConfirmUrl = "/applepayconfirm.aspx?uin={0}&orderid={1}&goodid={2}&receiptid={3}&clientip={4}&devid={5}";

	/// <summary>
	/// Filled from the ErrMsg field of a successful recharge reply, which carries the order id.
	/// </summary>
	private string mOrderId;

	/// <summary>
	/// Kept so the coroutine can pass the same item id to BuyGold once the request returns.
	/// </summary>
	private int mDataId;

	/// <summary>
	/// Holds the first '#' field of the receipt data, which becomes the third confirm URL argument.
	/// </summary>
	private string mGoodid;

	private readonly string LoseOrderKey;

	private bool mRestoreOrder;

    void Awake()
    {
		// At startup the confirm template is passed through NetMgr.GetApiUrl, but the recharge
		// template is left as written.
		AppleConfirmUrl = NetMgr.GetApiUrl(AppleConfirmUrl, false);
		Init();
	}

    void Init()
    {
    }

    public void StartBuyProduct(string productId)
    {
       
    }

    /// <summary>
    /// Each native callback follows the same pattern: text containing "cancel" is replaced by a
    /// fixed cancel-payment message, shown as a tip, and the buy button is re-enabled.
    /// </summary>
    void PreBuyProductFailed(string productInfo)
    {
		Debug.Log("苹果回调PreBuyProductFailed:" + productInfo);
		if (productInfo.Contains("cancel"))
		{
			productInfo = "取消支付";
		}
		TipsHelper.PopTips(productInfo);
		BuyAfterProcess();
		Debug.Log("结束回调PreBuyProductFailed:" + productInfo);
	}

	void BuyProductSuccess(string productInfo)
	{
		Debug.Log("苹果回调BuyProductSuccess:" + productInfo);
		if (productInfo.Contains("cancel"))
		{
			productInfo = "取消支付";
		}
		TipsHelper.PopTips(productInfo);
		BuyAfterProcess();

		Debug.Log("结束回调BuyProductSuccess:" + productInfo);
	}

	void BuyProudctFailed(string transactionIdentifier)
    {
		Debug.Log("苹果回调BuyProudctFailed:" + transactionIdentifier);

        if (transactionIdentifier.Contains("cancel"))
        {
            transactionIdentifier = "取消支付";
        }
        TipsHelper.PopTips(transactionIdentifier);
		BuyAfterProcess();

		Debug.Log("结束回调BuyProudctFailed:" + transactionIdentifier);
	}

	/// <summary>
	/// Null, empty or "nil" input is ignored; otherwise "ord#prod|good#rcpt#body" becomes
	/// AppleConfirm("ord#prod", "good#rcpt#body").
	/// </summary>
	void VerifyProductReceiptData(string receiptData)
	{
		if (!string.IsNullOrEmpty(receiptData))
        {
			if (receiptData.Contains("nil"))
            {
				return;
            }
            else
            {
				var detail = receiptData.Split('|');
				AppleConfirm(detail[0], detail[1]);
            }
		}
	}

	public void CompletedSKPaymentTransaction(string identifier)
    {
        
	}

	/// <summary>
	/// The amount argument is always 1, so dataId 5 for user 100 gives
	/// "/applerecharge.aspx?uin=100&amp;goodsid=5&amp;amount=1".
	/// </summary>
	public void AppleRecharge(int dataId, int param = -1)
	{
		mDataId = dataId;
		WWWForm wForm = new WWWForm();

		wForm.AddField("int", 1);

		string url = string.Format(AppleRechargeUrl, GameMgr.userID, dataId, 1);
        StartCoroutine(AppleRechargeSendPost(url, wForm));
	}

	void IappPayHandler(Protocol.Shop.S2C10614 msg, Core.Net.ResponseVo responseVo)
	{
		IappPayHandler(msg);
	}

	void AppleRechargeHandler(Protocol.Shop.S2C10611 msg, Core.Net.ResponseVo responseVo)
	{
		string errContent = string.Empty;
		// Returns on a transport error before the result code is read.
		if (responseVo.HasError)
		{
			TipsHelper.PopTips("支付异常:" + responseVo.ErrorInfo);
			return;
		}

		// An OK result leaves errContent empty, so only the failure codes re-enable the button and
		// show the box.
		var result = (eReqRechargeResult)msg.Result;
		switch (result)
		{
            case eReqRechargeResult.eReqRechargeResult_FrequencyLimit1:
			    errContent = "您该档次再次充值需要间隔30分钟，由此给您带来的不便，敬请谅解，如需帮忙请在游戏中联系在线客服，感谢您对游戏的支持。";
			    break;
            case eReqRechargeResult.eReqRechargeResult_FrequencyLimit2:
			    errContent = "您该档次再次充值需要间隔120分钟，由此给您带来的不便，敬请谅解，如需帮忙请在游戏中联系在线客服，感谢您对游戏的支持。";
			    break;
            case eReqRechargeResult.eReqRechargeResult_CountLimit:
			    errContent = "今日己达充值次数上限，继续充值可能会出现金币无法及时到帐情况，您可以在游戏中联系在线客服帮忙，感谢您对游戏的支持。";
			    break;
            case eReqRechargeResult.eReqRechargeResult_MoneyLimit:
			    errContent = "今日己经达充值上限，继续充值可能会出现金币无法及时到帐情况，您可以在游戏中联系在线客服帮忙，感谢您对游戏的支持。";
			    break;
            case eReqRechargeResult.eReqRechargeResult_IllegalUser:
			    errContent = "您的支付触发恶意交易频率限制，购买内容无法到账，若有疑问，请您联系游戏中的在线客服按照指引提交申诉材料。";
			    break;
            case eReqRechargeResult.eReqRechargeResult_OK:
			    StartBuyProduct(msg.OrderId, msg.GoodsId);
			    break;
            case eReqRechargeResult.eReqRechargeResult_SysErr:
			    errContent = "系统错误";
			    break;
		}

		if (!string.IsNullOrEmpty(errContent))
		{
			BuyAfterProcess();
			TipsHelper.PopBox("提示", errContent);
		}
	}

	private void StartBuyProduct(string orderId, int goodsId)
    {
       
	}

    /// <summary>
    /// On result 0, OrderId is used as a URL and opened in the web view; an empty one opens
    /// nothing.
    /// </summary>
    public void IappPayHandler(Protocol.Shop.S2C10614 msg)
    {
		if (msg == null)
			return;

        int result = -1;
        string openUrl = string.Empty;
        if (msg != null)
        {
            result = msg.Result;
            openUrl = msg.OrderId;
        }
        if (result == 0)
        {
			if (!string.IsNullOrEmpty(openUrl))
			{
				MonSingleton<WebViewBehavior>.Inst.LoadIappPay(openUrl);
			}
        }

    }


    /// <summary>
    /// The yield suspends the coroutine until the request finishes, and the error and text fields
    /// are read only after that.
    /// </summary>
    IEnumerator AppleRechargeSendPost(string _url, WWWForm _wForm)
    {
        // 提交WWWForm表单
        WWW www = new WWW(_url, _wForm);
        yield return www;

        if (www.error == null)
        {
            Debug.Log(www.text);
            var json = JSON.Parse(www.text);
            string result = (string)json["Result"];

            // The server's Result is compared as the string "0", not as a number.
            if (result.Equals("0"))
            {
                mOrderId = (string)json["ErrMsg"];
                Singleton<GlobalClient>.Inst.BuyGold(mDataId);
            }
            else
            {
                TipsHelper.PopTips(www.error + ",错误码:[" + result + "]," + (string)json["ErrMsg"]);
                BuyAfterProcess();
            }
        }
        else
        {
            TipsHelper.PopTips(www.error);
			BuyAfterProcess();
        }
    }


	/// <summary>
	/// Expects "orderId#productIdentifier" and "goodId#receiptId#receiptBody"; fewer fields throw
	/// when the array is indexed.
	/// </summary>
	public void AppleConfirm(string infostr, string data)
	{
		var str = infostr.Split('#');
		var orderId = str[0];
		var productIdentifier = str[1];

		var rstr = data.Split('#');
		mGoodid = rstr[0];
		string receiptId = rstr[1];
		string bstr = rstr[2];

		WWWForm wForm = new WWWForm();
		wForm.AddField("receipt-data", bstr);;

		// The placeholders are filled in this order: order id, product identifier, goods id,
		// receipt id, local IP and device id.
		var url = string.Format(AppleConfirmUrl, orderId, productIdentifier, mGoodid, receiptId, Helpers.NetworkHelper.GetIpAddress(), DeviceIdMgr.GetDeviceId());
		StartCoroutine(SendPost(url, wForm, receiptId));
	}


	/// <summary>
	/// The button is re-enabled before the result is checked; a user id of zero or less hides both
	/// tips, and mRestoreOrder hides only the success tip.
	/// </summary>
	void AppleConfirmHandler(Protocol.Shop.S2C10612 msg, Core.Net.ResponseVo rsp)
	{
		BuyAfterProcess();
		if (msg.Result == 0)
		{
			if (GameMgr.userID <= 0)
				return;
			if (!mRestoreOrder)
			{
				TipsHelper.PopTips("购买成功");
			}
		}
		else
		{
			if (GameMgr.userID > 0)
			{
				TipsHelper.PopTips("购买失败，请稍后再试");
			}
		}
	}

	/// <summary>
	/// A transport error is shown as a tip, and the button is re-enabled on both branches once the
	/// request completes.
	/// </summary>
	IEnumerator SendPost(string _url, WWWForm _wForm, string receiptid)
    {
        // 提交WWWForm表单
        WWW www = new WWW(_url, _wForm);
        yield return www;

        if (www.error == null)
        {
            Debug.Log(www.text);
            var json = JSON.Parse(www.text);
            string result = (string)json["Result"];
        }
        else
        {
            TipsHelper.PopTips(www.error);
		}
		BuyAfterProcess();
    }

    /// <summary>
    /// This is the one place the buy button is turned back on.
    /// </summary>
    void BuyAfterProcess()
    {
		MonSingleton<Module.Buy.BuyModule>.Inst.SetBuyBtnEnabled(true);
    }
}
