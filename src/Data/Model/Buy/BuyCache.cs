/*
 * Holds the shop configs sent by the server, split into five lists by category.
 * LoadShopCfgFromServer replaces the contents of every list. It converts each protocol entry with
 * GetShopDataBySet, then routes the entry by its Type, which is the hundreds part of Sort.
 * GetShopDataById searches the lists in a fixed order and returns the first entry whose id
 * matches. Reset zeroes ShopVersion and clears only the gold, diamond and item lists. It leaves
 * NewbieGiftCfgs, OtherCfgs and IsBlackGoldPlayer untouched.
 */
namespace Data.Model.Buy
{
    using Core;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 购买缓存类
    /// </summary>
    public class BuyCache : Singleton<BuyCache>, ICache
    {

        /// <summary>
        /// 金币商城配置
        /// </summary>
        public List<ShopData> GoldShopCfgs = new List<ShopData>();

        /// <summary>
        /// 钻石商城配置
        /// </summary>
        public List<ShopData> DiamondShopCfgs = new List<ShopData>();

        /// <summary>
        /// 道具商城配置
        /// </summary>
        public List<ShopData> ItemShopCfgs = new List<ShopData>();

        /// <summary>
        /// 新手礼包
        /// </summary>
        public List<ShopData> NewbieGiftCfgs = new List<ShopData>();

        /// <summary>
        /// 其他，骑宠，皮肤等
        /// </summary>
        public List<ShopData> OtherCfgs = new List<ShopData>();

        /// <summary>
        /// 是否黑金
        /// </summary>
        public bool IsBlackGoldPlayer;

        /// <summary>
        /// 商城版本
        /// </summary>
        public int ShopVersion;


        /// <summary>
        /// Linear search in the order gold, diamond, item, newbie gift, other. If an id appears in
        /// more than one list, the earlier list wins. Returns null when no list contains the id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShopData GetShopDataById(int id)
        {
            int num;
            int count;
            num = 0;
            count = GoldShopCfgs.Count;
            while (num < count)
            {
                if (GoldShopCfgs[num].id == id)
                {
                    return GoldShopCfgs[num];
                }
                ++num;
            }
            num = 0;
            count = DiamondShopCfgs.Count;
            while (num < count)
            {
                if (DiamondShopCfgs[num].id == id)
                {
                    return DiamondShopCfgs[num];
                }
                ++num;
            }
            num = 0;
            count = ItemShopCfgs.Count;
            while (num < count)
            {
                if (ItemShopCfgs[num].id == id)
                {
                    return ItemShopCfgs[num];
                }
                ++num;
            }
            num = 0;
            count = NewbieGiftCfgs.Count;
            while (num < count)
            {
                if (NewbieGiftCfgs[num].id == id)
                {
                    return NewbieGiftCfgs[num];
                }
                ++num;
            }
            num = 0;
            count = OtherCfgs.Count;
            while (num < count)
            {
                if (OtherCfgs[num].id == id)
                {
                    return OtherCfgs[num];
                }
                ++num;
            }
            return null;
        }

        /// <summary>
        /// 加载商城配置列表
        /// </summary>
        /// <param name="shopDataSetList">商城配置列表.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadShopCfgFromServer(List<Protocol.Common.ShopDataSet> shopDataSetList)
        {
            // A null or empty payload returns early, so the configs already loaded stay in place
            // instead of being cleared.
            if (shopDataSetList == null || shopDataSetList.Count < 1)
            {
                return;
            }

            // All five lists are cleared before refilling, so a reload fully replaces the previous
            // configs rather than appending to them.
            GoldShopCfgs.Clear();
            DiamondShopCfgs.Clear();
            ItemShopCfgs.Clear();
            NewbieGiftCfgs.Clear();
            OtherCfgs.Clear();

            int num;
            int count;
            num = 0;
            count = shopDataSetList.Count;
            while (num < count)
            {
                ShopData shopData = GetShopDataBySet(shopDataSetList[num]);
                // Routing by Type works like this: Sort 412 gives Type 4 and goes to ItemShopCfgs.
                // Only 0, 3, 4 and 5 have their own lists. Any other value, including 1 and 2,
                // lands in OtherCfgs.
                switch (shopData.Type)
                {
                    case 0:
                        {
                            GoldShopCfgs.Add(shopData);
                            break;
                        }
                    case 3:
                        {
                            NewbieGiftCfgs.Add(shopData);
                            break;
                        }
                    case 4:
                        {
                            ItemShopCfgs.Add(shopData);
                            break;
                        }
                    case 5:
                        {
                            DiamondShopCfgs.Add(shopData);
                            break;
                        }
                    default:
                        {
                            OtherCfgs.Add(shopData);
                            break;
                        }
                }
                ++num;
            }
        }

        /// <summary>
        /// 将ShopDataSet转化为ShopData
        /// </summary>
        /// <returns>The shop data by set.</returns>
        /// <param name="shopDataSet">Shop data set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ShopData GetShopDataBySet(Protocol.Common.ShopDataSet shopDataSet)
        {
            ShopData shopData = new ShopData();
            shopData.id = shopDataSet.Id;
            shopData.desc = shopDataSet.Describe;
            shopData.index = shopDataSet.GoodsIndex;
            shopData.item = shopDataSet.Units;
            shopData.sprite = shopDataSet.Icon;
            // Integer division drops the last two digits, so 517 becomes 5. It truncates toward
            // zero, so -150 becomes -1, which routes to OtherCfgs.
            shopData.Type = shopDataSet.Sort / 100;
            shopData.sort = shopDataSet.Sort;
            shopData.cost = shopDataSet.Price;
            shopData.note = shopDataSet.Remark;
            // Only the exact value 1 counts as black gold; 0 or any other number gives false.
            shopData.IsBlackGold = shopDataSet.IsBlackGold == 1;
            shopData.text = shopDataSet.PromotionText;
            return shopData;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            ShopVersion = 0;
            GoldShopCfgs.Clear();
            DiamondShopCfgs.Clear();
            ItemShopCfgs.Clear();
        }
    }
}
