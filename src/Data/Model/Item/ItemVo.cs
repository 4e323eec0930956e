/*
 * Holds one item's id, count and config row, and tracks its cooldown as an absolute end time on
 * the real-time clock. SetData loads or reuses the config and clears the cooldown, CdStart arms
 * it, and InCd and CdPer read it.
 */
using System;
using Data.CfgData.Dao;
using Module.Item.Enum;
using Protocol.Common;
using UnityEngine;

namespace Data.Model.Item
{
    public class ItemVo
    {
        public int Id;
        public Data.CfgData.Excel.ItemExcel Cfg;
        public int Count;

        public bool IsGlobalCd;
        public float CdEnd;

        public bool InCd
        {
            get { return CdEnd > Time.realtimeSinceStartup;}
        }

        /// <summary>
        /// Gives the fraction of the cooldown still left, clamped to 0..1. With cd 10 and 4 seconds
        /// left it gives 0.4. A cd of 0 returns 1 while time is left, so it never divides by zero.
        /// </summary>
        public float CdPer
        {
            get
            {
                float cur = CdEnd - Time.realtimeSinceStartup;
                if (cur <= 0)
                    return 0;

                if (cur >= Cfg.cd)
                    return 1;

                return cur / Cfg.cd;
            }
        }

        //商店属性
        public bool CanBuy
        {
            get
            {
                switch ((CoinType)Cfg.CoinType)
                {
                    case CoinType.Diamond:
                        return Cfg.price <= GameMgr.diamond;
                    case CoinType.Gold:
                        return Cfg.price <= GameMgr.gold;
                    case CoinType.Gem:
                        return Cfg.price <= GameMgr.gem;
                }
                // Coin types not listed above can never be bought.
                return false;
            }
        }

        public void SetData(ItemInfo itemInfo)
        {
            SetData(itemInfo.Id, itemInfo.Count);
        }

        public void SetData(int itemId, int count)
        {
            Id = itemId;
            Count = count;

            // Looks up the config only when the id changes, so repeated updates of the same item
            // reuse it.
            if (Cfg == null || Cfg.id != Id)
            {
                Cfg = ItemDao.Inst.GetCfg(Id);
            }

            if(Cfg == null)
            {
                Debug.LogError("配置文件不存在, item id:" + Id);
            }

            CdEnd = 0f;

            IsGlobalCd = itemId == 1001;
        }

        public void CdStart(float offsetTime = 0)
        {
            CdEnd = Time.realtimeSinceStartup + Cfg.cd + offsetTime;
        }

        public void Reset()
        {
            Count = 0;
            CdEnd = 0f;
        }
    }
}
