using Core;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Helpers
{
	public static class NetworkHelper
	{
		/// <summary>
		/// 取得本机的IP地址
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetIpAddress()
        {
            return UnityEngine.Legacy.Network.player.ipAddress;
        }


        /// <summary>
        /// 取得机器的Mac地址
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMacAddress()
        {
            string address = string.Empty;
#if UNITY_ANDROID && !UNITY_EDITOR            
            address = MonSingleton<QWNetTools>.Inst.GetAndroidMacAddr();
#endif
            return address;
        }
	}
}
