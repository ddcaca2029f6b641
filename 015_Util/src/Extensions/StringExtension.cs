using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Util.Extensions
{
    public static class StringExtension
    {
        public static bool isEmpty(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool isNotEmpty(this string value)
        {
            return !value.isEmpty();
        }

        /// <summary>
        /// Text that is not a whole number gives 0.
        /// </summary>
        public static int toInt(this string value)
        {
            int.TryParse(value, out int result);
            return result;
        }

        /// <summary>
        /// Read with the machine's culture; text that is not a number gives 0.
        /// </summary>
        public static decimal toDecimal(this string value)
        {
            decimal.TryParse(value, out decimal result);
            return result;
        }

        public static string removeAccents(this string value)
        {
            if (value == null)
                return null;

            string normalized = value.Normalize(NormalizationForm.FormD);
            return new string(normalized.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Normalize(NormalizationForm.FormC);
        }

        public static bool equalsIgnoreCaseAccents(this string value, string compare)
        {
            return string.Equals(value.removeAccents(), compare.removeAccents(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Cuts the text to at most maxLenght characters.
        /// </summary>
        public static string formatMaxLenght(this string value, int maxLenght)
        {
            return value.Length > maxLenght ? value.Substring(0, maxLenght) : value;
        }

        /// <summary>
        /// The last length characters, or the whole text when it is shorter.
        /// </summary>
        public static string right(this string value, int length)
        {
            return value.Length > length ? value.Substring(value.Length - length) : value;
        }

        public static string filterNumbers(this string value)
        {
            return new string((value ?? string.Empty).Where(char.IsDigit).ToArray());
        }
    }
}
