// Stand-in for the game server: the plain state it keeps, per account and for the whole server (in memory only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Protocol.Common;

namespace GameServer
{
    /// <summary>One player's account. Public fields can be set by a test through /test/set.</summary>
    public sealed partial class Account
    {
        public int Uin;
        public string DeviceId;
        public string Phone;          // the login account of an account login (Type 1); null until a phone is bound
        public string Password;
        public string Name;
        public int Face = 1;
        public int Gold = 10000;
        public int Gem;
        public int Diamond;
        public int Rank = 1;
        public int RankPoint;
        public int Vip;
        public int Horn;
        public int HeroId = 101;      // type * 100 + level
        public List<int> Heroes = new List<int> { 1 };
        public Dictionary<int, int> Items = new Dictionary<int, int>();
        public List<MailInfo> Mails = new List<MailInfo>();
        public List<UserGuideInfo> Guides = new List<UserGuideInfo>();
        public List<int> VipGifts = new List<int>();
        public int OnlineAwardIndex;  // the next online reward in Config.OnlineAwards
        public int NewGiftState;
        public int NewGiftCountdown = 24 * 3600;
        public string SafePassword;
        public int ExchangeLocked;
        public int ExchangeErrCount;
        public int ChangeNameCount;
        public int RealName;
        public int StoryIn;
        public string LastLoginLocation = string.Empty;

        public List<ItemInfo> ItemList()
        {
            return Items.Where(p => p.Value > 0).Select(p => new ItemInfo { Id = p.Key, Count = p.Value }).ToList();
        }
    }

    /// <summary>A notice as notice.aspx lists it.</summary>
    public sealed class Notice
    {
        public string title;
        public string content;
        public int time;
        public int level;
    }

    /// <summary>Server-wide settings. Public fields can be set by a test through /test/config.</summary>
    public sealed partial class Config
    {
        public string Status = "ok"; // what gamesvrstatus.aspx answers; anything else is maintenance for the client
        public List<Notice> Notices = new List<Notice>
        {
            new Notice { title = "公告", content = "欢迎来到游戏！", time = Server.Now(), level = 1 }
        };
        public List<int> Switches = Enumerable.Repeat((int)Module.Common.Enums.SwitchState.Open, 16).ToList(); // by SwitchType (CommonCache.SwitchMap holds 16)
        public List<RoomListCfg> Rooms = LoadRooms();
        public List<OnlineAwardCfg> OnlineAwards = new List<OnlineAwardCfg>
        {
            new OnlineAwardCfg { Id = 1, Minute = 5, AwardCount = 1000 },
            new OnlineAwardCfg { Id = 2, Minute = 10, AwardCount = 2000 },
            new OnlineAwardCfg { Id = 3, Minute = 20, AwardCount = 3000 },
            new OnlineAwardCfg { Id = 4, Minute = 30, AwardCount = 5000 },
            new OnlineAwardCfg { Id = 5, Minute = 60, AwardCount = 10000 },
        };
        public int WarheadOpenRank = 10;
        public int WarheadOpenVip = 1;

        /// <summary>The room limits from the client's room table (Resources/Data/data_roomlist.json), else rooms 1 to 5 with none.</summary>
        private static List<RoomListCfg> LoadRooms()
        {
            List<RoomListCfg> rooms = new List<RoomListCfg>();
            foreach (JsonElement row in ClientTables.Rows("data_roomlist"))
            {
                if (row.ValueKind == JsonValueKind.Object && row.TryGetProperty("id", out JsonElement id))
                {
                    rooms.Add(new RoomListCfg
                    {
                        Id = id.GetInt32(),
                        MinOnlineCount = ClientTables.Int(row, "displayPeopleMin"),
                        MinRank = ClientTables.Int(row, "rankLimitMin"),
                        MinVipLevel = ClientTables.Int(row, "vipLimitMin"),
                    });
                }
            }
            if (rooms.Count == 0)
            {
                for (int id = 1; id <= 5; id++) rooms.Add(new RoomListCfg { Id = id });
            }
            return rooms;
        }
    }

    /// <summary>All accounts.</summary>
    public sealed partial class World
    {
        public readonly Config Config = new Config();
        public readonly Dictionary<int, Account> Accounts = new Dictionary<int, Account>();
        private int mNextUin = 100001;
        private uint mNextMailId = 1;

        public Account ByDevice(string deviceId)
        {
            return Accounts.Values.FirstOrDefault(a => a.DeviceId == deviceId);
        }

        public Account ByPhone(string phone)
        {
            return string.IsNullOrEmpty(phone) ? null : Accounts.Values.FirstOrDefault(a => a.Phone == phone);
        }

        public Account ByUin(int uin)
        {
            Account a;
            return Accounts.TryGetValue(uin, out a) ? a : null;
        }

        public Account Create(string deviceId)
        {
            Account a = new Account { Uin = mNextUin++, DeviceId = deviceId };
            a.Name = "玩家" + a.Uin;
            a.StoryIn = Config.NewUserStory;
            Accounts[a.Uin] = a;
            AddMail(a, "欢迎", "欢迎来到游戏，祝您游戏愉快！", null);
            return a;
        }

        public MailInfo AddMail(Account a, string title, string content, List<ItemInfo> attachments)
        {
            MailInfo mail = new MailInfo
            {
                MailId = mNextMailId++, MailType = 0, Status = 0, CreateTime = (uint)Server.Now(),
                Attachments = attachments ?? new List<ItemInfo>(), Title = title, Content = content,
            };
            a.Mails.Add(mail);
            return mail;
        }
    }

    /// <summary>The rows of one of the client's config tables (Resources/Data/&lt;table&gt;.json, {"data":[rows]}); none without the file.</summary>
    public static class ClientTables
    {
        public static List<JsonElement> Rows(string table)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Data", table + ".json");
            List<JsonElement> rows = new List<JsonElement>();
            if (!File.Exists(path)) return rows;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                if (doc.RootElement.TryGetProperty("data", out JsonElement data) && data.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement row in data.EnumerateArray()) rows.Add(row.Clone());
                }
            }
            return rows;
        }

        public static int Int(JsonElement row, string name)
        {
            return row.ValueKind == JsonValueKind.Object && row.TryGetProperty(name, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : 0;
        }
    }
}
