// Stand-in for the game server: the account area — the SMS code and the new password of "find password" (C2S10009,
// C2S10010, each on its own one-off connection). The "SMS" is a line in the server's output.
using Protocol.Authorize;

namespace GameServer
{
    public sealed partial class Handlers
    {
        /// <summary>Sends a new code to a phone bound to an account: 0 sent, 3 the phone has no account.</summary>
        private void OnGetVerifyCode(Session s, C2S10009 m)
        {
            S2C10009 reply = new S2C10009();
            if (World.ByPhone(m.PhoneNum) == null)
            {
                reply.Result = 3;
            }
            else
            {
                int code = World.SmsRandom.Next(100000, 1000000);
                World.SmsCodes[m.PhoneNum] = code;
                Server.Log("sms " + m.PhoneNum + " code " + code);
            }
            s.Send(reply);
        }

        /// <summary>Sets the new password when the code is the one sent: 0 done, 1 wrong code, 2 the phone has no account.</summary>
        private void OnFindPassword(Session s, C2S10010 m)
        {
            S2C10010 reply = new S2C10010();
            Account a = World.ByPhone(m.PhoneNum);
            int code;
            if (a == null)
            {
                reply.Result = 2;
            }
            else if (!World.SmsCodes.TryGetValue(m.PhoneNum, out code) || code != m.Code)
            {
                reply.Result = 1;
            }
            else
            {
                World.SmsCodes.Remove(m.PhoneNum);
                a.Password = m.Passwd;
            }
            s.Send(reply);
        }
    }
}
