/*
 * Holds the table of sixteen system switches, where each array position is the SwitchType with
 * that value. The constructor allocates every entry and then calls ResetSwitchMap to set defaults,
 * and Reset restores the same defaults. Other caches read the switches by position; GemMallCache,
 * for example, reads position 6.
 */
namespace Data.Model.Common
{
    using Core;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 通用缓存类
    /// </summary>
    public class CommonCache : Singleton<CommonCache>, ICache
    {

        public SysSwitchVo[] SwitchMap;

        public CommonCache()
        {
            // Allocates sixteen entries, so switch types 0 to 15 each get a slot.
            SwitchMap = new SysSwitchVo[16];
            for (int i = 0; i < SwitchMap.Length; i++)
                SwitchMap[i] = new SysSwitchVo();
            ResetSwitchMap();
        }


        /// <summary>
        /// 重置系统开关
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetSwitchMap()
        {
            int i;
            int count;
            SysSwitchVo vo;

            i = 0;
            count = SwitchMap.Length;

            while (i < count)
            {
                vo = SwitchMap[i];

                vo.Type = (Module.Common.Enums.SwitchType)i;
                vo.Channel = string.Empty;
                // By default every switch starts with both State and CurState Open and an empty
                // Channel.
                vo.State = vo.CurState = Module.Common.Enums.SwitchState.Open;

                ++i;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            ResetSwitchMap();
        }
    }
}
