/*
 * Checks that the whole string is eleven digits starting 13, 15, 17 or 18, such as 13812345678.
 */
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace Helpers
{
	public static class PhoneHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CheckPhoneNum(string phoneNum)
        {
            Regex reg = new Regex(@"^(1(3|5|7|8)[0-9])\d{8}$");
            return reg.IsMatch(phoneNum);
        }
	}
}
