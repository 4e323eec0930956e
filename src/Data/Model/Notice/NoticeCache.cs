/*
 * Singleton cache whose Reset has no state to clear.
 */
using Core;

namespace Data.Model.Notice
{
    public class NoticeCache : Singleton<NoticeCache> , ICache
    {
        public void Reset()
        {
        }
    }
}
