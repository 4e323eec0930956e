/*
 * Carries the outcome of one purchase: the result code, ids, sort values and award amounts that
 * are read by currency type.
 */
namespace Data.Model.Buy
{
    using System.Runtime.CompilerServices;

    public class BuyResultVo
    {
        public BuyResultType Result;
        public uint BuyId;
        public object AttachData;
        public int GoodsId;

        public int Sort;
        public int SortType;

        /// <summary>
        /// Two slots, indexed by the integer value of Enums.CurrencyInfoType.
        /// </summary>
        public int[] AwardItems = new int[2];


        /// <summary>
        /// 获取奖励道具
        /// </summary>
        /// <param name="type">道具类型.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAwardItem(Enums.CurrencyInfoType type)
        {
            if (AwardItems == null)
            {
                return 0;
            }

            // Returns 0 instead of throwing when the array is null or the index falls outside it.
            // For example, a type value of 2 against the two slots returns 0.
            int index = (int)type;
            if (index < 0)
            {
                return 0;
            }

            if (index >= AwardItems.Length)
            {
                return 0;
            }

            return AwardItems[index];
        }
    }
}
