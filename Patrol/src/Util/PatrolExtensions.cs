/*
 * String helpers: a current-culture comparison that ignores case and accents, and a filter that
 * keeps only digits, turning "15 MB" into "15".
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Patrol.Util
{
    public static class PatrolExtensions
    {
        public static Boolean equalsIgnoreCaseAccents(this String valor, String compare) => String.Compare(valor, compare, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0;

        public static String filterChar(this String valor) => !String.IsNullOrEmpty(valor) ? Regex.Replace(valor, "[^\\d]", "") : valor;
    }
}
