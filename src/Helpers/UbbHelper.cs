/*
 * Builds bracket-tag markup strings: the constants are hex color codes, and the two methods wrap
 * text in color or size tags.
 */
using UnityEngine;
using Core.Panel;
using Module.Common.View;
using Module.Buy;

namespace Helpers
{
	public static class UbbHelper
	{
#region 颜色
		public const string White = "#FFFFFF";
		public const string Green = "#00FF1E";
		public const string Blue = "#0072FF";
		public const string Purple = "#9C00FF";
		public const string Orange = "#FF9000";
		public const string Red = "#FF0000";
#endregion


		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public static string Color( string str, string color )
		{
			// For example, Color("Hi", Red) gives "[color=#FF0000]Hi[/color]". str is not escaped,
			// so any brackets inside it pass through unchanged.
			return string.Format( "[color={0}]{1}[/color]", color, str );
		}

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public static string Size( string str, int size )
		{
			return string.Format( "[size={0}]{1}[/size]", size, str );
		}
	}
}
