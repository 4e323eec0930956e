/*
 * An extension on the S2C11504 gift reply turns its result code into a message for the player.
 * Most cases read tip text from TipsDao by a fixed config id, with the item's configured name
 * filling the placeholder for count and receiver errors; the rest return fixed strings.
 */
using Protocol.Item;
using Data.Model.Item;
using Core;
namespace Module.Item.Enum
{
    using TipsDao = Data.CfgData.Dao.TipsDao;
    public static class ItemGiftResultHelper
    {
        private static string[] mErrInfoMap;
        /// <summary>
        /// 获取错误信息
        /// </summary>
        public static string GetErrInfo(this S2C11504 msg, int result, ItemVo itemVo, int conut)
        {
            // Only msg.Result decides the branch; any code outside the listed enum values reaches
            // the default message.
            ItemGiftResult _result = (ItemGiftResult)msg.Result;
            switch (_result)
            {
                case ItemGiftResult.Ok:

                    return string.Format(Singleton<TipsDao>.Inst.GetCfg(2068).content);

                case ItemGiftResult.CurrencyErr:

                    return string.Format(Singleton<TipsDao>.Inst.GetCfg(2064).content);

                case ItemGiftResult.ItemCountErr:

                    // itemVo and its Cfg must be present here and for ReceiverErr, since the name
                    // is read from them.
                    return string.Format(Singleton<TipsDao>.Inst.GetCfg(2063).content, itemVo.Cfg.name);

                case ItemGiftResult.ItemErr:

                    return "赠送物品错误";

                case ItemGiftResult.PwdErr:

                    return string.Format(Singleton<TipsDao>.Inst.GetCfg(2050).content);

                case ItemGiftResult.ReceiverErr:
                    return string.Format(Singleton<TipsDao>.Inst.GetCfg(2066).content, itemVo.Cfg.name);

                case ItemGiftResult.SysErr:

                    return "系统错误";

                case ItemGiftResult.VipErr:

                    // The VIP tip always gets the literal "1" rather than a value from the reply.
                    return string.Format(Singleton<TipsDao>.Inst.GetCfg(2062).content, "1");

                default:

                    return "未知错误";
            }
        }
    }
}
