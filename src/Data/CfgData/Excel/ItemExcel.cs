/*
 * One item config row keyed by id. It carries buy and sell prices, each in its own CoinType.
 * CoinName and SellCoinName turn those two CoinType fields into display text through the same
 * mapping.
 */
using Data.CfgData.CfgFile;
using Module.Item.Enum;
using System;

namespace Data.CfgData.Excel
{
    [Serializable]
    public class ItemExcel : IExcel<int>
    {
        public int id;
        public string name;
        public int triggerType;
        public int[] Params;
        public int price;
        public float cd;

        public string icon;

        public string description;
        public string sound;

        /// <summary>
        /// Currency of price. CoinName reads it.
        /// </summary>
        public CoinType CoinType;

        /// <summary>
        /// Currency of SellCoin, kept apart from CoinType so that buying and selling can use
        /// different currencies.
        /// </summary>
        public CoinType SellCoinType;
        public int SellCoin;

        public string CoinName
        {
            get
            {
                // Gold, Diamond and Gem each map to their own text. Any other enum value falls
                // back to the Gold text.
                switch (CoinType)
                {
                    case CoinType.Gold:
                        return "金币";
                    case CoinType.Diamond:
                        return "钻石";
                    case CoinType.Gem:
                        return "奖章";
                }
                return "金币";
            }
        }

        public string SellCoinName
        {
            get
            {
                // Same mapping as CoinName, applied to SellCoinType and with the same Gold
                // fallback.
                switch (SellCoinType)
                {
                    case CoinType.Gold:
                        return "金币";
                    case CoinType.Diamond:
                        return "钻石";
                    case CoinType.Gem:
                        return "奖章";
                }
                return "金币";
            }
        }

        public int GetKey()
        {
            return id;
        }
    }
}
