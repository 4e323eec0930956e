// Stand-in for the game server: the answers to the client's requests (login, the pushes after it, the heartbeat).
// Each method taking (Session, C2Sxxxxx) is found by Server and called for that message; more areas go in more
// `partial class Handlers` files.
using System.Collections.Generic;
using Enums;
using Protocol.Authorize;
using Protocol.Battle;
using Protocol.Common;
using Protocol.Item;
using Protocol.Mail;

namespace GameServer
{
    public sealed partial class Handlers
    {
        private readonly Server mServer;

        public Handlers(Server server)
        {
            mServer = server;
        }

        private World World
        {
            get { return mServer.World; }
        }

        // ---------------------------------------------------------------- login

        /// <summary>Device login (Type 0) creates or loads the account of DeviceId; account login (Type 1) checks the password.</summary>
        private void OnLogin(Session s, C2S10000 m)
        {
            S2C10000 reply = new S2C10000 { Channel = m.Channel, Source = m.Source, Version = m.Version, Note = string.Empty, Nick = string.Empty };
            Account a = null;
            if (m.Type == 1)
            {
                a = World.ByPhone(m.Account);
                if (a == null) reply.Errcode = (int)LoginErrorEnum.AccountNotExist;
                else if (a.Password != m.Passwd) reply.Errcode = (int)LoginErrorEnum.AccountFault;
            }
            else if (string.IsNullOrEmpty(m.DeviceId))
            {
                reply.Errcode = (int)LoginErrorEnum.DevNull;
            }
            else
            {
                a = World.ByDevice(m.DeviceId);
                if (a == null)
                {
                    a = World.Create(m.DeviceId);
                    reply.Newuser = 1;
                }
            }
            if (reply.Errcode != 0)
            {
                s.Send(reply);
                s.Close(); // the client shows its DisconnectTips when the connection drops
                return;
            }
            foreach (Session other in mServer.SessionsOf(a.Uin))
            {
                if (other != s) other.Close();
            }
            s.Account = a;
            reply.Uin = a.Uin;
            reply.Nick = a.Name;
            s.Send(reply);
            SendLoginPushes(s, a);
        }

        /// <summary>The configuration first (the lobby reads it, with the grand prix's hours), then the user info that opens the
        /// lobby, items and mails.</summary>
        private void SendLoginPushes(Session s, Account a)
        {
            Config c = World.Config;
            List<SysSwitchInfo> switches = new List<SysSwitchInfo>();
            for (int i = 0; i < c.Switches.Count; i++)
            {
                switches.Add(new SysSwitchInfo { Type = i, Status = c.Switches[i], Channel = string.Empty });
            }
            s.Send(new S2C10012 { SwitchInfo = switches });
            s.Send(new S2C10013 { RoomListCfg = c.Rooms });
            s.Send(new S2C10014 { OnlineAwardCfg = c.OnlineAwards });
            s.Send(new Protocol.DJS.S2C11613 { BeginTime = c.DjsBeginTime, EndTime = c.DjsEndTime });
            s.Send(UserInfo(a));
            s.Send(new S2C11500 { Items = a.ItemList() });
            s.Send(new S2C11400 { Mails = a.Mails });
            SendRoleInfoPushes(s, a);
        }

        private S2C10006 UserInfo(Account a)
        {
            Config c = World.Config;
            return new S2C10006
            {
                InsId = a.Uin.ToString(),
                AccountId = a.Uin,
                UserName = a.Name,
                Uin = a.Uin,
                HeroId = a.HeroId,
                HeroLevel = a.HeroId % 100,
                UserFace = a.Face,
                UserGold = a.Gold,
                UserGem = a.Gem,
                UserRank = a.Rank,
                UserRankPoint = a.RankPoint,
                VipLevel = a.Vip,
                OnlineAWardTime = OnlineAwardLeft(a),
                NewGiftState = a.NewGiftState,
                ChangeName = a.ChangeNameCount > 0 ? 1 : 0,
                NewPayAwardIn = 0,
                Check = 0,
                StoryIn = a.StoryIn,
                Attention = new List<int>(new int[11]),
                List = new List<int>(a.Heroes),
                Items = a.ItemList(),
                PhoneBinded = a.Phone != null ? 1 : 0,
                ExchangePwdSeted = a.SafePassword != null ? 1 : 0,
                ExchangeLocked = a.ExchangeLocked,
                ExchangePedErrCount = a.ExchangeErrCount,
                ChangeNameCount = a.ChangeNameCount,
                Time = Server.Now(),
                RealName = a.RealName,
                LastLoginLocation = a.LastLoginLocation,
                Diamond = a.Diamond,
                UserGuide = new List<UserGuideInfo>(a.Guides),
                NewGiftCountdown = a.NewGiftCountdown,
                KeyInfo = new List<CfgKeyInfo>
                {
                    new CfgKeyInfo
                    {
                        Id = 1,
                        KeyData = new List<CfgKeyData>
                        {
                            new CfgKeyData { Key = 1, Value = c.WarheadOpenRank },
                            new CfgKeyData { Key = 2, Value = c.WarheadOpenVip },
                        },
                    },
                },
                Horn = a.Horn,
                GiftList = new List<int>(a.VipGifts),
            };
        }

        /// <summary>The hero the client picks after login (and later in battle).</summary>
        private void OnChangeHero(Session s, C2S10201 m)
        {
            if (s.Account == null) return;
            s.Account.HeroId = m.HeroId;
            s.Send(new S2C10201 { Uin = s.Account.Uin, HeroId = m.HeroId });
        }

        // ---------------------------------------------------------------- session

        private void OnHeartbeat(Session s, C2S10003 m)
        {
            s.Send(new S2C10003 { Time = Server.Now() });
        }

        private void OnPause(Session s, C2S10004 m)
        {
        }

        private void OnResume(Session s, C2S10005 m)
        {
        }
    }
}
