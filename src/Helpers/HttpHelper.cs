/*
 * Percent-encodes a string byte by byte over its UTF-8 form for use in HTTP URLs.
 */
using System;
using System.Text;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Helpers
{
    public class HttpHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HttpHelper()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string UrlEncode(string str)
        {
            StringBuilder stringBuilder = new StringBuilder();
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < (int)bytes.Length; i++)
            {
                byte num = bytes[i];
                // Letters, digits, '/', '.' and ':' pass through as they are. Every other byte,
                // including space and '-', becomes %xx.
                if (65 <= num && num <= 90 || 97 <= num && num <= 122 || 48 <= num && num <= 57 || num == 47 || num == 46 || num == 58)
                {
                    stringBuilder.Append((char)bytes[i]);
                }
                else
                {
                    // Convert.ToString with base 16 gives lowercase hex, and PadLeft keeps two
                    // digits. A space gives %20, and é (bytes C3 A9) gives %c3%a9.
                    stringBuilder.Append("%" + Convert.ToString(bytes[i], 16).PadLeft(2, '0'));
                }
            }
            return stringBuilder.ToString();
        }
    }
}
