using System.Text.RegularExpressions;

namespace DordeNia.Core.Runtime
{
    public static class StringExtension
    {
        /// <summary>
        /// Matches the whole string against a pattern where * stands for any run of characters and
        /// ? for one character, ignoring case.
        /// </summary>
        public static bool Like(this string value, string pattern)
        {
            string regex = Regex.Escape(pattern ?? string.Empty).Replace(@"\*", ".*").Replace(@"\?", ".");
            return Regex.IsMatch(value, "^" + regex + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
