// Stand-in for the game server: the cannons — the weapon window's list (C2S10601) and unlocking a hero type or a cannon
// level (C2S10602), paid from the account's gold by the client's tables (data_hero2 param, data_hero lvlupNeedGold).
using System.Collections.Generic;
using System.Text.Json;
using Protocol.Gamrsvr;
using Protocol.Room;
using Protocol.Shop;

namespace GameServer
{
    public sealed partial class Handlers
    {
        /// <summary>C2S10601: the gold spent in battle so far and the hero types owned.</summary>
        private void OnHeroList(Session s, C2S10601 m)
        {
            if (s.Account == null) return;
            s.Send(new S2C10601 { Gold = s.Account.AllCostGold, List = new List<int>(s.Account.Heroes) });
        }

        /// <summary>C2S10602: HeroId > 0 unlocks that hero type by its data_hero2 condition (1: its gold, 2: the rank,
        /// 3: the VIP level); else HeroLevel is the level of the equipped type to unlock for its lvlupNeedGold. The new
        /// hero is equipped (S2C10602) and the gold left follows (S2C10104); a refusal is a prompt.</summary>
        private void OnUnlockHero(Session s, C2S10602 m)
        {
            Account a = s.Account;
            if (a == null) return;
            int type = m.HeroId > 0 ? m.HeroId : a.HeroId / 100;
            int level = m.HeroId > 0 ? a.HeroId % 100 : m.HeroLevel;
            int cost = 0;
            bool allowed;
            if (m.HeroId > 0)
            {
                JsonElement row;
                CannonTables.Types.TryGetValue(type, out row);
                int condition = ClientTables.Int(row, "condition");
                int param = ClientTables.Int(row, "param");
                if (condition == 1) cost = param;
                allowed = row.ValueKind == JsonValueKind.Object && !a.Heroes.Contains(type)
                    && (condition == 1 || (condition == 2 && a.Rank >= param) || (condition == 3 && a.Vip >= param));
            }
            else
            {
                JsonElement hero;
                allowed = BattleTables.Heroes.TryGetValue(type * 100 + level, out hero);
                cost = ClientTables.Int(hero, "lvlupNeedGold");
            }
            if (!allowed || a.Gold < cost)
            {
                s.Send(new S2C11100 { Id = 0, Type = 0, Content = allowed ? "金币不足" : "不能解锁" });
                return;
            }
            a.Gold -= cost;
            if (!a.Heroes.Contains(type)) a.Heroes.Add(type);
            a.HeroId = type * 100 + level;
            s.Send(new S2C10602 { HeroLevel = level, HeroId = a.HeroId });
            s.Send(new S2C10104 { Uin = a.Uin, UserGold = a.Gold });
        }
    }
}
