/*
 * Holds the gift mall state: goods, pending orders, addresses, orders and exchange history. It
 * also tracks the password error count, an exchange lock flag and the URL prefix for goods icons.
 * Reset clears every list, zeroes the counter, unlocks exchange and sets the prefix back to a
 * fixed default. CanOpen gates the mall on switch slot 6 in CommonCache, and GetGoodsInfoById
 * looks up a single good by its id.
 */
namespace Data.Model.GemMall
{
    using Core;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 礼包商城缓存类
    /// </summary>
    public class GemMallCache : Singleton<GemMallCache>, ICache
    {
        /// <summary>
        /// Counts wrong password attempts; only Reset sets it back to 0.
        /// </summary>
        public int PasswordErrorCount;
        public bool ExchangeLocked;

        public List<Protocol.Common.GoodsInfo> GoodList = new List<Protocol.Common.GoodsInfo>();
        public List<Protocol.Common.PendingOrderInfo> PendingOrderList = new List<Protocol.Common.PendingOrderInfo>();
        public List<Protocol.Common.AddressInfo> AddressList = new List<Protocol.Common.AddressInfo>();
        public List<Protocol.Common.OrderInfo> OrderList = new List<Protocol.Common.OrderInfo>();
        public List<Protocol.Common.ExchangeInfo> HistoryList = new List<Protocol.Common.ExchangeInfo>();

        public string GoodIconPrefix;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            GoodList.Clear();
            // The icon prefix returns to a fixed default until something else assigns a new value.
            GoodIconPrefix = "http://127.0.0.1/";

            PendingOrderList.Clear();
            AddressList.Clear();
            OrderList.Clear();
            HistoryList.Clear();

            PasswordErrorCount = 0;
            ExchangeLocked = false;
        }

        public bool CanOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Position 6 holds SwitchType 6, because CommonCache fills positions by type
                // value. Only State is checked; CurState is ignored.
                Common.SysSwitchVo switchVo = AppCache.CommonCache.SwitchMap[6];
                return switchVo.State == Module.Common.Enums.SwitchState.Open;
            }
        }


        /// <summary>
        /// 根据ID获取礼包信息
        /// </summary>
        /// <returns>The goods info by identifier.</returns>
        /// <param name="id">Identifier.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Protocol.Common.GoodsInfo GetGoodsInfoById(int id)
        {
            // Linear scan that returns the first good with a matching GoodsId, or null if none
            // matches.
            int set = 0;
            int count = GoodList.Count;

            for (; set < count; set++)
            {
                if (GoodList[set].GoodsId != id)
                {
                    continue;
                }

                return GoodList[set];
            }

            return null;
        }
    }
}
