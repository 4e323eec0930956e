namespace Data.Model.Item
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 奖励物品数据
    /// </summary>
    public class AwardObjVo
    {

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon;

        /// <summary>
        /// 数量
        /// </summary>
        public int Count;


        /// <summary>
        /// Icon starts null and Count 0 until the caller sets them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AwardObjVo()
        {
        }


    }
}
