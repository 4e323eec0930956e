/*
 * Holds the user's guide (教学) entries as received in protocol form; Reset empties the list.
 */
namespace Data.Model.Guide
{
    using Core;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 教学缓存类
    /// </summary>
    public class GuideCache : Singleton<GuideCache>, ICache
    {

        public List<Protocol.Common.UserGuideInfo> GuideList = new List<Protocol.Common.UserGuideInfo>();


        /// <summary>
        /// 重置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Clear keeps the same list instance, so any code holding a reference to GuideList
            // sees it emptied.
            GuideList.Clear();
        }
    }
}
