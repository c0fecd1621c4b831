/*
 * String helpers: positional placeholder replacement and a Base64 shape check.
 */
using System;
using System.Text.RegularExpressions;

namespace Belnono
{
    public static class StringExtensions
    {
        /// <summary>
        /// Uses plain text replacement, so "{0} of {1}" with 3 and 5 gives "3 of 5"; format
        /// specifiers such as "{0:x2}" are left as they are.
        /// </summary>
        public static string SimpleFormat(this string s, params object[] args)
        {
            var result = s;

            for (int i = 0; i < args.Length; i++)
            {
                result = result.Replace("{" + i + "}", args[i].ToString());
            }

            return result;
        }

        /// <summary>
        /// Checks only length and characters, so an empty string passes.
        /// </summary>
        public static bool IsBase64String(this string s)
        {
            s = s.Trim();
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None);
        }
    }
}
