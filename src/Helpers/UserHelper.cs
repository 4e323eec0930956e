/*
 * Maps numeric ids to fixed resource strings for face icons and rank icons. It also formats counts
 * in units of 万 (ten thousand) with at most one decimal place. Both lookups return an empty string
 * for ids they do not list.
 */
using Core;
using Core.Panel;
using Data.CfgData.Dao;
using Data.CfgData.Excel;
using UnityEngine;

namespace Helpers
{
	public static class UserHelper
	{
#region 头像
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public static string GetUserFaceIcon( int faceId )
		{
			string result;
			// Ids fall in two blocks, 101–109 and 201–209. Any other id, such as 0 or 110, falls
			// to the default.
			switch ( faceId )
			{
				case 101:
					result = "ui://3vho0ilkq4pm24";
					break;
				case 102:
					result = "ui://3vho0ilkq4pm20";
					break;
				case 103:
					result = "ui://3vho0ilkq4pm1f";
					break;
				case 104:
					result = "ui://3vho0ilkq4pm26";
					break;
				case 105:
					result = "ui://3vho0ilkq4pm21";
					break;
				case 106:
					result = "ui://3vho0ilkq4pm1z";
					break;
				case 107:
					result = "ui://3vho0ilkcp1h2";
					break;
				case 108:
					result = "ui://3vho0ilkq4pm1d";
					break;
				case 109:
					result = "ui://3vho0ilkq4pm1h";
					break;
				case 201:
					result = "ui://3vho0ilkq4pm27";
					break;
				case 202:
					result = "ui://3vho0ilkq4pm1e";
					break;
				case 203:
					result = "ui://3vho0ilkq4pm23";
					break;
				case 204:
					result = "ui://3vho0ilkq4pm22";
					break;
				case 205:
					result = "ui://3vho0ilkq4pm1c";
					break;
				case 206:
					result = "ui://3vho0ilkq4pm25";
					break;
				case 207:
					result = "ui://3vho0ilkq4pm28";
					break;
				case 208:
					result = "ui://3vho0ilkq4pm1g";
					break;
				case 209:
					result = "ui://3vho0ilkq4pm1i";
					break;
				default:
					result = string.Empty;
					break;
			}
			return result;
		}
#endregion


#region 段位
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public static string GetRankIcon( int rank )
		{
			string result;
			// Ranks 1 to 17 each map to one string. Zero, negative values and values above 17 give
			// an empty string.
			switch ( rank )
			{
				case 1:
					result = "ui://3vho0ilkcp1h3";
					break;
				case 2:
					result = "ui://3vho0ilkq4pm1y";
					break;
				case 3:
					result = "ui://3vho0ilkq4pm1x";
					break;
				case 4:
					result = "ui://3vho0ilkq4pm1w";
					break;
				case 5:
					result = "ui://3vho0ilkq4pm1v";
					break;
				case 6:
					result = "ui://3vho0ilkq4pm1u";
					break;
				case 7:
					result = "ui://3vho0ilkq4pm1t";
					break;
				case 8:
					result = "ui://3vho0ilkq4pm1s";
					break;
				case 9:
					result = "ui://3vho0ilkq4pm1r";
					break;
				case 10:
					result = "ui://3vho0ilkq4pm1q";
					break;
				case 11:
					result = "ui://3vho0ilkq4pm1p";
					break;
				case 12:
					result = "ui://3vho0ilkq4pm1o";
					break;
				case 13:
					result = "ui://3vho0ilkq4pm1j";
					break;
				case 14:
					result = "ui://3vho0ilkq4pm1n";
					break;
				case 15:
					result = "ui://3vho0ilkq4pm1m";
					break;
				case 16:
					result = "ui://3vho0ilkq4pm1l";
					break;
				case 17:
					result = "ui://3vho0ilkq4pm1k";
					break;
				default:
					result = string.Empty;
					break;
			}
			return result;
		}
#endregion

		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
		public static string FormatNumToWan( int num )
		{
			string result;
			// Values below 10000, including every negative value, are printed as plain integers.
			if ( num < 10000 )
			{
				result = num.ToString();
			}
			else
			{
				// num2 is the thousands digit: 12345 / 1000 = 12, and 12 % 10 = 2. The digit is
				// truncated, not rounded, so 12999 also gives 1.2万.
				int num2 = num / 1000 % 10;
				if ( num2 == 0 )
				{
					// When the thousands digit is zero the decimal is dropped, so both 20000 and
					// 20999 give 2万.
					result = ( num / 10000 ).ToString() + "万";
				}
				else
				{
					// Integer division first drops everything below a thousand, then dividing by
					// 10f leaves one decimal: 12345 → 12 → 1.2万. float.ToString uses the current
					// culture's decimal separator.
					result = ( ( float )( num / 1000 ) / 10f ).ToString() + "万";
				}
			}
			return result;
		}
	}
}
