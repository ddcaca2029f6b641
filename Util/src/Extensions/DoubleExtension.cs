using System;
using System.Globalization;

namespace Util.Extensions
{
    public static class DoubleExtension
    {
        public static decimal toDecimal(this double value) => Convert.ToDecimal(value);

        /// <summary>
        /// Through its text: the separator written by the machine's culture is replaced by
        /// newSeparator before the text is read back.
        /// </summary>
        public static decimal toDecimal(this double value, string separator, string newSeparator)
        {
            string text = value.ToString(CultureInfo.CurrentCulture).Replace(separator, newSeparator);
            return decimal.Parse(text, NumberStyles.Float, newSeparator == "." ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture);
        }
    }
}
