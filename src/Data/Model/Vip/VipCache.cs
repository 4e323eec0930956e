/*
 * Shared VIP state: the level, the selected weapon and hero, and the VIP levels owned. Reset
 * brings back the defaults.
 */
using System.Collections.Generic;
using Core;

namespace Data.Model.Vip
{
	/// <summary>
	/// VIP模块公用缓存
	/// </summary>
    public class VipCache : Singleton<VipCache>, ICache
    {
	    /// <summary>
	    /// 当前VIP等级
	    /// </summary>
        public int VipLevel;

		public int CurWeaponId;
		/// <summary>
		/// Starts at -1, and Reset sets it back to -1 instead of 0.
		/// </summary>
		public int SelHeroIndex = -1;
		/// <summary>
		/// 拥有过的VIP等级
		/// </summary>
        public List<int> VipGiftList = new List<int>();
        public bool IsVipOpen;

        public void Reset()
        {
	        VipLevel = 0;
	        CurWeaponId = 0;
	        SelHeroIndex = -1;
	        VipGiftList.Clear();
	        IsVipOpen = false;
        }
    }
}
