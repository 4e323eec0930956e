using Core;
using UnityEngine;
using System.Collections.Generic;
using TDGA;
namespace Module.Statistics
{
    public class StatisticsModule : MonSingleton<StatisticsModule>
    {
        /// <summary>
        /// 数数打点
        /// </summary>
        private void Start()
        {
            //为了保持这个脚本 gameObject 始终在 Hierarchy 面板中可见，
            //以便当应用切换到后台时系统能够确保 SDK 正常运营。
            DontDestroyOnLoad(this);

            //1.初始化
            InitSDK();

        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitSDK()
        {
            //1.初始化SDK
            DCAgent.setVersion("2.0.5976");
            DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_APP_ID", MonSingleton<QWNetTools>.Inst.GetChannel("LOGIN_CHANNEL"));
            //2.初始化TDGA
            TalkingDataSdk.Instance.TDS_OnInit();
        }
        /// <summary>
        /// 登录SDK(至登陆界面)
        /// </summary>
        /// <param name="uid"></param>
        public void LoginSdk(string uid)
        {
            DCAccount.login(uid);
        }

        /// <summary>
        /// 新建角色(创建角色界面)
        /// </summary>
        /// <param name="uid"></param>
        public void CreateNewRole(string uid)
        {
            TalkingDataSdk.Instance.TDS_OnCreateNewRole(uid);
        }

        
        /// <summary>
        /// 退出登录
        /// </summary>
        public void LogoutSdk()
        {
            DCAccount.logout();
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public void ExitGame()
        {
            DCAgent.onKillProcessOrExit();
        }

        /// <summary>
        ///  账号附加属性
        /// </summary>
        /// <param name="level">玩家等级，默认 -1</param>
        /// <param name="login_type">账号登录类型</param>
        /// <param name="gender">账号性别</param>
        /// <param name="age">账号年龄，默认 -1</param>
        public void SetUserInfo(int level = -1, int login_type = 0, int gender = 0, int age = -1)
        {
            DCAccount.setAge(age);
            DCAccount.setGender((DCGender)gender);
            DCAccount.setAccountType((DCAccountType)login_type);
            DCAccount.setLevel(level);
        }

        /// <summary>
        /// 玩家升级
        /// </summary>
        /// <param name="beforeLvl">变化前等级</param>
        /// <param name="curLevel">变化后等级</param>
        public void UpdateUserLevel(int beforeLvl, int curLevel)
        {
            int change = curLevel - beforeLvl;
            if (change > 0)
                DCAccount.setLevel(curLevel);
        }

        // 【levelId】关卡名称
        #region 关卡开始
        /// <param name="roomName"></param>
        public void EnterLevel(string roomName)
        {
            DCLevels.begin(roomName);
        }
        #endregion

        #region 关卡结束
        /// <param name="roomName"></param>
        /// <param name="success"></param>
        public void ExitLevel(string roomName, bool success = true, string reason = "")
        {
            if (success)
                DCLevels.complete(roomName);
            else
                DCLevels.fail(roomName, reason);
        }
        #endregion

        #region 任务开始
        /// <summary>
        /// 任务开始
        /// </summary>
        /// <param name="taskId">任务参数</param>
        /// <param name="type">任务类型，成就/主线/支线/日常/活动/新手</param>
        public void StartTast(string taskId, int type = 6)
        {
            DCTask.begin(taskId, (DCTaskType)type);
        }

        /// <summary>
        /// 任务结束
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="success">成功、失败</param>
        public void EndTast(string taskId, bool success = true, string reason = "")
        {
            if (success)
                DCTask.complete(taskId);
            else
                DCTask.fail(taskId, reason);
        }

        #endregion

        #region 道具

        /// <summary>
        /// 购买道具
        /// </summary>
        /// <param name="itemId">道具 ID</param>
        /// <param name="itemType">道具类型</param>
        /// <param name="itemCount">数量</param>
        /// <param name="vituralCurrency">货币流动</param>
        /// <param name="currencyType">虚拟货币类型</param>
        /// <param name="consumePoint">消费原因</param>
        public void BuyItem(string itemId, string itemType, int itemCount,
            int vituralCurrency, string currencyType, string consumePoint, string levelId = "")
        {
            if (string.IsNullOrEmpty(levelId))
                DCItem.buy(itemId, itemType, itemCount, vituralCurrency, currencyType, consumePoint);
            else
                DCItem.buyInLevel(itemId, itemType, itemCount,
                    vituralCurrency, currencyType, consumePoint, levelId);
        }

        /// <summary>
        /// 获得道具
        /// </summary>
        /// <param name="itemId">道具 ID</param>
        /// <param name="itemType">道具类型</param>
        /// <param name="itemCnt">道具数量</param>
        /// <param name="reason">来源途径</param>
        /// <param name="levelId">使用全局/关卡</param>
        public void GainItem(string itemId, string itemType, int itemCnt, string reason, string levelId = "")
        {
            if (string.IsNullOrEmpty(levelId))
                DCItem.get(itemId, itemType, itemCnt, reason);
            else
                DCItem.getInLevel(itemId, itemType, itemCnt, reason, levelId);
        }

        /// <summary>
        /// 消耗道具
        /// </summary>
        /// <param name="itemId">道具 ID</param>
        /// <param name="itemType">道具类型</param>
        /// <param name="itemCnt">道具数量</param>
        /// <param name="reason">消费点</param>
        /// <param name="levelId">使用全局/关卡</param>
        public void ConsumeItem(string itemId, string itemType, int itemCnt, string reason, string levelId = "")
        {
            if (string.IsNullOrEmpty(levelId))
                DCItem.consume(itemId, itemType, itemCnt, reason);
            else
                DCItem.consumeInLevel(itemId, itemType, itemCnt, reason, levelId);
        }

        #endregion


        #region 货币

        /// <summary>
        /// 更新货币数值
        /// </summary>
        /// <param name="coinNum"></param>
        /// <param name="coinType"></param>
        public void SetCoinNum(long coinNum, string coinType)
        {
            DCCoin.setCoinNum(coinNum, coinType);
        }

        /// <summary>
        /// 测量金额变化
        /// </summary>
        /// <param name="reason">原因</param>
        /// <param name="coinType">类型</param>
        /// <param name="beforeCount">更新前金额</param>
        /// <param name="curCount">更新后金额</param>
        /// <param name="levelId">关卡名</param>
        public void UpdateCoin(string reason, string coinType, long beforeCount, long curCount, string levelId = "")
        {
            long value = curCount - beforeCount;
            if (value > 0)
            {
                if (string.IsNullOrEmpty(levelId))
                    DCCoin.gain(reason + "-获得", coinType, value, curCount);
                else
                    DCCoin.gainInLevel(reason + "-获得", coinType, value, curCount, levelId);
            }
            else if (value < 0)
            {
                if (string.IsNullOrEmpty(levelId))
                    DCCoin.lost(reason + "-消耗", coinType, -value, curCount);
                else
                    DCCoin.lostInLevel(reason + "-消耗", coinType, -value, curCount, levelId);
            }
        }

        /// <summary>
        /// 货币获得
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="coinType"></param>
        /// <param name="add"></param>
        /// <param name="total"></param>
        public void GainCoin(string reason, string coinType, long add, long total)
        {
            DCCoin.gain(reason + "-获得", coinType, add, total);
        }

        #endregion


        #region 付费
        /// <summary>
        /// 充值成功
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="iapId"></param>
        /// <param name="currencyAmount"></param>
        /// <param name="currencyType"></param>
        /// <param name="paymentType"></param>
        /// <param name="levelId"></param>
        public void Payment(string orderId, string iapId, double currencyAmount,
            string currencyType, string paymentType, string levelId = "")
        {
            if (string.IsNullOrEmpty(levelId))
                DCVirtualCurrency.paymentSuccess(orderId, iapId, currencyAmount, currencyType, paymentType);
            else
                DCVirtualCurrency.paymentSuccessInLevel(orderId, iapId, currencyAmount,
                    currencyType, paymentType, levelId);

            TalkingDataSdk.Instance.TDS_OnPay(orderId, (int)currencyAmount, currencyAmount.ToString(), paymentType);

            TalkingDataSdk.Instance.OnPaySuccess();
        }

        /// <summary>
        /// 充值失败
        /// </summary>
        public void PaymentFailed()
        {
            TalkingDataSdk.Instance.OnPayFailed();
        }
        #endregion


        #region 行为

        /// <summary>
        /// 绑定手机
        /// </summary>
        public void OnBindPhoneSuccess()
        {
            TalkingDataSdk.Instance.OnBindPhone();
        }
        #endregion

        #region 自定义事件

        /// <summary>
        /// 自定义，简单事件（无属性）
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="dic"></param>
        public void CustomEvent(string eventName, Dictionary<string, string> dic = null)
        {
            if (dic == null)
                DCEvent.onEvent(eventName);
            else
                DCEvent.onEvent(eventName, dic);
        }


        /// <summary>
        /// 自定义，触发型事件，开始计数
        /// </summary>
        /// <param name="eventName"></param>
        /// <param name="dic"></param>
        public void CustomEventBegin(string eventName, Dictionary<string, string> dic = null)
        {
            if (dic == null)
                DCEvent.onEventBegin(eventName);
            else
                DCEvent.onEventBegin(eventName, dic);
        }

        /// <summary>
        /// 自定义，触发型事件，结束计数
        /// </summary>
        /// <param name="eventName"></param>
        public void CustomEventEnd(string eventName)
        {
            DCEvent.onEventEnd(eventName);
        }
        #endregion

    }
}
