/*
 * Decides whether the warhead feature is open and holds its rank lists. SetSerCfg reads the
 * thresholds from server config entry 1. IsOpen then needs switch 8 in CommonCache to be Open and
 * either the player's rank or VIP level to reach its threshold.
 */
using System.Collections.Generic;
using Core;
using Module.Common.Enums;
using Protocol.Common;

namespace Data.Model.Warhead
{
    public class WarheadCache : Singleton<WarheadCache>, ICache
    {
        public bool IsOpen
        {
            get
            {
                var sysSwitchVo = AppCache.CommonCache.SwitchMap[8];
                bool open;
                if (sysSwitchVo.State == SwitchState.Open)
                {
                    // Either condition is enough: with OpenRank 10 and OpenVipLevel 3, rank 7 at
                    // VIP 3 opens, but rank 7 at VIP 2 does not.
                    if (AppCache.UserCache.Self.Rank >= OpenRank)
                        open = true;
                    else
                        open = AppCache.VipCache.VipLevel >= OpenVipLevel;
                }
                else
                    open = false;
                return open;
            }
        }

        public int OpenRank;
        public int OpenVipLevel;
        public List<DanTouRankInfo> Ranks = new List<DanTouRankInfo>();
        public List<DanTouRankInfo> SmallRanks = new List<DanTouRankInfo>();

        public void SetSerCfg(List<CfgKeyInfo> serCfg)
        {
            foreach (CfgKeyInfo cfgKey in serCfg)
            {
                if (cfgKey.Id != 1)
                    continue;
                foreach (CfgKeyData keyData in cfgKey.KeyData)
                {
                    // Key 1 sets the rank threshold and key 2 the VIP threshold; other keys are
                    // ignored.
                    switch (keyData.Key)
                    {
                        case 1:
                            OpenRank = keyData.Value;
                            break;
                        case 2:
                            OpenVipLevel = keyData.Value;
                            break;
                    }
                }
                // Only the first config with Id 1 is read; later ones are skipped.
                return;
            }
        }

        public void Reset()
        {
            // The thresholds keep their values through Reset.
            Ranks.Clear();
            SmallRanks.Clear();
        }
    }
}
