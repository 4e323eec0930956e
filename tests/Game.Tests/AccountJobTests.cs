using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.GameSession;

namespace Game.Tests
{
    /// <summary>The account jobs: phone login, user agreement, find password, QQ/WeChat, switch account, return and quit.</summary>
    public class AccountJobTests
    {
        private const string Phone = "13800138000";

        /// <summary>A session at the login screen; with a phone account (password abc12345) on the server when named.</summary>
        private static GameSession AtLogin(string name = null)
        {
            GameSession s = GameSession.Start();
            if (name != null)
            {
                s.ServerGet("/test/set?device=other&Phone=" + Phone + "&Password=abc12345&Name=" + name);
            }
            Assert.True(s.Until("btnStartPlay", 30), s.Output);
            return s;
        }

        /// <summary>Clicks the button and expects the message box text, then closes the box.</summary>
        private static void Refused(GameSession s, string button, string text)
        {
            Ok(s.Click(button));
            Assert.True(s.Until(text, 3), s.Screen());
            Ok(s.Click("btnOk"));
            s.Wait(0.5);
            Assert.DoesNotContain(text, s.Screen());
        }

        [Fact]
        public void PhoneLoginChecksEachFieldAndTheAgreement()
        {
            using GameSession s = AtLogin();
            Ok(s.Click("LoginPanel/btnAccountLogin"));
            s.Wait(0.5);
            Refused(s, "kuaishuDenglu", "帐号不能为空！");
            Ok(s.Type("haoMa", "12345678901"));
            Refused(s, "kuaishuDenglu", "帐号错误！");
            Ok(s.Type("haoMa", Phone));
            Refused(s, "kuaishuDenglu", "密码不能为空！");
            Ok(s.Type("shuzhiZUhe", "abc1234"));
            Refused(s, "kuaishuDenglu", "密码输入不正确！");
            Ok(s.Type("shuzhiZUhe", "abc12345"));
            Refused(s, "kuaishuDenglu", "勾选同意游戏使用许可及服务协议后可进入游戏！");
            Assert.DoesNotContain("<- 10000", s.ServerOutput);
        }

        [Fact]
        public void PhoneLoginIsRefusedWithAWrongPasswordThenReachesTheLobbyAndIsRemembered()
        {
            using GameSession s = AtLogin("老王");
            Ok(s.Click("LoginPanel/btnAccountLogin"));
            s.Wait(0.5);
            Ok(s.Type("haoMa", Phone));
            Ok(s.Type("shuzhiZUhe", "wrong1234"));
            Ok(s.Click("gouXuan"));
            Refused(s, "kuaishuDenglu", "帐号密码错");
            Ok(s.Type("shuzhiZUhe", "abc12345"));
            Ok(s.Click("kuaishuDenglu"));
            Assert.True(s.Until("RoomListPanel", 10), s.Output);
            Assert.Contains("txtUserName: text \"老王\"", s.Screen());
            // the server's prompt 2 sends the player back to the login, where the account panel shows the phone and password
            s.ServerGet("/test/push?msg=11100&Id=2&Type=1&Content=" + System.Uri.EscapeDataString("帐号在别处登录"));
            Assert.True(s.Until("帐号在别处登录", 3));
            Ok(s.Click("btnOk"));
            Assert.True(s.Until("btnStartPlay", 10), s.Output);
            Ok(s.Click("LoginPanel/btnAccountLogin"));
            s.Wait(0.5);
            string screen = s.Screen();
            Assert.Contains("haoMa: input \"" + Phone + "\"", screen);
            Assert.Contains("shuzhiZUhe: input \"abc12345\"", screen);
        }

        [Fact]
        public void AgreementOpensFromTheLinkAndCloses()
        {
            using GameSession s = AtLogin();
            Ok(s.Click("LoginPanel/btnAccountLogin"));
            s.Wait(0.5);
            Ok(s.Click("ZhanghaodengluPanel/yongHu"));
            Assert.True(s.Until("YonghuxieyiPanel", 2));
            Assert.Contains("游戏使用许可及服务协议：", s.Screen());
            Ok(s.Click("YonghuxieyiPanel/frameInfo/btnClose"));
            s.Wait(0.5);
            string screen = s.Screen();
            Assert.DoesNotContain("YonghuxieyiPanel", screen);
            Assert.Contains("ZhanghaodengluPanel", screen);
        }

        [Fact]
        public void FindPasswordChecksEachField()
        {
            using GameSession s = AtLogin();
            Ok(s.Click("LoginPanel/btnAccountLogin"));
            s.Wait(0.5);
            Ok(s.Click("zhaoHui"));
            s.Wait(0.5);
            Refused(s, "yanZheng", "请正确输入手机号码！");
            // a good number that no account has: the server refuses, the button counts down all the same
            Ok(s.Type("shouJiHaoMa", "13900139000"));
            Refused(s, "yanZheng", "获取验证码失败:该手机号未绑定帐号！");
            Assert.Matches("yanZheng: button \"1[78][0-9]s\"", s.Screen());
            Ok(s.Type("shouJiHaoMa", "1390013900"));
            Refused(s, "queRen", "请正确输入手机号码！");
            Ok(s.Type("shouJiHaoMa", "13900139000"));
            Ok(s.Type("zhiMuZuHe1", "abc123"));
            Refused(s, "queRen", "请输入8-16位字母和数字组合密码！");
            Ok(s.Type("zhiMuZuHe1", "abc12345"));
            Ok(s.Type("zhiMuZuHe2", "abc12346"));
            Refused(s, "queRen", "请确认两次密码输入相同！");
            Ok(s.Type("zhiMuZuHe2", "abc12345"));
            Refused(s, "queRen", "验证码错误！");
            Assert.DoesNotContain("<- 10010", s.ServerOutput);
        }

        [Fact]
        public void FindPasswordBySmsSetsTheNewPasswordAndLogsIn()
        {
            using GameSession s = AtLogin("老王");
            Ok(s.Click("LoginPanel/btnAccountLogin"));
            s.Wait(0.5);
            Ok(s.Click("zhaoHui"));
            s.Wait(0.5);
            Ok(s.Type("shouJiHaoMa", Phone));
            Ok(s.Click("yanZheng"));
            s.Wait(1);
            Assert.Matches("yanZheng: button \"17[0-9]s\"", s.Screen());
            string code = Regex.Match(s.ServerOutput, "sms " + Phone + " code (\\d+)").Groups[1].Value;
            Assert.NotEqual("", code);
            Ok(s.Type("zhiMuZuHe1", "newpass99"));
            Ok(s.Type("zhiMuZuHe2", "newpass99"));
            Ok(s.Type("shoujiYanzhengma", code == "111111" ? "222222" : "111111"));
            Refused(s, "queRen", "找回密码失败:验证码错误");
            Ok(s.Type("shoujiYanzhengma", code));
            Ok(s.Click("queRen"));
            // the new password logs in by itself (C2S10000 with the phone account)
            Assert.True(s.Until("RoomListPanel", 10), s.Output);
            Assert.Contains("txtUserName: text \"老王\"", s.Screen());
        }

        [Fact]
        public void QqAndWechatButtonsFallBackToTheDeviceLogin()
        {
            using GameSession s = AtLogin();
            Ok(s.Click("LoginPanel/btnQq"));
            Assert.True(s.Until("RoomListPanel", 10), s.Output);
            Assert.Contains("txtUserName: text \"玩家", s.Screen());
            Assert.Contains("<- 10000", s.ServerOutput);
        }

        [Fact]
        public void SwitchAccountReturnToLoginAndQuit()
        {
            using GameSession s = AtLogin("老王");
            Ok(s.Click("LoginPanel/btnStartPlay"));
            Assert.True(s.Until("RoomListPanel", 20), s.Output);
            // switch account from the role info panel's account tab, with its checks
            Ok(s.Click("infoBar/texHeadIcon"));
            Assert.True(s.Until("RoleInfoPanel", 2));
            Ok(s.Click("RoleInfoPanel/tabAccount"));
            Ok(s.Click("btnChangeAccount"));
            Assert.True(s.Until("请输入手机号码", 1));
            Ok(s.Type("txtPhone", "23800138000"));
            Ok(s.Click("btnChangeAccount"));
            Assert.True(s.Until("手机号码格式不正确", 1));
            Ok(s.Type("txtPhone", Phone));
            Ok(s.Click("btnChangeAccount"));
            Assert.True(s.Until("请输入密码", 1));
            Ok(s.Type("txtPwd", "abc12345"));
            Ok(s.Click("btnChangeAccount"));
            Assert.True(s.Until("老王", 10), s.Output);
            Assert.Contains("RoomListPanel", s.Screen());
            // the server's prompt 14 sends the player to the lobby
            s.ServerGet("/test/push?msg=11100&Id=14&Type=1&Content=" + System.Uri.EscapeDataString("房间已关闭"));
            Assert.True(s.Until("房间已关闭", 3));
            Ok(s.Click("btnOk"));
            s.Wait(2);
            Assert.Contains("RoomListPanel", s.Screen());
            // Escape in the lobby asks to return to the login; Escape at the login asks to quit, and quits
            Ok(s.Key("Escape"));
            Assert.True(s.Until("是否返回登录界面", 2));
            Ok(s.Click("btnOk"));
            Assert.True(s.Until("btnStartPlay", 10), s.Output);
            Assert.DoesNotContain("RoomListPanel", s.Screen());
            Ok(s.Key("Escape"));
            Assert.True(s.Until("是否退出游戏", 2));
            Ok(s.Click("btnOk"));
            // the host ends its command loop on Application.Quit
            for (int i = 0; i < 50 && !s.Output.Contains("ok: Application.Quit"); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Contains("ok: Application.Quit", s.Output);
        }
    }
}
