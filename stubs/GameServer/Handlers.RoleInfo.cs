// Stand-in for the game server: the role-info area — face (C2S11200), nickname (C2S11201), signature (C2S11211, pushed
// as S2C11212), binding a phone (C2S11202 code, C2S11203), the login password (C2S11204), real name (C2S11206) and the
// exchange safe password (C2S11312 code, C2S11302; S2C11315). An "SMS" is a line "sms PHONE code N" in the output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Module.RoleInfo;
using Protocol.Attr;
using Protocol.Exchange;

namespace GameServer
{
    public sealed partial class Handlers
    {
        private static readonly Random mSmsRandom = new Random();
        private static readonly List<JsonElement> mFaceTable = ClientTables.Rows("data_face");

        /// <summary>A face of data_face whose condition (rank 1xx or VIP 2xx, the level in xx) the account doesn't meet gets no answer.</summary>
        private void OnChangeFace(Session s, C2S11200 m)
        {
            if (s.Account == null) return;
            int condition = ClientTables.Int(mFaceTable.FirstOrDefault(f => ClientTables.Int(f, "id") == m.FaceId), "condition");
            if (condition > 0 && (condition / 100 == 1 ? s.Account.Rank : s.Account.Vip) < condition % 100) return;
            if (m.FaceId > 0) s.Account.Face = m.FaceId;
            s.Send(new S2C11200 { FaceId = s.Account.Face });
        }

        /// <summary>The first change is free, each later one costs Config.NameChangePrice times the changes made.</summary>
        private void OnChangeName(Session s, C2S11201 m)
        {
            Account a = s.Account;
            if (a == null) return;
            Config c = World.Config;
            string name = (m.UserName ?? string.Empty).Trim();
            int price = a.ChangeNameCount * c.NameChangePrice;
            ChangeNameResult r = ChangeNameResult.Ok;
            if (name.Length == 0) r = ChangeNameResult.Empty;
            else if (ByteLen(name) > c.NameMaxBytes) r = ChangeNameResult.TooLong;
            else if (name.Any(ch => char.IsControl(ch) || char.IsWhiteSpace(ch))) r = ChangeNameResult.LetterLimit;
            else if (Banned(name)) r = ChangeNameResult.Unavailable;
            else if (name == a.Name) r = ChangeNameResult.SameName;
            else if (World.Accounts.Values.Any(o => o != a && o.Name == name)) r = ChangeNameResult.NameExist;
            else if (a.Gold < price) r = ChangeNameResult.NoEnoughGold;
            if (r == ChangeNameResult.Ok)
            {
                a.Gold -= price;
                a.Name = name;
                a.ChangeNameCount++;
            }
            s.Send(new S2C11201 { Result = (int)r, UserName = a.Name, UserGold = a.Gold });
        }

        /// <summary>0 kept (and echoed), 1 refused for a banned word, 2 too long.</summary>
        private void OnSetSignature(Session s, C2S11211 m)
        {
            Account a = s.Account;
            if (a == null) return;
            string text = m.Signature ?? string.Empty;
            int result = Banned(text) ? 1 : ByteLen(text) > World.Config.SignatureMaxBytes ? 2 : 0;
            if (result == 0) a.Signature = text;
            s.Send(new S2C11211 { Result = result, Signature = a.Signature });
        }

        /// <summary>The signature after login (called from SendLoginPushes).</summary>
        private void SendRoleInfoPushes(Session s, Account a)
        {
            s.Send(new S2C11212 { Signature = a.Signature ?? string.Empty });
        }

        private void OnGetBindCode(Session s, C2S11202 m)
        {
            Account a = s.Account;
            if (a == null) return;
            eGetVerifyCodeRes r;
            if (string.IsNullOrEmpty(m.PhoneNum) || a.Phone != null || World.ByPhone(m.PhoneNum) != null)
            {
                r = eGetVerifyCodeRes.eGetVerifyCodeRes_AlreadyBinded;
            }
            else
            {
                r = SendSms(a, m.PhoneNum);
            }
            s.Send(new S2C11202 { Result = (int)r });
        }

        private void OnBindPhone(Session s, C2S11203 m)
        {
            Account a = s.Account;
            if (a == null) return;
            eBindPhoneRes r;
            if (a.Phone != null || World.ByPhone(m.PhoneNum) != null) r = eBindPhoneRes.eBindPhoneRes_AlreadyBinded;
            else if (a.SmsCode == 0 || a.SmsPhone != m.PhoneNum || a.SmsCode != m.Code) r = eBindPhoneRes.eBindPhoneRes_CodeErr;
            else if (Server.Now() - a.SmsTime > World.Config.SmsLifetime) r = eBindPhoneRes.eBindPhoneRes_CodeTimeOut;
            else if (string.IsNullOrEmpty(m.Pwd)) r = eBindPhoneRes.eBindPhoneRes_SysErr;
            else
            {
                r = eBindPhoneRes.eBindPhoneRes_OK;
                a.Phone = m.PhoneNum;
                a.Password = m.Pwd;
                a.SmsCode = 0;
            }
            s.Send(new S2C11203 { Result = (int)r });
        }

        /// <summary>0 changed, 1 the old password is wrong (or no phone is bound).</summary>
        private void OnChangePassword(Session s, C2S11204 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int result = a.Phone == null || a.Password != m.OldPwd || string.IsNullOrEmpty(m.NewPwd) ? 1 : 0;
            if (result == 0) a.Password = m.NewPwd;
            s.Send(new S2C11204 { Result = result });
        }

        /// <summary>An ID number is 17 digits and a digit or X, once per server; a name is 2 to 10 Chinese characters.</summary>
        private void OnRealName(Session s, C2S11206 m)
        {
            Account a = s.Account;
            if (a == null) return;
            eRealNameResult r;
            string id = (m.IdCardNo ?? string.Empty).Trim().ToUpperInvariant();
            string name = (m.Name ?? string.Empty).Trim();
            if (id.Length == 0) r = eRealNameResult.eRealNameResult_IdEmpty;
            else if (name.Length == 0) r = eRealNameResult.eRealNameResult_NameEmpty;
            else if (!Regex.IsMatch(id, @"^\d{17}[\dX]$")) r = eRealNameResult.eRealNameResult_Unavailable;
            else if (!Regex.IsMatch(name, @"^[\u4e00-\u9fa5·]{2,10}$")) r = eRealNameResult.eRealNameResult_NameErr;
            else if (a.RealName > 0 || World.Accounts.Values.Any(o => o != a && o.IdCardNo == id)) r = eRealNameResult.eRealNameResult_Exist;
            else
            {
                r = eRealNameResult.eRealNameResult_OK;
                a.RealName = 1;
                a.IdCardNo = id;
                a.RealNameText = name;
            }
            s.Send(new S2C11206 { Result = (int)r });
        }

        /// <summary>A code to the bound phone for setting the safe password: 0 sent, else the refusal of C2S11202.</summary>
        private void OnGetSafePwdCode(Session s, C2S11312 m)
        {
            Account a = s.Account;
            if (a == null) return;
            eGetVerifyCodeRes r = a.Phone == null ? eGetVerifyCodeRes.eGetVerifyCodeRes_SysErr : SendSms(a, a.Phone);
            s.Send(new S2C11312 { Result = (int)r });
        }

        /// <summary>0 set (then S2C11315 with 1), 1 wrong or old code, 2 already set or no phone, 3 not 4 characters.</summary>
        private void OnSetSafePwd(Session s, C2S11302 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int result;
            if (a.SafePassword != null || a.Phone == null) result = 2;
            else if (m.Pwd == null || m.Pwd.Length != 4) result = 3;
            else if (a.SmsCode == 0 || a.SmsPhone != a.Phone || a.SmsCode != m.Code || Server.Now() - a.SmsTime > World.Config.SmsLifetime) result = 1;
            else
            {
                result = 0;
                a.SafePassword = m.Pwd;
                a.SmsCode = 0;
            }
            s.Send(new S2C11302 { Result = result });
            if (result == 0) s.Send(new S2C11315 { Result = 1 });
        }

        private eGetVerifyCodeRes SendSms(Account a, string phone)
        {
            Config c = World.Config;
            int now = Server.Now();
            if (a.SmsDay != now / 86400)
            {
                a.SmsDay = now / 86400;
                a.SmsCount = 0;
            }
            if (a.SmsCount >= c.SmsMaxCount) return eGetVerifyCodeRes.eGetVerifyCodeRes_MaxCount;
            if (a.SmsCode != 0 && now - a.SmsTime < c.SmsInterval) return eGetVerifyCodeRes.eGetVerifyCodeRes_IntervalLimit;
            a.SmsCount++;
            a.SmsPhone = phone;
            a.SmsCode = mSmsRandom.Next(1000, 10000);
            a.SmsTime = now;
            Server.Log("sms " + phone + " code " + a.SmsCode);
            return eGetVerifyCodeRes.eGetVerifyCodeRes_OK;
        }

        private bool Banned(string text)
        {
            return World.Config.BannedWords.Any(w => w.Length > 0 && text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>A character outside ASCII counts 2, as the client's StrHelper.GetStrByteLen.</summary>
        private static int ByteLen(string text)
        {
            return text.Sum(ch => ch < 0x80 ? 1 : 2);
        }
    }
}
