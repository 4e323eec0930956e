/*
 * A gem mall popup that shows one of five pages, chosen by the pop type passed on open, by setting
 * controller m_c1: 0 asks the player to set an exchange password, 1 confirms an exchange with a
 * password, 2 takes a phone number for a recharge order, 3 picks a delivery address for a pending
 * order, and 4 enters a new address. OnOpen registers the panel's button, text field and owner
 * event handlers and fills the chosen page, and OnClose removes that same set. Player actions go
 * to the owner module as GemMallEvent dispatches. The owner's result events come back to the
 * handlers here, which show tips or redraw the address list from the cache.
 */
using System;
using System.Collections.Generic;
using Core.Module;
using FairyGUI;
using Module.RoleInfo;
using Protocol.Common;
using UnityEngine;
using Param = Core.Utils.ParamsHelper;

namespace Module.GemMall.View
{
    /// <summary>
    /// 提示面板 
    /// </summary>
    public class GemMallPromptPanel : UIBase.GemMall.UIBasePopupPanel
    {
        /// <summary>
        /// Color the input fields have at init, taken from the password field; empty fields get it
        /// back, while OnChangeText turns a field with text white.
        /// </summary>
        private Color mColor;

        /// <summary>
        /// Pop type and parameter read from the open arguments; mOpenParam.obj is read as a
        /// GoodsInfo for UnsetPwd and Exchange and as a PendingOrderInfo for SelectAddr and
        /// Recharge.
        /// </summary>
        private GemMallPopType mPopType;
        private OpenPanelParam mOpenParam;

        /// <summary>
        /// Goods being exchanged; OnExchange sends its GoodsId.
        /// </summary>
        private GoodsInfo mGoodInfo;
        /// <summary>
        /// Pending order being completed; its GoodsType and OrderId go with both ProcessOrder
        /// dispatches.
        /// </summary>
        private PendingOrderInfo mPendingInfo;

        private GList mGListAddr;
        /// <summary>
        /// Taken from the cache on open and on every refresh event; its indices match the rows of
        /// mGListAddr.
        /// </summary>
        private List<AddressInfo> mAddrList;

        /// <summary>
        /// Seconds left before m_TextTips is hidden; OnUpdate counts it down only while it is above
        /// zero.
        /// </summary>
        private float mTipsCD = 0;

        protected override void OnInit()
        {
            mGListAddr = m_lstAddr;
            // A virtual list builds only the visible rows and calls AddrItemRenderer with each row
            // index to fill them.
            mGListAddr.SetVirtual();
            mGListAddr.itemRenderer = AddrItemRenderer;

            mColor = m_txtExchangePwd.color;
        }

        /// <summary>
        /// Returns false after closing when the open arguments cannot be read; otherwise clears the
        /// inputs, sets up the page for mPopType and returns true.
        /// </summary>
        public override bool OnOpen(object[] paramList)
        {
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo).m_btnClose.onClick.Add(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_2).m_btnClose.onClick.Add(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_3).m_btnClose.onClick.Add(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_4).m_btnClose.onClick.Add(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_5).m_btnClose.onClick.Add(Close);
            m_btnUnsetPwd.onClick.Add(GotoSetPassword);
            m_btnExchange.onClick.Add(OnExchange);
            m_btnRechargeComit.onClick.Add(OnRechargePhone);
            m_btnRechargeBack.onClick.Add(Close);
            m_btnAddrComit.onClick.Add(OnProcessReal);
            m_btnAddrBack.onClick.Add(Close);
            m_btnSetAddr.onClick.Add(GotoAddAddress);
            m_btnReceiverComit.onClick.Add(OnAddAddress);
            m_btnReceiverBack.onClick.Add(Close);
            m_txtExchangePwd.onChanged.Add(OnChangeText);
            m_txtRechargePhone.onChanged.Add(OnChangeText);
            m_txtReceiverAddr.onChanged.Add(OnChangeText);
            m_txtReceiver.onChanged.Add(OnChangeText);
            m_txtReceiverPhone.onChanged.Add(OnChangeText);
            mOwner.AddEventListener("GemMallEvent_PasswordError", PasswordErrorHandler);
            mOwner.AddEventListener("GemMallEvent_RefreshAddressData", RefreshAddressDataHandler);
            mOwner.AddEventListener("GemMallEvent_ExchangeResult", ExchangeResultHandler);
            mOwner.AddEventListener("GemMallEvent_UseOrderResult", UseOrderResultHandler);
            mOwner.AddEventListener("GemMallEvent_DelAddressResult", DelAddressResultHandler);
            mOwner.AddEventListener("GemMallEvent_AddAddressResult", AddAddressResultHandler);
            mOwner.AddEventListener("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem", SetPasswordSuccessHandler);

            // GetParams fills mPopType and mOpenParam from paramList; any non-empty returned
            // string counts as a failure.
            var sTitle = Param.GetParams<GemMallPopType, OpenPanelParam>(paramList, out mPopType, out mOpenParam);
            if (sTitle != string.Empty)
            {
                Close();
                return false;
            }

            // Inputs, colors and tips are reset on each open so nothing typed or shown in an
            // earlier opening remains.
            m_btnUnsetPwd.enabled = true;
            m_txtExchangePwd.text = string.Empty;
            m_txtExchangePwd.color = mColor;
            m_txtPwdErrorTips.text = string.Empty;
            m_txtRechargePhone.text = string.Empty;
            m_txtRechargePhone.color = mColor;
            m_txtReceiverAddr.text = string.Empty;
            m_txtReceiverAddr.color = mColor;
            m_txtReceiver.text = string.Empty;
            m_txtReceiver.color = mColor;
            m_txtReceiverPhone.text = string.Empty;
            m_txtReceiverPhone.color = mColor;
            m_TextTips.visible = false;
            m_PopupTips.visible = false;
            m_tipsMask.visible = false;

            switch (mPopType)
            {
                case GemMallPopType.UnsetPwd:
                    mGoodInfo = mOpenParam.obj as GoodsInfo;
                    m_c1.selectedIndex = 0;
                    // {count} and {name} are replaced with the goods price and name; a price of
                    // 100 puts 100 in the first red span.
                    var txtCount = "您确定使用[color=#ff0000]{count}奖章[/color]兑换[color=#ff0000]{name}[/color]吗？兑换的物品是不可以再转换为奖章！";
                    txtCount =  txtCount.Replace("{count}", mGoodInfo.Price.ToString());
                    txtCount =  txtCount.Replace("{name}", mGoodInfo.Name);
                    m_txtExchageDesc1.text = txtCount;
                    break;
                case GemMallPopType.SelectAddr:
                    mPendingInfo = mOpenParam.obj as PendingOrderInfo;
                    // Asks the owner to fetch addresses, then shows the cached list right away;
                    // RefreshAddressDataHandler redraws it when the refresh event arrives.
                    mOwner.DispatchEvent("GemMallEvent_GetAddressData", null);
                    mAddrList = Data.AppCache.GemMallCache.AddressList;
                    mGListAddr.numItems = mAddrList.Count;
                    // The first row is preselected so that confirming without a tap uses it.
                    if (mAddrList.Count > 0)
                    {
                        mGListAddr.selectedIndex = 0;
                        mGListAddr.ScrollToView(0);
                    }
                    m_c1.selectedIndex = 3;
                    break;
                case GemMallPopType.Exchange:
                    mGoodInfo = mOpenParam.obj as GoodsInfo;
                    m_c1.selectedIndex = 1;
                    var sTip = "您确定使用[color=#ff0000]{count}奖章[/color]兑换[color=#ff0000]{name}[/color]吗？兑换的物品是不可以再转换为奖章！";
                    sTip = sTip.Replace("{count}", mGoodInfo.Price.ToString());
                    sTip = sTip.Replace("{name}", mGoodInfo.Name);
                    m_txtExchageDesc2.text = sTip;
                    // A locked password makes the field read-only, and OnExchange then only closes
                    // the panel.
                    if (Data.AppCache.GemMallCache.ExchangeLocked)
                    {
                        m_txtExchangePwd.editable = false;
                        m_txtExchangePwd.promptText = "已被锁定";
                        m_txtPwdErrorTips.text = "密码已被锁定，如需修改兑换密码，请联系客服人员进行相关操作";
                    }
                    else
                    {
                        // Remaining chances are 5 minus the error count: after 2 wrong entries the
                        // tip reports 2 errors and 3 chances left.
                        if (Data.AppCache.GemMallCache.PasswordErrorCount > 0)
                        {
                            m_txtExchangePwd.editable = true;
                            m_txtExchangePwd.promptText = "请输入4位兑换密码";
                            m_txtPwdErrorTips.text = string.Format("已输错{0}次，您还有{1}次机会", Data.AppCache.GemMallCache.PasswordErrorCount, 5 - Data.AppCache.GemMallCache.PasswordErrorCount);
                        }
                        else
                        {
                            m_txtExchangePwd.editable = true;
                            m_txtExchangePwd.promptText = "请输入4位兑换密码";
                        }
                    }
                    break;
                case GemMallPopType.Recharge:
                    // Kept for OnRechargePhone, which sends its order with the typed number.
                    mPendingInfo = mOpenParam.obj as PendingOrderInfo;
                    m_c1.selectedIndex = 2;
                    break;
                case GemMallPopType.AddAddress:
                    // Opens straight on the entry page; OnAddAddress switches to page 3 after
                    // sending.
                    m_c1.selectedIndex = 4;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Removes exactly the handlers OnOpen added, so the next open does not register them a
        /// second time.
        /// </summary>
        protected override void OnClose()
        {
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo).m_btnClose.onClick.Remove(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_2).m_btnClose.onClick.Remove(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_3).m_btnClose.onClick.Remove(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_4).m_btnClose.onClick.Remove(Close);
            ((UIBase.Common.UIBaseInfoFrame)m_frameInfo_5).m_btnClose.onClick.Remove(Close);

            m_btnUnsetPwd.onClick.Remove(GotoSetPassword);
            m_btnExchange.onClick.Remove(OnExchange);
            m_btnRechargeComit.onClick.Remove(OnRechargePhone);
            m_btnRechargeBack.onClick.Remove(Close);
            m_btnAddrComit.onClick.Remove(OnProcessReal);
            m_btnAddrBack.onClick.Remove(Close);
            m_btnSetAddr.onClick.Remove(GotoAddAddress);
            m_btnReceiverComit.onClick.Remove(OnAddAddress);
            m_btnReceiverBack.onClick.Remove(Close);

            m_txtExchangePwd.onChanged.Remove(OnChangeText);
            m_txtRechargePhone.onChanged.Remove(OnChangeText);
            m_txtReceiverAddr.onChanged.Remove(OnChangeText);
            m_txtReceiver.onChanged.Remove(OnChangeText);
            m_txtReceiverPhone.onChanged.Remove(OnChangeText);

            mOwner.RemoveEventListener("GemMallEvent_PasswordError", PasswordErrorHandler);
            mOwner.RemoveEventListener("GemMallEvent_RefreshAddressData", RefreshAddressDataHandler);
            mOwner.RemoveEventListener("GemMallEvent_ExchangeResult", ExchangeResultHandler);
            mOwner.RemoveEventListener("GemMallEvent_UseOrderResult", UseOrderResultHandler);
            mOwner.RemoveEventListener("GemMallEvent_DelAddressResult", DelAddressResultHandler);
            mOwner.RemoveEventListener("GemMallEvent_AddAddressResult", AddAddressResultHandler);
            mOwner.RemoveEventListener("GemMallEvent_SuccessAndClosePromptPanelAndUpdateGem", SetPasswordSuccessHandler);
        }

        protected override void OnUpdate()
        {
            if (mTipsCD > 0)
            {
                mTipsCD -= Time.deltaTime;
                // Once frame time takes the countdown to zero or below, the tip hides and the
                // value is pinned at 0 so the countdown stops.
                if (mTipsCD <= 0)
                {
                    m_TextTips.visible = false;
                    mTipsCD = 0;
                }
            }
        }

        /// <summary>
        /// Closes this popup before asking UserModule to show its password setting panel.
        /// </summary>
        private void GotoSetPassword()
        {
            Close();
            Core.MonSingleton<UserModule>.Inst.ShowPwSettingPanel();
        }

        /// <summary>
        /// Runs on the owner's success event and only closes the panel.
        /// </summary>
        private void SetPasswordSuccessHandler(Core.Module.CallbackVo callbackVo)
        {
            Close();
        }

        /// <summary>
        /// A locked password only closes the panel; an empty password shows configured tip 2028;
        /// otherwise the goods id and typed password go to the owner and the panel stays open for
        /// the result events.
        /// </summary>
        private void OnExchange()
        {
            if (Data.AppCache.GemMallCache.ExchangeLocked)
            {//密码被锁
                Close();
            }
            else
            {
                var exchangePwd = m_txtExchangePwd.text;
                if (string.IsNullOrEmpty(exchangePwd))
                {
                    var tipsExcel = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2028);
                    ShowTips(tipsExcel);
                }
                else
                {
                    mOwner.DispatchEvent("GemMallEvent_ExchangeGood", mGoodInfo.GoodsId, exchangePwd);
                }
            }
        }

        /// <summary>
        /// Reads the error count, then the lock flag, in that order. A lock clears and disables the
        /// field. Without a lock, a positive count clears the field for a retry and shows errors
        /// made and 5 minus the count left; a count of 0 changes nothing.
        /// </summary>
        private void PasswordErrorHandler(Core.Module.CallbackVo callbackVo)
        {
            int nCount;
            bool isLock;
            callbackVo.GetParams(out nCount, out isLock);
            if (isLock)
            {
                m_txtPwdErrorTips.text = "密码已被锁定，如需修改兑换密码，请联系客服人员进行相关操作";
                m_txtExchangePwd.editable = false;
                m_txtExchangePwd.text = string.Empty;
                m_txtExchangePwd.promptText = "已被锁定";
            }
            else
            {
                if (nCount > 0)
                {
                    m_txtExchangePwd.editable = true;
                    m_txtExchangePwd.text = string.Empty;
                    m_txtExchangePwd.promptText = "请输入4位兑换密码";
                    m_txtPwdErrorTips.text = string.Format("已输错{0}次，您还有{1}次机会", nCount, 5 - nCount);
                }
            }
        }

        /// <summary>
        /// Each listed result code shows a titled box through TipsHelper; Forbidden instead uses
        /// configured tip 2039 and its display type, and unlisted codes show nothing. The panel
        /// stays open in every case.
        /// </summary>
        private void ExchangeResultHandler(Core.Module.CallbackVo callbackVo)
        {
            Enums.ExchangeResult nType;
            callbackVo.GetParams(out nType);
            switch (nType)
            {
                case Enums.ExchangeResult.ExchangeResult_OK:
                    ShowPopTips("提示", "已成功兑换，话费及实物需要至“待处理订单”中进行再次确认");
                    break;
                case Enums.ExchangeResult.ExchangeResult_PwdNull:
                    ShowPopTips("提示", "兑换密码为空");
                    break;
                case Enums.ExchangeResult.ExchangeResult_ExchangePwdNotSet:
                    ShowPopTips("提示", "兑换密码未设置");
                    break;
                case Enums.ExchangeResult.ExchangeResult_PwdErr:
                    ShowPopTips("提示", "兑换密码错误");
                    break;
                case Enums.ExchangeResult.ExchangeResult_PwdErrCountMax:
                    ShowPopTips("提示", "连续输错密码次数达到上限");
                    break;
                case Enums.ExchangeResult.ExchangeResult_NoEnoughGem:
                    ShowPopTips("提示", "奖章不足");
                    break;
                case Enums.ExchangeResult.ExchangeResult_StockErr:
                    ShowPopTips("提示", "库存不足");
                    break;
                case Enums.ExchangeResult.ExchangeResult_Forbidden:
                {
                    var exchangeLock = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2039);
                    ShowTips(exchangeLock);
                }
                    break;
                case Enums.ExchangeResult.ExchangeResult_SysErr:
                    ShowPopTips("提示", "系统错误");
                    break;
            }
        }

        /// <summary>
        /// The number is checked for empty first, then with PhoneHelper, and both failures show tip
        /// 2022. A valid number is sent as a ProcessOrder with address id 0, while OnProcessReal
        /// sends an empty phone and an address id.
        /// </summary>
        private void OnRechargePhone()
        {
            var sPhoneNum = m_txtRechargePhone.text;
            var bCheck = Helpers.PhoneHelper.CheckPhoneNum(sPhoneNum);
            if (string.IsNullOrEmpty(sPhoneNum))
            {
                var phoneNull = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2022);
                ShowTips(phoneNull);
            }
            else
            {
                if (bCheck)
                {
                    mOwner.DispatchEvent("GemMallEvent_ProcessOrder", mPendingInfo.GoodsType, mPendingInfo.OrderId, sPhoneNum, 0);
                }
                else
                {
                    var errorPhone = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2022);
                    ShowTips(errorPhone);
                }
            }
        }

        /// <summary>
        /// Rows past the end of mAddrList, non-address items and null entries are left unchanged.
        /// The row index is stored on the delete button so OnDelAddress can find the entry.
        /// </summary>
        private void AddrItemRenderer(int index, GObject item)
        {
            AddressInfo info;
            UIBase.GemMall.UIBaseAddressParts addrItem;
            if (index >= mAddrList.Count)
            {
                return;
            }
            info = mAddrList[index];
            addrItem = item as UIBase.GemMall.UIBaseAddressParts;
            if (addrItem == null || info == null)
            {
                return;
            }
            addrItem.m_txtName.text = info.Name;
            addrItem.m_txtAddr.text = info.Address;
            addrItem.m_txtPhone.text = info.PhoneNum;
            addrItem.m_btnDel.data = index;
            addrItem.m_btnDel.onClick.Add(OnDelAddress);
        }

        /// <summary>
        /// Reloads the list from the cache and moves selection back to the first row, dropping any
        /// earlier choice.
        /// </summary>
        private void RefreshAddressDataHandler(Core.Module.CallbackVo callbackVo)
        {
            mAddrList = Data.AppCache.GemMallCache.AddressList;
            mGListAddr.numItems = mAddrList.Count;
            if (mAddrList.Count > 0)
            {
                mGListAddr.selectedIndex = 0;
                mGListAddr.ScrollToView(0);
            }
        }

        /// <summary>
        /// At most 5 addresses: with 5 or more a floating tip shows and the page stays on the list;
        /// otherwise page 4 opens.
        /// </summary>
        private void GotoAddAddress()
        {
            if (mAddrList.Count >= 5)
            {
                Helpers.TipsHelper.PopTips("您输入的地址数量已达上限");
                return;
            }
            m_c1.selectedIndex = 4;
        }

        /// <summary>
        /// The entry is removed and the list redrawn right after dispatch, without waiting for the
        /// result event.
        /// </summary>
        private void OnDelAddress(EventContext context)
        {
            var btn = context.sender as GButton;
            // btn.data holds the row index AddrItemRenderer stored; redrawing after RemoveAt
            // renders the remaining rows again, so their buttons get updated indices.
            var nIndex = (int)btn.data;
            var info = mAddrList[nIndex];
            mAddrList.RemoveAt(nIndex);
            mOwner.DispatchEvent("GemMallEvent_DelAddress", info.AdrId);
            mGListAddr.numItems = mAddrList.Count;
            if (mAddrList.Count > 0)
            {
                mGListAddr.selectedIndex = 0;
                mGListAddr.ScrollToView(0);
            } 
        }

        /// <summary>
        /// Only the system error and missing id codes show a box; other codes show nothing.
        /// </summary>
        private void DelAddressResultHandler(Core.Module.CallbackVo callbackVo)
        {
            Enums.DelAddressResult nType;
            callbackVo.GetParams(out nType);

            switch (nType)
            {
                case Enums.DelAddressResult.DelAddressResult_SysErr:
                    ShowPopTips("提示", "系统错误");
                    break;
                case Enums.DelAddressResult.DelAddressResult_NotExist:
                    ShowPopTips("提示", "地址ID不存在");
                    break;
            }
        }

        /// <summary>
        /// Only the system error and already existing codes show a box; other codes show nothing.
        /// </summary>
        private void AddAddressResultHandler(Core.Module.CallbackVo callbackVo)
        {
            Enums.AddAddressResult nType;
            callbackVo.GetParams(out nType);

            switch (nType)
            {
                case Enums.AddAddressResult.AddAddressResult_SysErr:
                    ShowPopTips("提示", "系统错误");
                    break;
                case Enums.AddAddressResult.AddAddressResult_Exist:
                    ShowPopTips("提示", "地址ID已经存在");
                    break;
            }
        }

        /// <summary>
        /// Uses the list selection; a negative index means no row is selected and shows tip 2029
        /// instead of sending.
        /// </summary>
        private void OnProcessReal()
        {
            var nIndex = mGListAddr.selectedIndex;
            if (nIndex < 0)
            {
                var selectAddr = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2029);
                ShowTips(selectAddr);
                return;
            }
            var info = mAddrList[nIndex];
            mOwner.DispatchEvent("GemMallEvent_ProcessOrder", mPendingInfo.GoodsType, mPendingInfo.OrderId, string.Empty, info.AdrId);
        }

        /// <summary>
        /// Any empty field shows tip 2029 first, then an invalid phone shows tip 2022; the phone
        /// check is computed before the empty check but only used after it. On success the address
        /// is sent and the page returns to the list without waiting for the result.
        /// </summary>
        private void OnAddAddress()
        {
            var sAddr = m_txtReceiverAddr.text;
            var sReceiver = m_txtReceiver.text;
            var sPhone = m_txtReceiverPhone.text;

            var bCheck = Helpers.PhoneHelper.CheckPhoneNum(sPhone);
            if (string.IsNullOrEmpty(sAddr) || string.IsNullOrEmpty(sReceiver) || string.IsNullOrEmpty(sPhone))
            {
                var tipError = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2029);
                ShowTips(tipError);
            }
            else if (!bCheck)
            {
                var tipsExcel = Core.Singleton<Data.CfgData.Dao.TipsDao>.Inst.GetCfg(2022);
                ShowTips(tipsExcel);
            }
            else
            {
                var info = new AddressInfo();
                info.Address = sAddr;
                info.Name = sReceiver;
                info.PhoneNum = sPhone;
                mOwner.DispatchEvent("GemMallEvent_AddNewAddress", info);
                m_c1.selectedIndex = 3;
            }
        }

        /// <summary>
        /// Shows a box for the three failure codes; other codes show nothing.
        /// </summary>
        private void UseOrderResultHandler(Core.Module.CallbackVo callbackVo)
        {
            Enums.UseOrderResult nType;
            callbackVo.GetParams(out nType);

            switch (nType)
            {
                case Enums.UseOrderResult.UseOrderResult_SysErr:
                    ShowPopTips("提示", "系统错误");
                    break;
                case Enums.UseOrderResult.UseOrderResult_StatusErr:
                    ShowPopTips("提示", "订单状态错误");
                    break;
                case Enums.UseOrderResult.UseOrderResult_AddrErr:
                    ShowPopTips("提示", "地址错误");
                    break;
            }
        }

        /// <summary>
        /// Shared by all five input fields; the sender tells which one changed.
        /// </summary>
        private void OnChangeText(EventContext context)
        {
            GTextField textField;
            textField = context.sender as GTextField;
            if (!string.IsNullOrEmpty(textField.text))
            {
                textField.color = Color.white;
            }
            else
            {
                textField.color = mColor;
            }
        }

        private void ShowTextTips(string strText)
        {
            Helpers.TipsHelper.PopTips(strText);
        }

        private void ShowPopTips(string strTitle, string strText)
        {
            Helpers.TipsHelper.PopBox(strTitle, strText);
        }

        private void ClosePopTips()
        {
            var pop = (UIBase.Common.UIBasePopupTips)m_PopupTips;
            pop.m_btnClose.onClick.Remove(ClosePopTips);
            pop.m_btnOk.onClick.Remove(ClosePopTips);
            pop.visible = false;
            m_tipsMask.visible = false;
        }

        /// <summary>
        /// Type 1 in the tips config shows a titled popup box, type 2 a floating text tip, and any
        /// other type shows nothing.
        /// </summary>
        private void ShowTips(Data.CfgData.Excel.TipsExcel tips)
        {
            switch (tips.type)
            {
                case 1:
                    ShowPopTips("提示", tips.content);
                    break;
                case 2:
                    ShowTextTips(tips.content);
                    break;
                default:
                    break;
            }
        }
    }
}
