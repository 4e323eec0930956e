// Stand-in for the game server: the role-info state (signature, the SMS codes of binding a phone and of the safe
// password, real name) and the words it refuses in names and signatures.
using System.Collections.Generic;

namespace GameServer
{
    public sealed partial class Account
    {
        // Signature is declared in State.Item.cs (the warhead ranks show it too)
        public string SmsPhone;        // the phone the last code was sent to
        public int SmsCode;            // the last code sent (bind phone C2S11202, safe password C2S11312); 0 = none
        public int SmsTime;            // when it was sent (Server.Now())
        public int SmsDay;             // the day (Server.Now() / 86400) SmsCount counts
        public int SmsCount;           // codes sent that day
        public string IdCardNo;
        public string RealNameText;
    }

    public sealed partial class Config
    {
        public int NameChangePrice = 50000;   // gold of a name change, times the changes already made
        public int NameMaxBytes = 14;         // a CJK character counts 2
        public int SignatureMaxBytes = 100;
        public int SmsInterval = 60;          // seconds between two codes
        public int SmsMaxCount = 5;           // codes a day
        public int SmsLifetime = 300;         // seconds a code is valid
        public List<string> BannedWords = new List<string> { "敏感", "管理员", "客服" };
    }
}
