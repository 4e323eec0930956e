/*
 * Holds one ItemVo per configured item in two lists sorted by id, and applies count updates from
 * server item messages. Both lists hold the same ItemVo objects, so a count set through
 * GetItemVoById shows in both. Reset restores TradeRate to 0.5 and resets every item, and the
 * constructor calls it after building the lists.
 */
using Core;
using Data.CfgData.Dao;
using Protocol.Common;
using System.Collections.Generic;
using UnityEngine;
using Module.Item.Enum;
using Data.Model.Item;

namespace Data.Model.Item
{
    public class ItemCache : Singleton<ItemCache>, ICache
    {
        private readonly List<ItemVo> mItems;
        private readonly List<ItemVo> mSkills;
        public HistoryGiveUserVo HistoryGiveUserVo = new HistoryGiveUserVo();
        public float TradeRate;

        public ItemCache()
        {
            mItems = new List<ItemVo>();
            mSkills = new List<ItemVo>();
            foreach (var cfg in ItemDao.Inst.GetCfgs())
            {
                ItemVo itemVo = new ItemVo();
                // 0 is passed in the slot where UpdateItemByCount passes the count.
                itemVo.SetData(cfg.id, 0);
                mItems.Add(itemVo);
                mSkills.Add(itemVo);
            }
            mItems.Sort(ItemSort);
            mSkills.Sort(ItemSort);
            Reset();
        }

        public List<ItemVo> Skills
        {
            get { return mSkills; }
        }

        public List<ItemVo> Items
        {
            get { return mItems; }
        }

        private int ItemSort(ItemVo a, ItemVo b)
        {
            // The sign of the difference gives ascending order by id.
            return a.Id - b.Id;
        }

        /// <summary>
        /// Unknown ids are logged by UpdateItemByCount and skipped, and the rest of the list is
        /// still applied.
        /// </summary>
        public void UpdateItemsByMsg(List<ItemInfo> items)
        {
            int length = items.Count;
            for (int index = 0; index < length; ++index)
            {
                ItemInfo itemInfo = items[index];

                UpdateItemByCount(itemInfo.Id, itemInfo.Count);
            }
        }

        public bool UpdateItemByCount(int itemId, int count)
        {
            ItemVo itemVo = GetItemVoById(itemId);
            if (itemVo == null)
            {
                Debug.LogError("物品不存在:" + itemId);
                return false;
            }

            itemVo.SetData(itemId, count);
            return true;
        }

        /// <summary>
        /// Linear scan of mItems that returns null when no item has that id, which
        /// UpdateItemByCount logs as an error.
        /// </summary>
        public ItemVo GetItemVoById(int itemId)
        {
            int index = 0;
            ItemVo itemVo;

            while (true)
            {
                if (index >= mItems.Count)
                    return null;

                itemVo = mItems[index];

                if (itemVo.Id == itemId)
                    return itemVo;

                ++index;
            }
        }

        public void Reset()
        {
            TradeRate = 0.5f;

            foreach (var item in mItems)
            {
                item.Reset();
            }
        }
    }
}
