/*
 * A FairyGUI panel for giving one item to another player by typing or picking their numeric ID.
 * OnOpen takes the item and an optional starting count, subscribes to events, fills the widgets
 * and asks the server for the current trade rate; OnClose removes the same subscriptions. The
 * recipient's name is resolved from the player's own ID, from the gift history cache, or by a
 * server request whose reply comes back through the name-map event. The gift price and tax are
 * recomputed from the count and the cached rate. Pressing give runs a chain of checks, then shows
 * a confirmation box, and only a confirmed Ok dispatches the give event and closes the panel.
 */
using Core.Module;
using Core.Utils;
using Data;
using Data.Model.Item;
using FairyGUI;
using FairyGUI.Scripts.Extend;
using Helpers;
using Models;
using Module.Common.View;
using Module.Mall.Model;
using Module.RoleInfo;
using System;
using UIBase.Item;
using UnityEngine;
namespace Module.Item.View
{
    public class ItemGivePanel : UIBaseItemGivePanel
    {
        /// <summary>
        /// 缓存
        /// </summary>
        private ItemCache mCache;
        /// <summary>
        /// 物品信息
        /// </summary>
        private ItemVo    mItemVo;
        /// <summary>
        /// 数量输入
        /// </summary>
        private NumericUpDown mGiveNum;
        /// <summary>
        /// 对方ID
        /// </summary>
        private GComboBox mGiveUserId;
        /// <summary>
        /// Editable title inside the ID combo box; its text is the recipient ID read by every
        /// check, name lookup and the final give event.
        /// </summary>
        private GTextInput mGiveUserIdTxt;

        /// <summary>
        /// Wraps the count widget and locates the text input named title inside the ID combo box;
        /// the cast and asTextInput assume that widget layout.
        /// </summary>
        protected override void OnInit()
        {          
            mGiveNum = new NumericUpDown(m_giveNum);
            mGiveUserId = m_cbGiveUserId as GComboBox;
            mGiveUserIdTxt = mGiveUserId.GetChild("title").asTextInput;
            mGiveUserIdTxt.promptText = "[color=#666666]请输入对方ID[/color]";
            mCache = AppCache.ItemCache;
        }

        /// <summary>
        /// paramList[0] must be an ItemVo or the panel refuses to open, returning false before any
        /// listener is attached; paramList[1] is the starting count and defaults to 1.
        /// </summary>
        public override bool OnOpen(params object[] paramList)
        {
            string errorMsg = string.Empty;
            mItemVo = ParamsHelper.TryGetParam(paramList, 0, ref errorMsg, (ItemVo)null);
            if (mItemVo == null)
            {
                Debug.LogError("mItemVo == null");
                return false;
            }

            //监听
            mOwner.AddEventListener("ItemNotify_UpdateTradeRate", UpdateTradeRateHandler);
            // Each listener added in this block has a matching removal in OnClose, so adding one
            // here needs its removal there too or the handler stays attached after the panel
            // closes.
            mOwner.AddEventListener("ItemNotify_UpdateUserNameMap", UpdateUserNameMapHandler);
            mOwner.AddEventListener("UserNotify_PhoneBindChange", PhoneBindChangeHandler);
            mOwner.AddEventListener("UserNotify_SafePwdChange", SafePwdChangeHandler);
            mOwner.AddEventListener("CommonNotify_UpdateSwitch", UpdateSwitchHandler);
            m_btnMaxNum.onClick.Add(SetMaxCount);
            mGiveNum.OnChange.Add(UpdatePrice);
            //赠送
            m_btnGive.onClick.Add(OnGiveHandler);
            mGiveUserId.onChanged.Add(UserIdChange);
            mGiveUserIdTxt.onFocusOut.Add(UserIdChange);
            m_btnGoSetup.onClick.Add(GoSetupPanleHandler);
            int number = ParamsHelper.TryGetParam(paramList, 1, ref errorMsg, 1);

            m_txtItemName.text = mItemVo.Cfg.name;
            m_iconItem.url = ItemHelper.GetUiIconUrl(mItemVo.Cfg.icon);
            mGiveNum.Value = number;
            mGiveNum.Minimum = 0;
            // Caps the count at the held amount and never above 999; for example, holding 1500
            // gives a maximum of 999 and holding 3 gives 3.
            mGiveNum.Maximum = Math.Min(999, mItemVo.Count);
            m_txtUserName.text = string.Empty;
            // Previously used recipient IDs fill the dropdown so the player can pick one instead
            // of typing it.
            mGiveUserId.items = mCache.HistoryGiveUserVo.UserIdArr;

            m_txtPassWord.text = string.Empty;
            // Called with null to pick the password page now; the handler ignores its argument.
            SafePwdChangeHandler(null);
            UpdateTradeRate();
            UpdatePrice();
            // Passing true lets a recipient ID already in the text trigger a server name request.
            UpdateUserName(true);
            // The reply arrives as ItemNotify_UpdateTradeRate, which refreshes the rate and both
            // prices.
            ItemModule.Inst.ReqTradeRate();
            return true;
        }

        private void UpdateSwitchHandler(CallbackVo callbackVo)
        {
            // Only item 1003 reacts to a switch change: the panel closes while WarheadCache.IsOpen
            // is false.
            switch (mItemVo.Id)
            {
                case 1003:
                    if (!AppCache.WarheadCache.IsOpen)//检查该开关
                    {
                        Close();
                    }
                    break;
                    
            }
        }

        private void SafePwdChangeHandler(CallbackVo callbackVo)
        {
            // The show page is used once a safe password exists; otherwise the setup page is
            // shown.
            if (AppCache.UserCache.HasSafePwd)
            {
                m_ctrlPw.selectedPage = "show";
            }
            else
            {
                m_ctrlPw.selectedPage = "setup";
            }
        }

        private void PhoneBindChangeHandler(CallbackVo callbackVo)
        {
            var userCache = AppCache.UserCache;
            // The password setup panel opens only when the phone is bound and no safe password is
            // set yet.
            if (userCache.PhoneBinded&&!userCache.HasSafePwd)
            {
                UserModule.Inst.ShowPwSettingPanel(); 
            }
        }

        private void GoSetupPanleHandler()
        {
            UserModule.Inst.ShowPwSettingPanel(); 
        }

        private void UpdateUserNameMapHandler(CallbackVo callbackVo)
        {           
            // A reply with an empty name and empty encode for the ID currently typed shows the red
            // not-found marker; any other reply re-resolves from the cache with allowReq false, so
            // a reply never triggers another request.
            string name = callbackVo.GetParams(out uint id, out string encode);  
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(encode) && id.ToString() == mGiveUserIdTxt.text)
            {
                m_txtUserName.text = "[color=#ff0000]未找到玩家[/color]";
                return;
            }
            UpdateUserName(false);
        }

        /// <summary>
        /// Checks run in a fixed order: empty ID, own ID, empty name, not-found marker, count of
        /// zero or less, and password not exactly four characters; each failure shows its tip and
        /// stops.
        /// </summary>
        private void OnGiveHandler()
        {
            string id = mGiveUserIdTxt.text;
            if (string.IsNullOrEmpty(id))
            {
                TipsHelper.ShowMsgBoxByTips(2056);
                return;
            }

            if (id == GameMgr.userID.ToString())
            {
                TipsHelper.ShowMsgBoxByTips(2066, new object[] { mItemVo.Cfg.name });
                return;
            }

            string name = m_txtUserName.text;
            if (string.IsNullOrEmpty(name))
            {
                TipsHelper.ShowMsgBoxByTips(2065);
                return;
            }

            // This comparison depends on the exact marker text written by
            // UpdateUserNameMapHandler, so changing one string means changing the other.
            if (name == "[color=#ff0000]未找到玩家[/color]")
            {
                TipsHelper.ShowMsgBoxByTips(2065);
                return;
            }

            int count = mGiveNum.Value;
            if (count <= 0)
            {
                TipsHelper.ShowMsgBoxByTips(2057, new object[] { mItemVo.Cfg.name });
                return;
            }

            if (string.IsNullOrEmpty(m_txtPassWord.text) || m_txtPassWord.text.Length != 4)
            {
                TipsHelper.ShowMsgBoxByTips(2058);
                return;
            }

            GetPrice(out int totalPrice, out int tradePrice, out string chTotalPrice, out string chTradePrice);
            // The eight format arguments are passed in the order the tip 2059 text expects;
            // GiveHandler runs when a button is pressed.
            TipsHelper.ShowMsgBoxByTips(2059,
                new object[] { count, mItemVo.Cfg.name, name, id, totalPrice, chTotalPrice, tradePrice, chTradePrice },
                "赠送确认", GiveHandler, MsgBox.Button.OkCancel, "确认", "取消", null);
        }

        private void GiveHandler(MsgBox.Button button)
        {
            if (button == MsgBox.Button.Ok)
            {
                int id = 0;
                // Non-numeric or out-of-range text leaves id at 0; the count and password are read
                // again at confirm time, not taken from the values checked earlier.
                Int32.TryParse(mGiveUserIdTxt.text, out id);
                mOwner.DispatchEvent("ItemEvent_GiveItem", id, mItemVo.Id, mGiveNum.Value, m_txtPassWord.text);
                Close();
            }     
        }

        private void UserIdChange()
        {
            UpdateUserName(true);
        }

        /// <summary>
        /// 更新对方玩家名称
        /// </summary>
        /// <param name="allowReq"></param>
        private void UpdateUserName(bool allowReq = false)
        {
            // Resolves the name in order: empty ID clears it, own ID uses the player's name, then
            // the history cache; if none of these match, the name is cleared and a server request
            // is made only when allowReq is true.
            string id;
            string name;
            id = mGiveUserIdTxt.text;

            if (string.IsNullOrEmpty(id))
            {
                m_txtUserName.text = string.Empty;
                return;
            }

            if (id == GameMgr.userID.ToString())
            {
                m_txtUserName.text = AppCache.UserCache.Self.Name;
                return;
            }

            name = mCache.HistoryGiveUserVo.GetUserNameById(id);
            if (!string.IsNullOrEmpty(name))
            {
                m_txtUserName.text = name;
                return;
            }

            m_txtUserName.text = string.Empty;
            if (!allowReq)
            {
                return;
            }
            // The answer comes back through ItemNotify_UpdateUserNameMap and is handled by
            // UpdateUserNameMapHandler.
            ItemModule.Inst.ReqGiveUserName(id);
            
        }

        protected override void OnClose()
        {
            mOwner.RemoveEventListener("ItemNotify_UpdateTradeRate", UpdateTradeRateHandler);
            mOwner.RemoveEventListener("ItemNotify_UpdateUserNameMap", UpdateUserNameMapHandler);
            mOwner.RemoveEventListener("UserNotify_PhoneBindChange", PhoneBindChangeHandler);
            mOwner.RemoveEventListener("UserNotify_SafePwdChange", SafePwdChangeHandler);
            mOwner.RemoveEventListener("CommonNotify_UpdateSwitch", UpdateSwitchHandler);
            m_btnGoSetup.onClick.Remove(GoSetupPanleHandler);
            m_btnMaxNum.onClick.Remove(SetMaxCount);
            mGiveUserIdTxt.onFocusOut.Remove(UserIdChange);
            mGiveUserId.onChanged.Remove(UserIdChange);
            mGiveNum.OnChange.Remove(UpdatePrice);
            m_btnGive.onClick.Remove(OnGiveHandler);
        }

        /// <summary>
        /// 设置最大数量
        /// </summary>
        private void SetMaxCount()
        {
            // The Maximum set in OnOpen is the smaller of 999 and the held count.
            mGiveNum.Value = mGiveNum.Maximum;
        }

        /// <summary>
        /// 交易税发生变化
        /// </summary>
        /// <param name="callbackVo"></param>
        private void UpdateTradeRateHandler(CallbackVo callbackVo)
        {
            UpdateTradeRate();
            UpdatePrice();
        }

        /// <summary>
        /// 更新交易税
        /// </summary>
        private void UpdateTradeRate()
        {
            // The cached rate is a fraction, so a rate of 0.05 displays as 5%.
            m_txtTradeRate.text = mCache.TradeRate * 100 + "%";
        }

        /// <summary>
        /// 更新价格
        /// </summary>
        private void UpdatePrice()
        {
            GetPrice(out int totalPrice, out int tradePrice, out string chTotalPrice, out string chTradePrice);
            m_txtGivePrice.text = string.Format("{0}({1})", totalPrice, chTotalPrice);
            m_txtTradePrice.text = string.Format("{0}({1})", tradePrice, chTradePrice);
        }

        /// <summary>
        /// 获取价格
        /// </summary>
        /// <param name="totalPrice"></param>
        /// <param name="tradePrice"></param>
        /// <param name="chTotalPrice"></param>
        /// <param name="chTradePrice"></param>
        private void GetPrice(out int totalPrice, out int tradePrice, out string chTotalPrice,out string chTradePrice)
        {
            // Example: count 3 and SellCoin 200 give a total of 600; at a rate of 0.05 the tax is
            // 30. The int cast drops fractions, so a total of 610 gives 30.5 and a tax of 30.
            int number= mGiveNum.Value;
            totalPrice = number * mItemVo.Cfg.SellCoin;
            float price = totalPrice * mCache.TradeRate;
            tradePrice = (int)price;
            chTotalPrice = ItemHelper.GetChineseNum(totalPrice, false);
            chTradePrice = ItemHelper.GetChineseNum(tradePrice, false);
        }
    }
}
