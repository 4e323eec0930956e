/*
 * Sets up the shared UI when the module starts: it registers component extensions for several
 * package items and registers the message box panel. It also listens for server messages about
 * horn counts, horn text and function switches. Horn text is stripped of line breaks and trimmed,
 * then sent as a notification carrying the sender id, nick and content. Horn counts are written to
 * the user cache. Switch messages update entries of the shared switch array by their type index,
 * and one update notification follows each message. Loading a URL enables a web view component,
 * loads the page and disables the component again.
 */
using System;
using Core;
using Core.Module;
using Core.Panel;
using Data;
using Data.Model.Common;
using Data.Share;
using FairyGUI;
using Module.Common.View;
using Net;
using Protocol.Attr;
using Protocol.Authorize;
using Protocol.Common;
using Protocol.Share;
using UIBase;
using UIBase.Common;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;
using Component = UnityEngine.Component;
using Object = UnityEngine.Object;

namespace Module.Common
{
    public class CommonModule : BaseModule<CommonModule>
    {
        public const string WebApiKefu = "https://chat8.live800.com/live800/chatClient/chatbox.jsp?companyID=YOUR_COMPANY_ID&configID=YOUR_CONFIG_ID&jid=YOUR_JID&s=1";
        private WebViewBehavior mWebView;

        protected override string GetId()
        {
            return "Common";
        }

        protected override void OnInit()
        {
            // The web view is created only here and left disabled, so OnInit must have run before
            // LoadUrl or OpenKefuWnd is called.
            mWebView = gameObject.AddComponent<WebViewBehavior>();
            mWebView.enabled = false;
            CommonBinder.BindAll();
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkakrl66p", typeof(Tips));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkorsb2z", typeof(UserInfoTopBar));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkze43668", typeof(BtnOnlineReward));
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilkqjot66z", typeof(BroadCastView));
            RegisterPanel<MsgBox>("Common.MsgBoxPanel", "ui://3vho0ilklgic4b", LayerType.Top);
            OnInit_Horn();
            OnInit_Switch();
        }

        protected override bool IsGlobalModule()
        {
            return true;
        }

        protected override void OnDispose()
        {
            OnDispose_Switch();
            OnDispose_Horn();
        }

        public void ShowMsgBox(string msg, string title = "提示", Action<MsgBox.Button> callback = null,MsgBox.Button btn = MsgBox.Button.Ok,string btn1Name = "确认", string btn2Name = "取消")
        {
            // The arguments are passed to the panel by position, so their order must match what
            // the panel reads.
            Singleton<PanelMgr>.Inst.OpenPanel("MsgBoxPanel", msg, title, callback,btn,btn1Name,btn2Name);
        }

        public void OpenKefuWnd()
        {
            LoadUrl(WebApiKefu);
        }

        public void LoadUrl(string url)
        {
            // The component is enabled only for the duration of the LoadURL call.
            mWebView.enabled = true;
            mWebView.LoadURL(url);
            mWebView.enabled = false;
        }

        #region 喇叭广播

        protected void OnInit_Horn()
        {
            UIObjectFactory.SetPackageItemExtension("ui://3vho0ilknhxu68o", typeof(HornInfoPanel));
            AddMsgListener<S2C11213>(ResHornNumHandler);
            AddMsgListener<S2C11003>(ResHornTextHandler);
        }

        protected void OnDispose_Horn()
        {
        }

        private void ResHornTextHandler(S2C11003 msg)
        {
            // Example: "hi\r\nthere " becomes "hithere", because line breaks are removed before
            // Trim runs.
            var content = msg.Content.Replace("\n", string.Empty).Replace("\r", string.Empty).Trim();
            // Uin is cast to int before it goes into the notification payload.
            SendNotify("CommonNotify_RevHornText", new object[] { (int) msg.Uin, msg.Nick, content }, false, true);
        }

        private void ResHornNumHandler(S2C11213 msg)
        {
            AppCache.UserCache.HornNum = msg.Horn;
        }
        #endregion

        #region 控制开关

        private void OnInit_Switch()
        {
            AddMsgListener<S2C10012>(SwitchFunHandler);
        }

        private void SwitchFunHandler(S2C10012 msg)
        {
            var switchArr = AppCache.CommonCache.SwitchMap;
            foreach (var tmpInfo in msg.SwitchInfo)
            {
                // A type outside the array bounds is skipped rather than throwing. For example,
                // with 10 slots, type -1 and type 10 are both ignored.
                if (tmpInfo.Type < 0 || tmpInfo.Type >= switchArr.Length) continue;
                var switchVo = switchArr[tmpInfo.Type];
                switchVo.SetDataByInfo(tmpInfo);
            }
            // This is sent once after the whole batch, even if every entry was skipped.
            SendNotify("CommonNotify_UpdateSwitch", null, false, true);
        }
        private void OnDispose_Switch()
        {
        }
        #endregion
    }
}
