/*
 * Connects the server's item and currency messages, local item events and item panels to the
 * shared item cache and GameMgr currency fields. OnInit must run first: it assigns mCache, which
 * every handler reads, and registers the handlers. Selling and giving go through Request with the
 * item id attached, so their reply handlers can reopen the right panel on failure. Buying and
 * using go through SendMsg, and their replies arrive through separate listeners. The currency
 * setters write GameMgr and send a notification carrying the old value, but only when the value
 * actually changes.
 */
using Core;
using Core.Module;
using Core.Net;
using Core.Panel;
using Core.Utils;
using Data;
using Data.CfgData.Column;
using Data.CfgData.Dao;
using Data.CfgData.Excel;
using Data.Model.Item;
using Module.Common.View;
using Module.Hint;
using Module.Item.Enum;
using Module.Item.View;
using Module.Statistics;
using Module.Warhead;
using System;
using System.Collections.Generic;
using Protocol.Attr;
using Protocol.Battle;
using Protocol.Common;
using Protocol.Item;
using UIBase.Item;
using UnityEngine;
using Helpers;
using Battle = global::Battle;

namespace Module.Item
{
  /// <summary>
  /// Item server module.
  /// </summary>
  public class ItemModule : BaseModule<ItemModule>
    {
        /// <summary>
        /// Holds the same object as AppCache.ItemCache. It is assigned only in OnInit, so every
        /// handler and public method depends on OnInit having run.
        /// </summary>
        private ItemCache mCache;  //物品缓存类
        /// <summary>
        /// Set by ReqBuyItem and read by RepBuyItemHandler, because that reply is checked only for
        /// its Result. Only the latest id is kept, so each reply is compared against the most
        /// recently sent purchase.
        /// </summary>
        private int mLastBuyItemId;

        public ItemModule()
        {
        }

        protected override bool IsGlobalModule()
        {
            return true;
        }

        protected override string GetId()
        {
            return "Item";
        }

        protected override void OnInit()
        {
            // The cache is assigned before any listener is added, so no handler can run against a
            // null mCache.
            mCache = AppCache.ItemCache;

            // 消息监听
            AddMsgListener<S2C11500>(UpdateItemHandler);//物品更新
            AddMsgListener<S2C11501>(RepBuyItemHandler);//购买物品
            AddMsgListener<S2C10211>(UseItemHandler);//使用物品
            AddMsgListener<S2C11503>(UpdateTradeRateHandler);//更新出售比例
            AddMsgListener<S2C11511>(UpdateItemCfgHandler);//更新道具配置数据
            // Delivers the display name for a uin. It answers the C2S11509 request sent by
            // ReqGiveUserName.
            AddMsgListener<S2C11509>(RevGiveUserNameHandler);
            //货币更新
            AddMsgListener<S2C11207>(RefresGoldHandler);
            AddMsgListener<S2C11208>(RefresGemHandler);
            AddMsgListener<S2C11209>(RefresDiamondHandler);

            // 事件监听
            AddEventListener("ItemEvent_GiveItem", GiveItemHandler);
            AddEventListener("ItemEvent_BuyItem", ReqBuyItemHandler);
            AddEventListener("ItemEvent_SellItem", SellItemHandler);
            // 注册界面
            ItemBinder.BindAll();
            // Each panel is registered with a key, a UI resource and the Panel layer. The Show
            // methods at the end of the class open them by panel name.
            RegisterPanel<ItemPanel>("Item.ItemPanel", "ui://1pj4gxg9cced2", LayerType.Panel);
      
            RegisterPanel<TradePanel>("Item.TradePanel", "ui://1pj4gxg9cced5", LayerType.Panel);
            RegisterPanel<WarheadTradePanel>("Item.WarheadTradePanel", "ui://1pj4gxg91116y1c", LayerType.Panel);
            RegisterPanel<ItemGivePanel>("Item.ItemGivePanel", "ui://1pj4gxg9hjrmr", LayerType.Panel);         	
			RegisterPanel<ItemGiveRecordPanel>("Item.ItemGiveRecordPanel", "ui://1pj4gxg9of7rz", LayerType.Panel);         	

            // 通知监听
            RegisterNotify("CommonNotify_UpdateSwitch", UiNotifyHandler);
            RegisterNotify("UserNotify_PhoneBindChange", UiNotifyHandler);
            RegisterNotify("UserNotify_SafePwdChange", UiNotifyHandler);
            RegisterNotify("UserNotify_ChangeRank", UiNotifyHandler);
          	
		    // 绑定UI
        }

        private void UpdateItemCfgHandler(S2C11511 msg)
        {
            // The server's trade prices overwrite fields on the ItemDao config objects in place,
            // so later reads of price, CoinType, SellCoin and SellCoinType see the server values.
            // Unknown ids are logged and skipped while the other entries are still applied. A
            // single notification goes out after the loop.
            foreach (ItemTradeConfigInfo itemCfgInfo in msg.Configs)
            {
                //算是一个容错, 应该先检查配置文件中有没有这个ID
                var itemCfg = Singleton<ItemDao>.Inst.GetCfg((int)itemCfgInfo.ItemId);
                if (itemCfg == null)
                {
                    Debug.LogError("UpdateItemCfgHandler: itemCfg == null, id=" + itemCfgInfo.ItemId);
                    continue;
                }
                itemCfg.price = (int)itemCfgInfo.BuyCost;
                itemCfg.CoinType = (CoinType)itemCfgInfo.BuyCostType;
                itemCfg.SellCoin = (int)itemCfgInfo.SellCost;
                itemCfg.SellCoinType = (CoinType)itemCfgInfo.SellCostType;
            }
            //发通知更新
            SendNotify("ItemNotify_UpdateItem");
        }

        //转增赠送用户名称
        private void RevGiveUserNameHandler(S2C11509 msg)
        {
            // The name is stored under the uin's string form, the same key RecodeUserId uses. The
            // notification carries the uin and the name so open views can update their labels.
            mCache.HistoryGiveUserVo.RecodeUserName(msg.Uin.ToString(), msg.Name);
            SendNotify("ItemNotify_UpdateUserNameMap", new object[] { msg.Uin, msg.Name });
        }

        private void UpdateTradeRateHandler(S2C11503 msg)
        {
            // The rate arrives as a whole percentage, so 85 becomes 0.85f. The float cast prevents
            // integer division, which would turn 85 / 100 into 0.
            mCache.TradeRate = msg.Rate / (float)100;
            SendNotify("ItemNotify_UpdateTradeRate");
        }

        private void SellItemHandler(CallbackVo callbackVo)
        {
            // GetParams returns an error string, and an empty string means both ints were read.
            // Otherwise no request is sent and the error is shown instead.
            var errInfo = callbackVo.GetParams<int, int>(out var id, out var count);
            C2S11505 reqMsg;
            if (string.IsNullOrEmpty(errInfo))
            {
                reqMsg = new C2S11505 {ItemId = (uint) id, Count = (uint) count};
                // The item id is passed as attached data with the request.
                Request<S2C11505>(reqMsg, this.SellItemRespHandler, id);
            }
            else
            {
                TipsHelper.ShowMsgBox("卖出物品错误:" + errInfo);
            }
        }

        private void SellItemRespHandler(S2C11505 msg, ResponseVo responseVo)
        {
            if (responseVo.HasError)
            {
                TipsHelper.ShowMsgBox("出售物品错误:" + responseVo.ErrorInfo);
            }
            else
            {
                // A Result of 0 means success. Any other code reopens the sell panel for the item,
                // if it is still cached, and shows the raw code.
                if (msg.Result == 0)
                {
                    // Trading item 1003 triggers a warhead rank refresh. The same check follows a
                    // successful give or buy.
                    if (msg.ItemId == 1003)
                    {
                        MonSingleton<WarheadModule>.Inst.ReqUpdateRanks();
                    }
                    TipsHelper.ShowMsgBox("出售成功");
                }
                else
                {
                    var itemVo = mCache.GetItemVoById((int) msg.ItemId);
                    if (itemVo != null)
                    {
                        ShowSellItemPanel(itemVo);
                    }
                    TipsHelper.ShowMsgBox("出售物品失败：" + msg.Result);
                }
            }
        }

        /// <summary>
        /// 赠送物品
        /// </summary>
        private void GiveItemHandler(CallbackVo callbackVo)
        {
            // Reads four parameters in order: target uin, item id, count and password.
            string errInfo = callbackVo.GetParams<int, int, int, string>(out var uin, out var id, out var count, out var pwd);
            if (string.IsNullOrEmpty(errInfo))
            {
                C2S11504 reqMsg = new C2S11504 { Uin=(uint)uin, ItemId=(uint)id, Count=(uint)count, Pwd=pwd };
                // The item id goes along as attached data and comes back as responseVo.AttData.
                // GiveItemRespHandler uses it to pick the item, since it reads only Result and Uin
                // from the reply message.
                Request<S2C11504>(reqMsg, this.GiveItemRespHandler, id);
            }
            else
            {
                TipsHelper.ShowMsgBox("赠送物品失败:" + errInfo);
            }
        }

        private void GiveItemRespHandler(S2C11504 msg, ResponseVo responseVo)
        {
            if (responseVo.HasError)
            {
                TipsHelper.ShowMsgBox("赠送物品失败:" + responseVo.ErrorInfo);
            }
            else
            {
                if (msg.Result == 0)
                {
                    //msg.Result表示友情点的错误码; responseVo.AttData表示物品的ID
                    if (responseVo.AttData == 1003)
                    {
                        MonSingleton<WarheadModule>.Inst.ReqUpdateRanks();
                    }
                    TipsHelper.ShowMsgBox("赠送物品成功");
                    // The recipient is added to the give history only after a successful give.
                    mCache.HistoryGiveUserVo.RecodeUserId(msg.Uin.ToString());
                }
                else
                {
                    var itemVo = mCache.GetItemVoById((int)responseVo.AttData);
                    if (itemVo != null)
                    {
                        ShowGiveItemPanel(itemVo, 1);
                    }
                    // The helper gets the reply, its result code, the cached item and the item's
                    // current count, which is 0 when the item is not cached, to build the error
                    // text.
                    TipsHelper.ShowMsgBox("赠送物品失败:" + ItemGiftResultHelper.GetErrInfo(msg, msg.Result, itemVo, itemVo != null ? itemVo.Count : 0));
                }
            }
        }

        private void UseItemHandler(S2C10211 revMsg)
        {
            // S2C10211 arrives for any player's item use. If the user's hero isn't found, the
            // method returns before any sound, count or cooldown work, even for the local user.
            Hero hero = global::Battle.GetInstance().GetHero(revMsg.Uin);

            var revUserIsSelf = revMsg.Uin == GameMgr.userID;
            if (hero == null)
                return;

            // AddBuffs items apply their Params to the hero immediately. The use sound plays at
            // volume 1 for the local user and 0.5 for other players.
            var cfg = Singleton<ItemDao>.Inst.GetCfg(revMsg.ItemId);
            if (cfg != null)
            {
                //如果物品类型为triggerType都不需要驱动马上自动触发是不会发驱动协议的,则播声音特殊处理
                if (cfg.triggerType == (int) TriggerType.AddBuffs)
                {
                    hero.AddBuffs(cfg.Params);   
                }
                //播放使用的声音
                AudioMgr.GetInstance().PlaySound(cfg.sound, false, true, !revUserIsSelf ? 0.5f : 1);
            }
            // Only the local user's own use changes the cached count and cooldowns.
            if (!revUserIsSelf)
                return;
            //更新物品数量
            mCache.UpdateItemByCount(revMsg.ItemId, revMsg.Count);    
            //修改物品冷却标志
            var itemVo = mCache.GetItemVoById(revMsg.ItemId);
            if (itemVo == null)
            {
                Debug.LogError("物品不存在:" + revMsg.ItemId);
                return;
            }

            // A global-cooldown item starts the cooldown on every entry in mCache.Skills, walking
            // the list from the end. Otherwise only this item's cooldown starts.
            if (itemVo.IsGlobalCd)
            {
                //共享全局cd
                var skillList = mCache.Skills;
                for (var i = skillList.Count - 1; i > -1; i--)
                    skillList[i].CdStart(0);
            }
            else
            { 
                itemVo.CdStart(0);
            }
        }
        
        /// <summary>
        /// 物品更新处理
        /// </summary>
        /// <param name="msg">更新物品消息体</param>
        private void UpdateItemHandler(S2C11500 msg)
        {
            // Updates the cache before notifying, so listeners read the new counts.
            mCache.UpdateItemsByMsg(msg.Items);
            SendNotify("ItemNotify_UpdateItem");
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// 刷新钻石事件
        /// </summary>
        private void RefresDiamondHandler(S2C11209 msg)
        {
            this.SetDiamond(msg.Diamond);
        }

        /// <summary>
        /// 刷新勋章事件
        /// </summary>
        private void RefresGemHandler(S2C11208 msg)
        {
            // No event name is passed, so SetGem records no statistics for server gem updates.
            this.SetGem(msg.Gem);
        }

        /// <summary>
        /// 刷新金币事件
        /// </summary>
        private void RefresGoldHandler(S2C11207 msg)
        {
            // Passing an event name makes SetGold record the change in statistics.
            this.SetGold(msg.Gold, "更新金币");
        }

        /// <summary>
        /// 请求购买物品事件
        /// </summary>
        private void ReqBuyItemHandler(CallbackVo obj)
        {
            // Unpacks the item id and count and forwards them to ReqBuyItem.
            obj.GetParams<int , int>(out var id, out var buyCount);
            ReqBuyItem(id, buyCount);
        }

        /// <summary>
        /// 请求购买物品
        /// </summary>
        private void ReqBuyItem(int id, int buyCount)
        {
            // The request is sent without waiting for a reply. The result comes back through the
            // S2C11501 listener and RepBuyItemHandler.
            var reqMsg = new C2S11501();
            reqMsg.Id = (uint) id;
            reqMsg.Count = (uint)buyCount;
            SendMsg(reqMsg);
            mLastBuyItemId = id;
        }

        private void RepBuyItemHandler(S2C11501 obj)
        {
            // Success shows a short pop tip, while failure shows a message box with the raw result
            // code.
            if (obj.Result == 0)
            {
                if (mLastBuyItemId == 1003)
                {
                    MonSingleton<WarheadModule>.Inst.ReqUpdateRanks();
                }
                Helpers.TipsHelper.PopTips("购买物品成功！");
            }
            else
            {
                TipsHelper.ShowMsgBox("购买失败, 原因：" + obj.Result);
            }
        }

        public void ReqTradeRate()
        {
            // The reply arrives in UpdateTradeRateHandler, which updates mCache.TradeRate.
            var msg = new C2S11503();
            SendMsg(msg);
        }

        /// <summary>
        /// Returns true only when a name request was sent. For example, "abc" logs and returns
        /// false. "15000" falls in the 10001–19999 range, so it sends no request, notifies
        /// listeners with an empty name and returns false. "20000" sends C2S11509 and returns true.
        /// </summary>
        public bool ReqGiveUserName(string userId)
        {
            uint uin;
            if (uint.TryParse(userId, out uin))
            {
                if (uin < 10001 || uin > 19999)
                {
                    var msg = new C2S11509();
                    msg.Uin = uin;
                    SendMsg(msg);
                    return true;
                }
                SendNotify("ItemNotify_UpdateUserNameMap", new object[] { uin, string.Empty });
                return false;
            }
            Debug.Log("玩家ID异常:" + userId);
            return false;
        }

        /// <summary>
        /// Does nothing when the value is unchanged. Statistics are recorded before GameMgr.gold
        /// changes, so they get both the old and the new value. The room id is filled in only while
        /// Endless_UI exists. The notification carries the old gold, and the new value is in
        /// GameMgr.gold.
        /// </summary>
        public void SetGold(int value, string recordEventName = null)
        {            
            if (GameMgr.gold != value)
            {
                if (recordEventName != null)
                {
                    var roomId = MonSingleton<Endless_UI>.IsExist() ? GameMgr.curRoom.ToString() : string.Empty;
                    MonSingleton<Module.Statistics.StatisticsModule>.Inst.UpdateCoin(recordEventName,
                        "金币",
                        GameMgr.gold, value, roomId);
                }
                var oldGold = GameMgr.gold;
                GameMgr.gold = value;
                SendNotify("ItemNotify_UpdateGold", oldGold);
            }
        }

        /// <summary>
        /// Follows the same steps as SetGold, applied to GameMgr.gem and its own notification name.
        /// </summary>
        public void SetGem(int value, string recordEventName = null)
        {
            if (GameMgr.gem != value)
            {
                if (recordEventName != null)
                {               
                    var roomId = MonSingleton<Endless_UI>.IsExist() ? GameMgr.curRoom.ToString() : string.Empty;
                    MonSingleton<Module.Statistics.StatisticsModule>.Inst.UpdateCoin(recordEventName,
                        "奖章",
                        GameMgr.gem, value, roomId);
                }
                var oldGem = GameMgr.gem;
                GameMgr.gem = value;
                SendNotify("ItamNotify_UpdateGem", oldGem);        
            }
        }

        /// <summary>
        /// Unlike gold and gem, diamond changes are never recorded in statistics.
        /// </summary>
        public void SetDiamond(int value)
        {
            if (GameMgr.diamond != value)
            {
                var oldDiamond = GameMgr.diamond;
                GameMgr.diamond = value;
                SendNotify("ItemNotify_UpdateDiamond", oldDiamond);
            }
        }

        /// <summary>
        /// 根据msg中返回的物品数据更新物品
        /// </summary>
        public void UpdateItemsByMsg(List<ItemInfo> items)
        {
            // Does the same work as UpdateItemHandler, for callers that already hold item data.
            mCache.UpdateItemsByMsg(items);
            SendNotify("ItemNotify_UpdateItem");
        }

        /// <summary>
        /// 使用物品(战斗中)
        /// </summary>
        public int UseItem(int itemId)
        {
            // Return codes: -1 for a missing item or an empty stack, -2 while the item is in
            // cooldown, and 0 once a use request is sent. The count and cooldown change later,
            // when S2C10211 returns.
            ItemVo item = mCache.GetItemVoById(itemId);
            if (item == null)
            {
                Debug.LogError("物品不存在:" + itemId);
                return -1;
            }
            else if (item.InCd)
            {
                return -2;
            }
            else if (item.Count < 1)
            {
                // An empty stack starts the purchase flow with the default prompt, but the caller
                // still gets -1.
                BuyItem(item);
                return -1;
            }
            else
            {
                C2S10211 reqMsg = new C2S10211();
                reqMsg.ItemId = itemId;
                SendMsg(reqMsg);
                return 0;
            }
        }

        /// <summary>
        /// 道具界面
        /// </summary>
        public void ShowItemPanel(int selectItemId = -1)
        {
            // A selectItemId of -1 is passed when the caller chooses no item.
            OpenPanel("ItemPanel", selectItemId);
        }

        /// <summary>
        /// 展示购买界面
        /// </summary>
        public void ShowBuyItemPanel(ItemVo itemVo)
        {
            // Buying and selling share TradePanel; the only difference is the boolean, false here
            // and true in ShowSellItemPanel.
            OpenPanel("TradePanel", itemVo, false);
        }

        public void BuyItem(ItemVo itemVo, string msg = "{0}已经耗尽，是否使用{1}购买", int checkId=0)
        {
            // When the item can't be bought, a shortage tip for the item's coin type is shown
            // instead.
            if (!itemVo.CanBuy)
            {
                MonSingleton<HintModule>.Inst.ShowGoldShortageTipsPanel(itemVo.Cfg.CoinType);
                return;
            }
            // Each checkId has its own preference key, so checkId 0 uses "BuyItemConfirmNo0". A
            // stored 1 means the user chose to skip the prompt, and one unit is bought at once.
            string checkKey = "BuyItemConfirmNo" + checkId;
            bool check = PlayerPrefs.GetInt(checkKey, 0) == 1;
            if (check)
            {
                ReqBuyItem(itemVo.Id, 1);
            }
            else
            {
                // In the prompt text, {0} becomes the item name and {1} the coin name. The item
                // and the key are passed to the message box as data for ConfirmBuyItemHandler.
                msg = string.Format(msg, itemVo.Cfg.name, itemVo.Cfg.CoinName);
                TipsHelper.ShowMsgBox2(msg, "提示", ConfirmBuyItemHandler, MsgBox.Button.OkCancel, "购买", "取消", true, itemVo, checkKey);
            }
        }

        private void ConfirmBuyItemHandler(MsgBox msgBox)
        {
            // Cancel leaves the stored preference unchanged, so the prompt appears again next
            // time.
            if (msgBox.ClickButton == MsgBox.Button.Cancel)
            {
                return;
            }
            // The data is expected as an array holding the ItemVo and then the preference key.
            // ErrCode 1 means the data is not an array, 2 means no item at index 0, and 3 means no
            // key at index 1.
            if (msgBox.data is object[] param)
            {
                string errInfo = string.Empty;
                var itemVo = param.TryGetParam<ItemVo>(0, ref errInfo, null);
                if (itemVo != null)
                {
                    var checkKey = param.TryGetParam<string>(1, ref errInfo, null);
                    if (checkKey != null)
                    {
                        // A ticked checkbox saves 1 under the key, so later BuyItem calls with the
                        // same checkId skip the prompt.
                        if (msgBox.Selected)
                        {
                            PlayerPrefs.SetInt(checkKey, 1);
                        }
                        ReqBuyItem(itemVo.Id, 1);
                        return;
                    }
                    Helpers.TipsHelper.PopTips("购买失败(ErrCode=3)");
                    return;
                }
                Helpers.TipsHelper.PopTips("购买失败(ErrCode=2)");
            }
            else
            {
                Helpers.TipsHelper.PopTips("购买失败(ErrCode=1)");
            }
        }

        public void ShowSellItemPanel(ItemVo itemVo)
        {
            OpenPanel("TradePanel", itemVo,true);
        }

        //显示赠送界面
        public void ShowGiveItemPanel(ItemVo itemVo, int count = 1)
        {
            // GiveItemRespHandler reopens this panel with a count of 1 after a failed give.
            OpenPanel("ItemGivePanel", itemVo, count);
        }

        //显示赠送记录界面
        public void ShowGiveRecordPanel()
        {
            // The record panel takes no data.
            OpenPanel("ItemGiveRecordPanel", null);
        }

        public void ShowWarheadTradePanel()
        {
            // The warhead trade panel is opened with no data.
            OpenPanel("WarheadTradePanel", null);
        }
    }
}
