/*
 * Builds display data for rewards and UI assets. GetAwardObjsByItems reuses GetAwardObjInfo for
 * the currency entries and then appends its own items, each as an AwardObjVo icon-and-count pair.
 * GetUiIconUrl and GetMallItemUrl map names to FairyGUI item URLs in the "Common" and "Buy"
 * packages. GetChineseNum writes the integer part of an amount in Chinese financial numerals. The
 * only outside lookup is AppCache.ItemCache.
 */
using System.Collections.Generic;
using static Data.AppCache;
using Data.Model.Item;
using FairyGUI;
using System.Text;
using System.Runtime.CompilerServices;

namespace Helpers
{
	public static class ItemHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<AwardObjVo> GetAwardObjsByItems(int gold = -1, int gem = -1, int diamond = -1, List<ItemVo> items = null)
        {
            // Currency entries always come first, in gold, gem, diamond order, and then the items
            // in list order.
            List<AwardObjVo> results = GetAwardObjInfo(gold, gem, diamond);
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    AwardObjVo vo = new AwardObjVo();
                    ItemVo item = items[i];
                    vo.Icon = item.Cfg.icon;
                    vo.Count = item.Count;
                    results.Add(vo);
                }
            }
            return results;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<AwardObjVo> GetAwardObjInfo(int gold = -1, int gem = -1, int diamond = -1, List<Protocol.Common.ItemInfo> itemRewards = null)
        {
            // Amounts of zero or less, including the -1 defaults, add no entry, so an all-default
            // call returns an empty list.
            List<AwardObjVo> results = new List<AwardObjVo>();
            //金币
            if (gold > 0)
            {
                AwardObjVo vo = new AwardObjVo();
                vo.Icon = "jinbi_xiao";
                vo.Count = gold;
                results.Add(vo);
            }
            //魔晶
            if (gem > 0)
            {
                AwardObjVo vo = new AwardObjVo();
                vo.Icon = "gem";
                vo.Count = gem;
                results.Add(vo);
            }
            //钻石
            if (diamond > 0)
            {
                AwardObjVo vo = new AwardObjVo();
                vo.Icon = "diamond";
                vo.Count = diamond;
                results.Add(vo);
            }
            //道具
            if (itemRewards != null)
            {
                for (int i = 0; i < itemRewards.Count; i++)
                {
                    AwardObjVo vo = new AwardObjVo();
                    Protocol.Common.ItemInfo info = itemRewards[i];
                    ItemVo itemVo = Data.AppCache.ItemCache.GetItemVoById(info.Id);
                    if (itemVo != null)
                    { 
                        vo.Icon = itemVo.Cfg.icon;
                    }
                    else
                    {
                        // An id missing from ItemCache still gets an entry, with its count and an
                        // empty icon name.
                        vo.Icon = string.Empty;
                    }
                    vo.Count = info.Count;
                    results.Add(vo);
                }
            }
            return results;
        }


        /// <summary>
        /// 取得道具图标地址
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUiIconUrl(string name)
        {
            return UIPackage.GetItemURL("Common", name);
        }

        /// <summary>
        /// 取得商城的道具图片
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type">道具的类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMallItemUrl(int id, int type)
        {
            StringBuilder sb = new StringBuilder();
            // Type 1 adds the "jinbi-" prefix and type 2 the "diamond-" prefix; any other type
            // uses the bare id. For example, id 6 with type 2 gives "diamond-6".
            switch (type)
            {
                case 1:
                    sb.Append("jinbi-");
                    break;
                case 2:
                    sb.Append("diamond-");
                    break;
                default:
                    break;
            }
            sb.Append(id);
            return UIPackage.GetItemURL("Buy", sb.ToString());
        }

        /// <summary>
        /// 金额转大写
        /// </summary>
        /// <param name="value"></param>
        /// <param name="hasYuan">是否需要带缺省的数值单位 例如: 0 true: 零元 false: 零</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetChineseNum(double value, bool hasYuan = false)
        {
            // Pads the value to 16 integer digits and 3 decimals. Once the point is removed, the
            // loops read only the first 16 characters, so the fraction is dropped.
            string vstr = value.ToString("0000000000000000.000");
vstr = vstr.Remove(vstr.IndexOf('.'), 1);

//最左边为最高位，依次类推
//依次从左到右判断，以上亿为例，需要连续判断4个数字是否为0。
var s = new System.Text.StringBuilder();
var hadDecimals = false;
//小数点前
for (int k = 0, p = 0; p < 4; p++)
{
    hadDecimals = false;
    for (int j = 0; j < 4; j++)
    {
        // p picks one of four 4-digit groups, highest first, and j picks the thousands, hundreds,
        // tens or units place within it.
        k = 4*p + j;
        char dig = vstr[k];
        if (dig != '0')
        {
            s.Append("零壹贰叁肆伍陆柒捌玖"[dig - 48]);
            if (j < 3)
            {
                s.Append("仟佰拾"[j]);
            }
            hadDecimals = true;
        }
        else if (k > 0 && vstr[k - 1] != '0')
        {
            // A zero that follows a nonzero digit writes one 零. For 1005 the last group reads
            // 壹仟零伍.
            s.Append("零壹贰叁肆伍陆柒捌玖"[dig - 48]);
        }
    }
    // Trims 零 from both ends of the whole string so far. For 10000, the 零 written after 壹萬 is
    // removed again.
    var str = s.ToString().Trim('零');
    s.Remove(0, s.Length);
    s.Append(str);
    // Only a group with a nonzero digit gets its unit. The last unit, 元, is added only when
    // hasYuan is set.
    if (hadDecimals && (hasYuan || p < 3))
    {
        s.Append("兆亿萬元"[p]);
    }
}

var m = s.ToString();
// The string is empty when the integer part is zero, for example for 0.5.
if (m != string.Empty)
{
    return m;        
}
if (!hasYuan) return "零";
else return "零元";
        }
    }
}
