/*
 * Singleton cache that owns one NewbieGiftVo; its Reset returns that record to defaults through
 * NewbieGiftVo.Reset.
 */
using Core;
using Data.Model.Base;

using System.Runtime.CompilerServices;

namespace Data.Model.Activities
{
    public class ActivitiesCache : Singleton<ActivitiesCache>, ICache
    {
        public NewbieGiftVo NewbieGift = new NewbieGiftVo();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            NewbieGift.Reset();
        }
    }
}
