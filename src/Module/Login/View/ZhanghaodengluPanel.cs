// ------------------------------------------------------------------
//  Description : 账号登陆面板
//  Create Date : 2017-02-10
// ------------------------------------------------------------------
using Core;
using DG.Tweening;
using FairyGUI;
using Helpers;
using Model.Login;
using UIBase.Common;
using UIBase.Login;
using UnityEngine;

namespace Module.Login.View
{
    /// <summary>
    /// Lets the player enter m_haoMa and m_shuzhiZUhe values and request an account login. OnOpen
    /// subscribes handlers to the frame's close button, m_kuaishuDenglu, the m_yongHu link,
    /// m_zhaoHui and the owner's CloseLoginPanels event, and it prefills both fields from GameMgr;
    /// OnClose removes the same handlers. OnQuickLogin checks the input, stores the values on
    /// GameMgr, turns on GlobalMono's AutoLogin and dispatches UseAccountLogin. Other panels are
    /// reached through LoginModule.
    /// </summary>
    public class ZhanghaodengluPanel : UIBaseZhanghaodengluPanel
    {
        /// <summary>
        /// Button form of m_gouXuan, read in OnQuickLogin; its selected state is the last gate
        /// before login.
        /// </summary>
        private GButton mGouXuan;

        public ZhanghaodengluPanel()
            : base()
        {

        }

        protected override void OnInit()
        {
            this.mGouXuan = m_gouXuan.asButton;
        }

        /// <summary>
        /// Each Add here has a matching Remove in OnClose with the same delegate, so both lists
        /// must change together.
        /// </summary>
        public override bool OnOpen(params object[] paramList)
        {
            ((UIBaseInfoFrame)m_frameInfo).m_btnClose.onClick.Add(ClosePanel);
            m_kuaishuDenglu.onClick.Add(this.OnQuickLogin);
            m_yongHu.onClickLink.Add(this.ShowUserAgreementPanel);
            m_zhaoHui.onClick.Add(this.ShowFindPasswordPanel);
            // Lets other login flows close this panel through the owner's event, without the
            // cancel sound.
            mOwner.AddEventListener(LoginEvent.CloseLoginPanels, this.ClosePanelWithoutPlaySound);

            // The password is prefilled only when a stored phone exists; otherwise both fields are
            // set to empty, so a null phone ends up as an empty string.
            m_haoMa.text = GameMgr.GetPhone();
            if (!string.IsNullOrEmpty(m_haoMa.text))
            {
                m_shuzhiZUhe.text = GameMgr.GetPwd();
            }
            else
            {
                m_haoMa.text = string.Empty;
                m_shuzhiZUhe.text = string.Empty;
            }

            return true;
        }

        protected override void OnClose()
        {
            ((UIBaseInfoFrame)m_frameInfo).m_btnClose.onClick.Remove(ClosePanel);
            m_kuaishuDenglu.onClick.Remove(OnQuickLogin);
            m_yongHu.onClickLink.Remove(this.ShowUserAgreementPanel);
            m_zhaoHui.onClick.Remove(this.ShowFindPasswordPanel);
            mOwner.RemoveEventListener(LoginEvent.CloseLoginPanels, this.ClosePanelWithoutPlaySound);
        }

        /// <summary>
        /// Checks run in a fixed order (account empty, account format, password empty, password
        /// length, agreement ticked). The first failure shows a message box and returns without
        /// dispatching.
        /// </summary>
        private void OnQuickLogin()
        {
                string zhi;
                string shuzi;

                AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
                zhi = m_haoMa.text;
                shuzi = m_shuzhiZUhe.text;

                if (string.IsNullOrEmpty(zhi))
                {
                    Helpers.TipsHelper.ShowMsgBox("帐号不能为空！", "提示信息", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                    return;
                }
                else if (!Helpers.PhoneHelper.CheckPhoneNum(zhi))
                {
                    Helpers.TipsHelper.ShowMsgBox("帐号错误！", "提示信息", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                    return;
                }

                if (string.IsNullOrEmpty(shuzi))
                {
                    Helpers.TipsHelper.ShowMsgBox("密码不能为空！", "提示信息", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                    return;
                }
                else if (shuzi.Length > 16 || shuzi.Length < 8)
                {
                    Helpers.TipsHelper.ShowMsgBox("密码输入不正确！", "提示信息", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                    return;
                }

                if (this.mGouXuan.selected == false)
                {
                    Helpers.TipsHelper.ShowMsgBox("勾选同意游戏使用许可及服务协议后可进入游戏！", "提示", null, Module.Common.View.MsgBox.Button.Ok, "确认", "取消");
                    return;
                }

				// The values travel on GameMgr fields, not in the event, whose payload is null.
				// They are set before the dispatch, so listeners that react at once can read
				// SwitchAccount and SwitchPwd.
				GameMgr.SwitchAccount = zhi;
				GameMgr.SwitchPwd = shuzi;
				MonSingleton<GlobalMono>.Inst.AutoLogin = true;
                mOwner.DispatchEvent(LoginEvent.UseAccountLogin, null);
        }

        /// <summary>
        /// Bound to the frame's close button; it plays the cancel sound before closing.
        /// </summary>
        private void ClosePanel()
        {
            AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
            this.Close();
        }

        /// <summary>
        /// 关闭界面但不改变音效
        /// 这里接受参数，是因为事件系统传入进来就可以直接订阅事件
        /// </summary>
        /// <param name="vo"></param>
        private void ClosePanelWithoutPlaySound(Core.Module.CallbackVo vo)
        {
            this.Close();
        }
        
        private void ShowFindPasswordPanel()
        {
            MonSingleton<LoginModule>.Inst.ShowFindPasswordBackPanel();
        }
        private void ShowUserAgreementPanel()
        {
            MonSingleton<LoginModule>.Inst.ShowUserAgreementPanel();
        }
    }
}
