/*
 * Character checks on strings using ECMAScript regular expressions.
 */
using System.Text.RegularExpressions;

namespace Cyrerio.ViewModel.Helper
{

    /// <summary>
    /// 정규표현식을 도와주는 유틸리티 클래스
    /// </summary>
    public static class RegexHelper
    {
        public static bool ContainsNonASCIIChars(string input)
        {
            string pattern = @"[\x00-\x7F]";
            string replacement = string.Empty;
            // Deletes every character from 0x00 to 0x7F, so whatever remains is non-ASCII; "abc"
            // leaves nothing and gives false.
            string result = Regex.Replace(input, pattern, replacement, RegexOptions.ECMAScript);
            return !string.IsNullOrEmpty(result);
        }

        public static bool ContainsDisallowedChars(string input, string regex)
        {
            // True when the pattern matches nowhere in the input.
            return !Regex.IsMatch(input, regex, RegexOptions.ECMAScript);
        }
    }
}
