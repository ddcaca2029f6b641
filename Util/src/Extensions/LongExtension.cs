/*
 * Zero tests and formatting helpers for long values.
 */
namespace Util.Extensions
{
    public static class LongExtension
    {
        public static bool isZero(this long value)
        {
            return value.Equals(0);
        }
        public static bool isNotZero(this long value)
        {
            return !isZero(value);
        }

        public static string emptyIfZero(this long value)
        {
            // Zero becomes an empty string; any other value uses the current culture's integer
            // text, e.g. -5 gives "-5".
            return value.isZero() ? string.Empty : value.ToString();
        }

        public static bool isGreaterThanZero(this long value)
        {
            return value > 0;
        }
    }
}
