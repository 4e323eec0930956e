using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>Role info: profile, nickname, head, signature, rank help; phone, passwords, real name.</summary>
    public class RoleInfoJobTests
    {
        /// <summary>/test/set with each value escaped: "device=x", ("Name", "老兵"), ...</summary>
        private static string Set(GameSession s, string who, params (string, object)[] fields)
        {
            return s.ServerGet("/test/set?" + who + string.Concat(fields.Select(f => "&" + f.Item1 + "=" + Uri.EscapeDataString(f.Item2.ToString()))));
        }

        /// <summary>The last "SMS" the server stand-in sent.</summary>
        private static string LastSmsCode(GameSession s)
        {
            MatchCollection m = Regex.Matches(s.ServerOutput, @"sms \d+ code (\d+)");
            Assert.True(m.Count > 0, s.ServerOutput);
            return m[m.Count - 1].Groups[1].Value;
        }

        private static int Received(GameSession s, int msg)
        {
            return Regex.Matches(s.ServerOutput, "<- " + msg + "\\b").Count;
        }

        private static void OpenRoleInfo(GameSession s)
        {
            s.Click("infoBar/texHeadIcon");
            Assert.True(s.Until("RoleInfoPanel", 2), s.Output);
        }

        private static void Expect(GameSession s, string text)
        {
            Assert.True(s.Until(text, 2), "expected \"" + text + "\"\n" + s.Screen());
        }

        [Fact]
        public void J31ProfileNicknameHeadSignatureAndRankHelp()
        {
            using GameSession s = GameSession.Start();
            // an account with a bound phone, logged into through the profile's switch-account tab
            string uin = Set(s, "device=veteran", ("Phone", "13900000031"), ("Password", "pass1234"), ("Name", "老兵"), ("Gold", 60000),
                ("ChangeNameCount", 1), ("Rank", 3), ("RankPoint", 700), ("Vip", 1), ("Signature", "旧签名"), ("LastLoginLocation", "广东深圳"));
            s.ToLobby();
            OpenRoleInfo(s);
            s.Click("RoleInfoPanel/tabAccount");
            s.Type("RoleInfoPanel/txtPhone", "13900000031");
            s.Type("RoleInfoPanel/txtPwd", "pass1234");
            s.Click("RoleInfoPanel/btnChangeAccount");
            Assert.True(s.Until("txtUserName: text \"老兵\"", 15), s.Output);

            OpenRoleInfo(s);
            string screen = s.Screen();
            Assert.Contains("txtUserName: text \"老兵\"", screen);
            Assert.Contains("txtRank: text \"上士\"", screen);
            Assert.Contains("txtProgress: text \"700/2600\"", screen);
            Assert.Contains("txtVip: text \"1\"", screen);
            Assert.Contains("txtSign: text \"旧签名\"", screen);
            Assert.Contains("txtUserId: text \"" + uin + "\"", screen);
            Assert.Contains("txtLoginAddr: text \"广东深圳\"", screen);

            // nickname: the second change costs 50000; gold and the name follow the server's answer
            s.Click("RoleInfoPanel/btnModifyNick");
            Expect(s, "修改需要花费50000金币");
            s.Type("ModifiedNicknamePanel/txtCode", "新名字");
            s.Click("ModifiedNicknamePanel/btnUnsetPwdOk");
            Expect(s, "修改昵称成功");
            screen = s.Screen();
            Assert.DoesNotContain("ModifiedNicknamePanel", screen);
            Assert.Contains("labGoldCount: label \"10000\"", screen);
            Assert.Equal(2, Regex.Matches(screen, "txtUserName: text \"新名字\"").Count); // top bar and profile
            s.Click("RoleInfoPanel/btnModifyNick");
            Expect(s, "修改需要花费100000金币");
            s.Click("ModifiedNicknamePanel/btnRechargeBack");

            // head: a VIP-2 face only tips; a rank-3 face is taken
            s.Click("RoleInfoPanel/btnSelectHead");
            s.Select("SelectHeadPanel/listFace", 3);
            Expect(s, "会员等级达到2解锁");
            Assert.Equal(0, Received(s, 11200));
            s.Click("SelectHeadPanel/btnUnsetPwdOk"); // still picked: the server refuses it
            s.Wait(1);
            Assert.DoesNotContain("头像修改成功", s.Screen());
            s.Select("SelectHeadPanel/listFace", 2);
            s.Click("SelectHeadPanel/btnUnsetPwdOk");
            Expect(s, "头像修改成功");
            Assert.Equal(2, Received(s, 11200));

            // signature: a sensitive word is refused, the text is trimmed, then 60 s must pass
            s.Click("RoleInfoPanel/btnEditorSign");
            s.Type("EditorSignPanel/txtEditorSign", "含敏感词");
            s.Click("EditorSignPanel/btnOk");
            Expect(s, "更新签名失败，包含敏感词！");
            s.Type("EditorSignPanel/txtEditorSign", "   新的签名");
            s.Click("EditorSignPanel/btnOk");
            Expect(s, "更新签名成功！");
            Assert.Contains("txtSign: text \"新的签名\"", s.Screen());
            s.Click("RoleInfoPanel/btnEditorSign");
            s.Type("EditorSignPanel/txtEditorSign", "再改");
            s.Click("EditorSignPanel/btnOk");
            Expect(s, "操作太频繁，请稍后再试");
            s.Click("MsgBoxPanel/btnOk");
            s.Wait(60);
            s.Click("EditorSignPanel/btnOk");
            Expect(s, "txtSign: text \"再改\"");
            Assert.Equal(3, Received(s, 11211));

            // rank help: the rank table
            s.Click("RoleInfoPanel/btnHelp");
            Assert.True(s.Until("RankLevelHelpPanel", 2), s.Output);
            screen = s.Screen();
            Assert.Contains("txtName: text \"下士\"", screen);
            Assert.Contains("txtRankPoint: text \"500\"", screen);
        }

        [Fact]
        public void J32BindPhoneChangePasswordSafePasswordAndRealName()
        {
            using GameSession s = GameSession.Start();
            s.ToLobby();
            OpenRoleInfo(s);
            Assert.Contains("cType=1:unbound", s.Screen());

            // bind a phone: the code comes by "SMS", the button counts 180 s down
            s.Click("RoleInfoPanel/btnBindPhone");
            s.Type("BindPhonePanel/txtPhone", "13800138000");
            s.Click("BindPhonePanel/btnGetCode");
            Expect(s, "179秒后重发");
            s.Type("BindPhonePanel/txtCode", LastSmsCode(s));
            s.Type("BindPhonePanel/txtPwd", "abcd1234");
            s.Type("BindPhonePanel/txtPwd2", "abcd1234");
            s.Click("BindPhonePanel/btnUnsetPwdOk");
            Expect(s, "绑定成功");
            Assert.DoesNotContain("BindPhonePanel", s.Screen());
            Assert.Contains("cType=0:bound", s.Screen());
            s.Click("RoleInfoPanel/btnBindPhone");
            Expect(s, "已经完成绑定，不需要再进行绑定");

            // the login password, now that a phone is bound
            s.Click("RoleInfoPanel/btnModifyPassword");
            s.Type("ModifyPasswordPanel/txtOldPwd", "wrongpwd1");
            s.Type("ModifyPasswordPanel/txtNewPwd", "newpass99");
            s.Type("ModifyPasswordPanel/txtNewPwd2", "newpass99");
            s.Click("ModifyPasswordPanel/btnUnsetPwdOk");
            Expect(s, "修改密码失败，原密码错误");
            s.Type("ModifyPasswordPanel/txtOldPwd", "abcd1234");
            s.Click("ModifyPasswordPanel/btnUnsetPwdOk");
            Expect(s, "修改密码成功");
            Assert.DoesNotContain("ModifyPasswordPanel", s.Screen());

            // the exchange safe password: 4 characters, twice, and the code sent to the bound phone
            s.Click("RoleInfoPanel/btnPassWord");
            s.Click("PassWordSettingsPanel/btnGetCode");
            Expect(s, "btnGetCode: button \"180s\"");
            s.Type("PassWordSettingsPanel/txtPwd1", "123");
            s.Click("PassWordSettingsPanel/btnSetPwd");
            Expect(s, "安全密码必须为4位");
            s.Click("MsgBoxPanel/btnOk");
            s.Type("PassWordSettingsPanel/txtPwd1", "1234");
            s.Type("PassWordSettingsPanel/txtPwd2", "1234");
            s.Click("PassWordSettingsPanel/btnSetPwd");
            Expect(s, "请输入验证码");
            s.Click("MsgBoxPanel/btnOk");
            s.Type("PassWordSettingsPanel/txtCode", LastSmsCode(s));
            s.Click("PassWordSettingsPanel/btnSetPwd");
            s.Wait(0.5);
            Assert.DoesNotContain("PassWordSettingsPanel", s.Screen());
            s.Click("RoleInfoPanel/btnPassWord");
            Expect(s, "您已设置过安全密码");
            s.Click("MsgBoxPanel/btnOk");

            // real name: the tab closes the profile once verified, then refuses to open
            s.Click("RoleInfoPanel/tabRealName");
            s.Type("RoleInfoPanel/txtIdentity", "11010119900307123X");
            s.Type("RoleInfoPanel/txtName", "张三");
            s.Click("RoleInfoPanel/btnConfirm");
            Expect(s, "身份验证成功");
            Assert.DoesNotContain("RoleInfoPanel", s.Screen());
            OpenRoleInfo(s);
            s.Click("RoleInfoPanel/tabRealName");
            Expect(s, "已实名认证，不需要再认证");
            Assert.Contains("cSubTab=0:0", s.Screen());
            foreach (int msg in new[] { 11202, 11203, 11312, 11302, 11206 })
            {
                Assert.Equal(1, Received(s, msg));
            }
            Assert.Equal(2, Received(s, 11204));
        }

        [Fact]
        public void NicknameRules()
        {
            using GameSession s = GameSession.Start();
            Set(s, "device=other", ("Name", "占用名"));
            s.ToLobby();
            OpenRoleInfo(s);
            s.Click("RoleInfoPanel/btnModifyNick");
            Assert.Contains("txtTips: text \"\"", s.Screen()); // the first change is free
            (string name, string text)[] refused =
            {
                ("", "名字不能为空"),
                ("一二三四五六七八", "名字太长"),       // 16 bytes
                ("abcdefghijklmno", "名字太长"),        // 15 bytes
            };
            foreach ((string name, string text) in refused)
            {
                s.Type("ModifiedNicknamePanel/txtCode", name);
                s.Click("ModifiedNicknamePanel/btnUnsetPwdOk");
                Expect(s, text);
                s.Wait(3); // the tip goes
            }
            Assert.Equal(0, Received(s, 11201));
            (string name, string text)[] answered =
            {
                ("占用名", "名字已经重名"),
                ("管理员小王", "不能使用非法名字"),
                ("a b", "使用了非法字符串"),
            };
            foreach ((string name, string text) in answered)
            {
                s.Type("ModifiedNicknamePanel/txtCode", name);
                s.Click("ModifiedNicknamePanel/btnUnsetPwdOk");
                Expect(s, text);
                s.Wait(3);
            }
            Assert.Equal(3, Received(s, 11201));
            // 14 bytes is allowed; the next change costs 50000 and 10000 gold is not enough
            s.Type("ModifiedNicknamePanel/txtCode", "一二三四五六七");
            s.Click("ModifiedNicknamePanel/btnUnsetPwdOk");
            Expect(s, "修改昵称成功");
            s.Click("RoleInfoPanel/btnModifyNick");
            s.Type("ModifiedNicknamePanel/txtCode", "一二三四五六七");
            s.Click("ModifiedNicknamePanel/btnUnsetPwdOk");
            Expect(s, "金币不足");
            Assert.Equal(4, Received(s, 11201));
        }

        [Fact]
        public void BindPhoneChecks()
        {
            using GameSession s = GameSession.Start();
            Set(s, "device=other", ("Phone", "13700000000"), ("Password", "pass1234"));
            s.ToLobby();
            OpenRoleInfo(s);
            // the safe password and the login password both need a bound phone first
            s.Click("RoleInfoPanel/btnPassWord");
            Expect(s, "必需先绑定手机才能设置安全密码");
            s.Click("MsgBoxPanel/btnCancel");
            s.Click("RoleInfoPanel/btnModifyPassword");
            Expect(s, "未设置密码，请先进行绑定");
            Assert.Contains("BindPhonePanel", s.Screen());

            (string phone, string text)[] codeChecks =
            {
                ("", "手机号码不能为空"),
                ("12345678901", "手机号码格式不正确"),
                ("13700000000", "手机号已绑定其他帐号，请更换手机号！"),
            };
            foreach ((string phone, string text) in codeChecks)
            {
                s.Type("BindPhonePanel/txtPhone", phone);
                s.Click("BindPhonePanel/btnGetCode");
                Expect(s, text);
                s.Wait(3);
            }
            Assert.Equal(1, Received(s, 11202));

            s.Type("BindPhonePanel/txtPhone", "13800138000");
            s.Click("BindPhonePanel/btnGetCode");
            Expect(s, "179秒后重发");
            (string field, string value, string text)[] okChecks =
            {
                ("txtCode", "", "验证码不能为空"),
                ("txtCode", "12", "请输入4位验证码"),
                ("txtCode", "0000", "密码不能为空"),
                ("txtPwd", "abc", "密码为8~16位字母和数字组合"),
                ("txtPwd", "abcd1234", "确认密码不能为空"),
                ("txtPwd2", "abcd12345", "两次输入密码不相同"),
            };
            foreach ((string field, string value, string text) in okChecks)
            {
                s.Type("BindPhonePanel/" + field, value);
                s.Click("BindPhonePanel/btnUnsetPwdOk");
                Expect(s, text);
                s.Wait(3);
            }
            Assert.Equal(0, Received(s, 11203));
            s.Type("BindPhonePanel/txtPwd2", "abcd1234");
            s.Click("BindPhonePanel/btnUnsetPwdOk"); // the code 0000 is not the one sent
            Expect(s, "验证码错误");
            Assert.Equal(1, Received(s, 11203));
            // after 180 s the button asks for a code again
            s.Wait(180);
            Assert.Contains("btnGetCode: button \"获取验证码\"", s.Screen());
        }
    }
}
