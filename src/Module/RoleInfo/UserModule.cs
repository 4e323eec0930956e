/*
 * Handles the player's own profile actions in the role-info screens: face, nickname, signature,
 * phone binding with verification codes, login password, safe (exchange) password, real-name
 * verification and hero switching. UI panels raise named events and pass their parameters in a
 * CallbackVo. Each request handler unpacks them, checks locally where it can and sends a C2S
 * message. Matching S2C handlers, registered in OnInit, read a result code, update
 * AppCache.UserCache, GameMgr or the cached Self entry, show a tip, and dispatch events or
 * notifications for panels and other modules. OnInit must run first, because it sets mCache and
 * registers every listener and panel used here.
 */
using UnityEngine;
using System;
using Core.Module;
using Data;
using Data.Model.User;
using Core.Cache;
using Core.Countdown;
using Protocol.Attr;
using System.Runtime.CompilerServices;
using GODLogin;
using GODLogin.Protocol;
using ToSimpleWrap;
using Module.RoleInfo.Enum;
using Module.RoleInfo.View;
using static Module.Common.View.MsgBox;
using Module.Item;
using Core;
using Protocol.Exchange;
using Core.Utils;
using Helpers;
using Core.Panel;
using Module.Statistics;
using Protocol.Battle;
using FairyGUI;
using Managers;


namespace Module.RoleInfo
{
    /// <summary>
    /// Module singleton that owns both the request side and the response side of each exchange, so
    /// a panel only raises an event and then waits for a follow-up event.
    /// </summary>
    public class UserModule : BaseModule<UserModule>
    {
        /// <summary>
        /// Set in OnInit to AppCache.UserCache. SetName, SetFace and SetRank read and write its
        /// Self entry, so they must not be called before OnInit.
        /// </summary>
        private UserCache mCache;
        /// <summary>
        /// Holds the latest verification-code countdown; each successful code response replaces it
        /// with a new one.
        /// </summary>
        private CountdownVo countdownVo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetId()
        {
            return "User";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInit()
        {
            mCache = AppCache.UserCache;

            FairyGUI.UIPackage.AddPackage("UIRes/RoleInfo");
            UIBase.RoleInfo.RoleInfoBinder.BindAll();

            RegisterPanel<SelectHeadPanel>("RoleInfo.SelectHeadPanel", "ui://den2pixmauutj", LayerType.Panel);
            AddMsgListener<S2C11200>(ProtoRspChangeFace);
            AddEventListener("RoleInfoEvent_ProtoReqChangeFace", ProtoReqChangeFace);

            AddMsgListener<S2C11201>(ProtoRspChangeName);
            AddEventListener("RoleInfoEvent_ProtoReqChangeName", ProtoReqChangeName);

            RegisterPanel<ModifiedNicknamePanel>("RoleInfo.ModifiedNicknamePanel", "ui://den2pixmauuti", LayerType.Panel);

            AddMsgListener<S2C11202>(ProtoRspGetVerifyCode);
            AddEventListener("RoleInfoEvent_GetVerificationCode", ReqGetVerificationCodeHandler);
            AddEventListener("RoleInfoEvent_ProtoReqGetVerifyCode", ProtoReqGetVerifyCode);

            AddMsgListener<S2C11203>(ProtoRspBindPhone);
            AddEventListener("RoleInfoEvent_ProtoReqBindPhone", ProtoReqBindPhone);

            AddMsgListener<S2C11204>(ProtoRspChangePwd);
            AddEventListener("RoleInfoEvent_ProtoReqChangePwd", ProtoReqChangePwd);
            RegisterPanel<ModifyPasswordPanel>("RoleInfo.ModifyPasswordPanel", "ui://den2pixmauutm", LayerType.Panel);

            AddMsgListener<S2C11206>(ProtoRspRealName);
            AddEventListener("RoleInfoEvent_ProtoReqRealName", ProtoReqRealName);
            RegisterPanel<RoleInfoPanel>("RoleInfo.RoleInfoPanel", "ui://den2pixmauutf", LayerType.Panel);

            OnInit_Battle();

            RegisterPanel<EditorSignPanel>("RoleInfo.EditorSignPanel", "ui://den2pixmprzyz", LayerType.Panel);
            AddEventListener("RoleInfoEvent_SetSignText", ReqSetSignTextHandler);
            AddMsgListener<S2C11211>(ResSetSignTextHandler);
            AddMsgListener<S2C11212>(ResLogSignTextHandler);

            RegisterPanel<BindPhonePanel>("RoleInfo.BindPhonePanel", "ui://den2pixmauuth", LayerType.Panel);


            RegisterPanel<PassWordSettingsPanel>("RoleInfo.PassWordSettingsPanel", "ui://den2pixm8okau", LayerType.Panel);

            AddEventListener("RoleInfoEvent_SetExchangePassWord", ReqSetExchangePswHandler);
            AddMsgListener<S2C11302>(ResSetExchangePsdHandler);

            AddMsgListener<S2C11315>(SafePwChangeHandler);

            RegisterPanel<RankLevelHelpPanel>("RoleInfo.RankLevelHelpPanel", "ui://den2pixmmkwyq", LayerType.Panel);
            AddEventListener("RoleInfoEvent_ShowRankLvPanel", ShowRankLvPanelHandler);

            RegisterNotify("VipNotify_UpdateVipInfo", UiNotifyHandler);
        }

        /// <summary>
        /// Result 1 marks the account as having a safe password and any other value clears the
        /// flag. UserNotify_SafePwdChange then lets listeners refresh.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SafePwChangeHandler(S2C11315 msg)
        {
            AppCache.UserCache.HasSafePwd = (msg.Result == 1) ? true : false;
            SendNotify("UserNotify_SafePwdChange");
        }

        //密码设置保存数据
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReqSetExchangePswHandler(CallbackVo callbackVo)
        {
            // Expects the event parameters in the order password text, then numeric verification
            // code. They are copied into C2S11302 without local checks, and the outcome arrives in
            // ResSetExchangePsdHandler.
            string password;
            int code;

            callbackVo.GetParams<string, int>(out password, out code);

            var data = new C2S11302();
            data.Pwd = password;
            data.Code = code;

            SendMsg(data);
        }

        //验证码发送
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReqGetVerificationCodeHandler(CallbackVo callbackVo)
        {
            // Sends an empty C2S11312 request and shows the sent tip straight away; no listener
            // for a reply to this request is registered here.
            var data = new C2S11312();
            SendMsg(data);

            TipsHelper.PopTips("验证码发送成功！");
        }

        //设置密码返回
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResSetExchangePsdHandler(S2C11302 msg)
        {
            // Result 0 means the password was saved: the cached flag is set, the prompt panel is
            // told to close, and other modules are notified. Any other result is reported to the
            // panel as a wrong verification code.
            if (msg.Result == 0)
            {
                AppCache.UserCache.HasSafePwd = true;
                DispatchEvent("RoleInfoEvent_SuccessAndClosePromptPanel");
                SendNotify("UserNotify_SafePwdChange");
            }
            else
            {
                DispatchEvent("RoleInfoEvent_VerificationCodeError");
            }
        }

        /// <summary>
        /// Unregisters listeners with the same event names and delegates they were added with, then
        /// calls OnDispose_Battle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDispose()
        {
            RemoveEventListener("RoleInfoEvent_ProtoReqRealName", ProtoReqRealName);
            this.RemoveMsgListener<S2C11206>(ProtoRspRealName);

            RemoveEventListener("RoleInfoEvent_GetVerificationCode", ReqGetVerificationCodeHandler);
            RemoveEventListener("RoleInfoEvent_ProtoReqGetVerifyCode", ProtoReqGetVerifyCode);
            this.RemoveMsgListener<S2C11202>(ProtoRspGetVerifyCode);

            RemoveEventListener("RoleInfoEvent_ProtoReqBindPhone", ProtoReqBindPhone);
            this.RemoveMsgListener<S2C11203>(ProtoRspBindPhone);

            RemoveEventListener("RoleInfoEvent_SetExchangePassWord", ReqSetExchangePswHandler);
            this.RemoveMsgListener<S2C11302>(ResSetExchangePsdHandler);

            RemoveEventListener("RoleInfoEvent_ProtoReqChangePwd", ProtoReqChangePwd);
            this.RemoveMsgListener<S2C11204>(ProtoRspChangePwd);

            RemoveEventListener("RoleInfoEvent_ProtoReqChangeName", ProtoReqChangeName);
            this.RemoveMsgListener<S2C11201>(ProtoRspChangeName);

            RemoveEventListener("RoleInfoEvent_ProtoReqChangeFace", ProtoReqChangeFace);
            this.RemoveMsgListener<S2C11200>(ProtoRspChangeFace);

            RemoveEventListener("RoleInfoEvent_SetSignText", ReqSetSignTextHandler);

            OnDispose_Battle();
        }

        #region 更换头像
        /// <summary>
        /// Reads a single int face id from the event and sends it. GameMgr.curFace and the cache
        /// stay unchanged until the server answers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoReqChangeFace(CallbackVo obj)
        {
            int faceId;
            obj.GetParams(out faceId);
            var data = new C2S11200();
            data.FaceId = faceId;
            SendMsg(data);
        }

        /// <summary>
        /// A face id of 0 or less, or one equal to GameMgr.curFace, leaves the cached face alone
        /// and skips the refresh, but the head panel still closes and the success tip still shows.
        /// Example: with a current face of 3, a reply of 3 only closes and tips, while a reply of 5
        /// calls SetFace(5) and then refreshes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoRspChangeFace(S2C11200 obj)
        {
            if (obj.FaceId > 0)
            {
                if (GameMgr.curFace != obj.FaceId)
                {
                    SetFace(obj.FaceId);
                    DispatchEvent("RoleInfoEvent_UpdateRoleInfo");
                }
            }
            DispatchEvent("RoleInfoEvent_CloseSelectHeadPanel");
            TipsHelper.PopTips("头像修改成功");
        }

        #endregion

        #region 修改姓名
        /// <summary>
        /// Checks run in order, and any failure stops before sending: parameter extraction error,
        /// empty name, a byte length over 14 as measured by StrHelper.GetStrByteLen, then gold
        /// below the rename price.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoReqChangeName(CallbackVo obj)
        {
            string userName;
            string sErr = obj.GetParams<string>(out userName);

            if (!string.IsNullOrEmpty(sErr))
            {
                Debug.LogError(sErr);
                TipsHelper.PopTips("名字不能为空");
                return;
            }

            if (string.IsNullOrEmpty(userName))
            {
                TipsHelper.PopTips("名字不能为空");
                return;
            }
            if (StrHelper.GetStrByteLen(userName) > 14)
            {
                TipsHelper.PopTips("名字太长");
                return;
            }
            // The price grows with each completed rename. With changeNameCount 0 the check passes
            // for any non-negative gold; with 2 the player needs at least 100000 gold.
            if (GameMgr.gold < GameMgr.changeNameCount * 50000)
            {
                TipsHelper.PopTips("金币不足");
                return;
            }

            var data = new C2S11201();
            data.UserName = userName;

            SendMsg(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoRspChangeName(S2C11201 obj)
        {
            // Maps the server result code to ChangeNameResult; only Ok changes any state, and
            // every other case just shows a tip.
            switch ((ChangeNameResult)obj.Result)
            {
                case ChangeNameResult.Ok:
                    // On success the gold comes from the server's UserGold rather than being
                    // subtracted locally. The name is then stored, and changeNameCount is
                    // incremented so the next local price check uses the higher cost.
                    Core.MonSingleton<ItemModule>.Inst.SetGold(obj.UserGold, "修改昵称");
                    SetName(obj.UserName);
                    TipsHelper.PopTips("修改昵称成功");
                    GameMgr.changeNameCount++;
                    DispatchEvent("RoleInfoEvent_CloseModifiedNicknamePanel");
                    DispatchEvent("RoleInfoEvent_UpdateRoleInfo");
                    break;
                case ChangeNameResult.Unavailable:
                    TipsHelper.PopTips("不能使用非法名字");
                    break;
                case ChangeNameResult.SameName:
                    TipsHelper.PopTips("名字与现在一样");
                    break;
                case ChangeNameResult.NoEnoughGold:
                    TipsHelper.PopTips("金币不足");
                    break;
                case ChangeNameResult.LetterLimit:
                    TipsHelper.PopTips("使用了非法字符串");
                    break;
                case ChangeNameResult.HasChanged:
                    TipsHelper.PopTips("名字已经改过");
                    break;
                case ChangeNameResult.Empty:
                    TipsHelper.PopTips("名字不能为空");
                    break;
                case ChangeNameResult.TooLong:
                    TipsHelper.PopTips("昵称过长");
                    break;
                case ChangeNameResult.NameExist:
                    TipsHelper.PopTips("名字已经重名");
                    break;
                case ChangeNameResult.SysError:
                    TipsHelper.PopTips("系统错误");
                    break;
                default:
                    TipsHelper.PopTips("未知错误");
                    break;
            }
        }
        #endregion

        #region 绑定手机
        /// <summary>
        /// Sends the phone number as given and shows the sent tip at once. The real outcome,
        /// including daily and interval limits, arrives in ProtoRspGetVerifyCode and may show a
        /// second tip.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoReqGetVerifyCode(CallbackVo obj)
        {
            string phone;
            obj.GetParams<string>(out phone);

            var data = new C2S11202();
            data.PhoneNum = phone;
            SendMsg(data);

            TipsHelper.PopTips("验证码发送成功！");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoRspGetVerifyCode(S2C11202 obj)
        {
            // Only the OK case starts the resend countdown. Unknown result codes fall to the
            // default case and show nothing.
            eGetVerifyCodeRes res = (eGetVerifyCodeRes)obj.Result;
            switch (res)
            {
                case eGetVerifyCodeRes.eGetVerifyCodeRes_OK:
                    TipsHelper.PopTips("验证码发送成功");
                    // Requests a countdown of 180 from CountdownMgr and attaches this module's
                    // callbacks, which drive the bind-phone button text through
                    // RoleInfoEvent_UpdateBindPhoneTime.
                    countdownVo = Singleton<CountdownMgr>.Inst.GetCountdownByEnd(180);
                    countdownVo.OnUpdate = OnUpdate;
                    countdownVo.OnEnd = OnEnd;
                    break;

                case eGetVerifyCodeRes.eGetVerifyCodeRes_MaxCount:
                    TipsHelper.PopTips("当日验证码申请已达上限，请明日再试！");
                    break;
                case eGetVerifyCodeRes.eGetVerifyCodeRes_IntervalLimit:
                    TipsHelper.PopTips("验证码发送太频繁，请稍后重试！");
                    break;
                case eGetVerifyCodeRes.eGetVerifyCodeRes_AlreadyBinded:
                    TipsHelper.PopTips("手机号已绑定其他帐号，请更换手机号！");
                    break;
                case eGetVerifyCodeRes.eGetVerifyCodeRes_SysErr:
                    TipsHelper.PopTips("验证码发送失败，请稍后重试！");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sends flag 1 with the remaining seconds text; for example, an OverTime of 42 produces
        /// "42秒后重发". The flag lets the panel tell the running state from the finished one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdate(CountdownVo obj)
        {
            string text = obj.OverTime + "秒后重发";
            DispatchEvent("RoleInfoEvent_UpdateBindPhoneTime", new object[] { 1, text });
        }

        /// <summary>
        /// Sends flag 0 with the default caption when the countdown ends, so the panel can return
        /// the button to its initial state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEnd(CountdownVo obj)
        {
            string text = "获取验证码";
            DispatchEvent("RoleInfoEvent_UpdateBindPhoneTime", new object[] { 0, text });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoReqBindPhone(CallbackVo obj)
        {
            string phone;
            string code;
            string pwd;
            // Parameter order is phone, code, password.
            obj.GetParams<string, string, string>(out phone, out code, out pwd);

            var request = new C2S11203();
            request.PhoneNum = phone;
            // Int32.Parse turns the code text into the int the message expects. An empty or
            // non-numeric code throws here, before SendMsg, so no request goes out.
            request.Code = Int32.Parse(code);
            request.Pwd = pwd;
            SendMsg(request);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoRspBindPhone(S2C11203 obj)
        {
            int res2 = obj.Result;
            var res = (eBindPhoneRes)res2;

            switch (res)
            {
                // On success the bound flag is set in AppCache.UserCache before the notification,
                // so listeners read the new state. StatisticsModule then records the binding.
                case eBindPhoneRes.eBindPhoneRes_OK:
                    TipsHelper.PopTips("绑定成功");
                    AppCache.UserCache.PhoneBinded = true;
                    DispatchEvent("RoleInfoEvent_CloseBindPhone");
                    SendNotify("UserNotify_PhoneBindChange");
                    Module.Statistics.StatisticsModule.Inst.OnBindPhoneSuccess();
                    break;

                case eBindPhoneRes.eBindPhoneRes_CodeErr:
                    TipsHelper.PopTips("验证码错误");
                    break;

                case eBindPhoneRes.eBindPhoneRes_AlreadyBinded:
                    TipsHelper.PopTips("已绑定过手机号");
                    break;

                case eBindPhoneRes.eBindPhoneRes_CodeTimeOut:
                    TipsHelper.PopTips("验证码超时");
                    break;

                case eBindPhoneRes.eBindPhoneRes_SysErr:
                    TipsHelper.PopTips("系统错误");
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region 修改密码
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoReqChangePwd(CallbackVo obj)
        {
            string oldPwd;
            string newPwd;
            // Parameter order is old password, then new password. An extraction error is logged
            // and nothing is sent; otherwise both strings go out unchanged.
            string str = obj.GetParams<string, string>(out oldPwd, out newPwd);
            if (!string.IsNullOrEmpty(str))
            {
                Debug.LogError(str);
                return;
            }

            var data = new C2S11204();
            data.OldPwd = oldPwd;
            data.NewPwd = newPwd;
            SendMsg(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoRspChangePwd(S2C11204 obj)
        {
            // Result 0 closes the password panel; any non-zero result is shown as a wrong old
            // password.
            int res = obj.Result;
            if (res == 0)
            {
                TipsHelper.PopTips("修改密码成功");
                DispatchEvent("RoleInfoEvent_CloseModifyPasswordPanel");
            }
            else
            {
                TipsHelper.PopTips("修改密码失败，原密码错误");
            }
        }
        #endregion

        #region 实名认证
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoReqRealName(CallbackVo obj)
        {
            string id;
            string name;
            // Parameters come as ID card number, then name. After sending,
            // GlobalClient.showLoading is turned on, and ProtoRspRealName turns it off.
            string str = obj.GetParams<string, string>(out id, out name);
            if (!string.IsNullOrEmpty(str))
            {
                Debug.LogError(str);
                return;
            }

            var data = new C2S11206();
            data.IdCardNo = id;
            data.Name = name;

            SendMsg(data);

            Singleton<GlobalClient>.Inst.showLoading = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProtoRspRealName(S2C11206 obj)
        {
            // The loading flag is cleared first, so it goes off for every result, including
            // unknown codes that reach the silent default.
            Singleton<GlobalClient>.Inst.showLoading = false;

            int res2 = obj.Result;
            var res = (eRealNameResult)res2;
            switch (res)
            {
                case eRealNameResult.eRealNameResult_OK:
                    TipsHelper.PopTips("身份验证成功");
                    // GameMgr.RealName is set to 1 only on success, and the role-info panel closes
                    // once verification is done.
                    GameMgr.RealName = 1;
                    DispatchEvent("RoleInfoEvent_CloseRoleInfoPanel");
                    break;

                case eRealNameResult.eRealNameResult_Exist:
                    TipsHelper.PopTips("身份证号码已被绑定，请更换身份证号码绑定");
                    break;

                case eRealNameResult.eRealNameResult_IdEmpty:
                    TipsHelper.PopTips("身份证号码不能为空");
                    break;

                case eRealNameResult.eRealNameResult_NameEmpty:
                    TipsHelper.PopTips("名字不能为空");
                    break;

                case eRealNameResult.eRealNameResult_Unavailable:
                    TipsHelper.PopTips("身份证号码格式错误");
                    break;

                case eRealNameResult.eRealNameResult_NameErr:
                    TipsHelper.PopTips("姓名不合法");
                    break;

                case eRealNameResult.eRealNameResult_SysErr:
                    TipsHelper.PopTips("身份验证失败，请重试");
                    break;

                default:
                    break;
            }
        }
        #endregion

        #region 修改签名
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReqSetSignTextHandler(CallbackVo callbackVo)
        {
            string newText;

            // Follows the same pattern as the rename checks. An extraction error or empty text
            // stops with the empty-signature tip, and text whose StrHelper.GetStrByteLen exceeds
            // 100 is refused before sending.
            string sErr = callbackVo.GetParams(out newText);
            if (!string.IsNullOrEmpty(sErr))
            {
                TipsHelper.PopTips("签名不能为空");
                return;
            }
            if (string.IsNullOrEmpty(newText))
            {
                TipsHelper.PopTips("签名不能为空");
                return;
            }
            if (StrHelper.GetStrByteLen(newText) > 100)
            {
                TipsHelper.PopTips("签名不能超过50个字符");
                return;
            }

            var data = new C2S11211();
            data.Signature = newText;

            SendMsg(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResSetSignTextHandler(S2C11211 msg)
        {
            // Result 0 forwards the confirmed signature text to the panel, except when it is null,
            // which is only logged. Any other result dispatches a failure event with no payload.
            if (msg.Result == 0)
            {
                if (msg.Signature == null)
                {
                    UnityEngine.Debug.LogError("msg.Signature == null");
                    return;
                }
                DispatchEvent("RoleInfoEvent_ResSetSignText", msg.Signature);
            }
            else
            {
                DispatchEvent("RoleInfoEvent_ResSetFailedSign");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResLogSignTextHandler(S2C11212 msg)
        {
            // Stores the pushed signature in UserCache.Inst.SignCache without dispatching any
            // event.
            UserCache.Inst.SignCache = msg.Signature;
        }
        #endregion

        #region 属性设置
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetName(string value)
        {
            // Does nothing when the name is unchanged. Otherwise it writes the new name into the
            // cached Self entry and sends the notification with the previous name as payload, so
            // listeners can compare old and new.
            if (mCache.Self.Name == value) return;
            var toValue = mCache.Self.Name;
            mCache.Self.Name = value;
            SendNotify("UserNotify_ChangeName", toValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFace(int value)
        {
            // Uses the same early return and old-value payload as SetName: the notification
            // carries the previous face id, read before the cache is overwritten.
            if (mCache.Self.Face == value) return;
            var toValue = mCache.Self.Face;
            mCache.Self.Face = value;
            SendNotify("UserNotify_ChangeName", toValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRank(int value)
        {
            // Captures the previous rank before writing, so StatisticsModule gets both values. For
            // example, moving from 4 to 5 calls UpdateUserLevel(4, 5), and the notification
            // carries 4.
            if (mCache.Self.Rank == value) return;
            var toValue = mCache.Self.Rank;
            mCache.Self.Rank = value;

            MonSingleton<StatisticsModule>.Inst.UpdateUserLevel(toValue, value);

            SendNotify("UserNotify_ChangeRank", toValue);
        }
        #endregion

        #region 页面
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowBindPhonePanel()
        {
            // Shows a tip instead of opening the panel when the cache already marks the phone as
            // bound.
            if (AppCache.UserCache.PhoneBinded)
            {
                TipsHelper.PopTips("已经完成绑定，不需要再进行绑定");
                return;
            }

            OpenPanel("BindPhonePanel");
        }

        //打开设置密码的界面
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowPwSettingPanel()
        {
            // Checks run in order. An existing safe password shows a message box built from tip
            // 2083 and stops. Otherwise the settings panel opens only if a phone is bound; without
            // one, the box offers to go bind one, handled by NoBindPhoneHandler.
            if (AppCache.UserCache.HasSafePwd)
            {
                Helpers.TipsHelper.ShowMsgBoxByTips(2083, null, "提示", null, Button.Ok, "确认");
                return;
            }

            if (AppCache.UserCache.PhoneBinded)
            {
                OpenPanel("PassWordSettingsPanel");
            }
            else
            {
                Helpers.TipsHelper.ShowMsgBox("必需先绑定手机才能设置安全密码", "提示", NoBindPhoneHandler, Button.OkCancel, "去绑定", "取消");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoBindPhoneHandler(Button button)
        {
            // Only the Ok button leads anywhere. It goes through ShowBindPhonePanel, so the
            // already-bound check still applies.
            if (button == Button.Ok)
            {
                ShowBindPhonePanel();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowRoleInfoPanel()
        {
            OpenPanel("RoleInfoPanel");
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowRankLvPanelHandler(CallbackVo callbackVo)
        {
            // Opens the help panel through PanelMgr directly instead of the module's OpenPanel,
            // and ignores the event parameters.
            Singleton<PanelMgr>.Inst.OpenPanel("RankLevelHelpPanel");
        }

        #region 英雄
        /// <summary>
        /// Registers the hero-change listener. It is called from OnInit, and OnDispose_Battle is
        /// its counterpart called from OnDispose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnInit_Battle()
        {
            // Change hero
            AddMsgListener<S2C10201>(ChangeHeroHandler);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDispose_Battle()
        {

        }
        
        /// <summary>
        /// 修改英雄
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeHero(int id = 0)
        {
            // Sends through NetMgr.Inst rather than the module's SendMsg, and the default id of 0
            // is sent as is. The reply arrives in ChangeHeroHandler.
            var data = new C2S10201();
            data.HeroId = id;
            NetMgr.Inst.SendMsg(data);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeHero(int type, int lv)
        {
            // Resolves the hero id from type and level with GameMgr.GetHeroIdByParam, then sends
            // it through the single-id overload.
            var id = GameMgr.GetHeroIdByParam(type, lv);
            
            ChangeHero(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeHeroHandler(S2C10201 msg)
        {
            // Read before curHero is overwritten, so the notification can carry the previous hero.
            var oldHero = GameMgr.curHero;
            // The reply can concern any player, identified by Uin. When
            // MonSingleton<Battle>.IsExist(false, true) reports an instance, the battle is updated
            // for that player. Local hero state changes only when Uin is the current user.
            if (Core.MonSingleton<global::Battle>.IsExist(false, true))
            {
                Core.MonSingleton<global::Battle>.Inst.CliChangeHero(msg.Uin, msg.HeroId);
            }
            if (GameMgr.userID == msg.Uin)
            {
                Debug.Log("current hero id: " + msg.HeroId);
                GameMgr.curHero = msg.HeroId;
                // The VIP cache weapon id is the hero id divided by 100 with integer division; for
                // example, hero 305 gives 3.
                Singleton<Data.Model.Vip.VipCache>.Inst.CurWeaponId = msg.HeroId / 100;
                SendNotify("UserNotify_ChangeHero", oldHero);
            }
        }
        #endregion
    }
}
