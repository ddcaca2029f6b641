/*
 * Turns text or a nullable flag into a plain bool, falling back to false, and adds readable
 * negation helpers.
 */
namespace Util.Extensions
{
    public static class BoolExtension
    {
        public static bool toBool(this string value)
        {
            bool b;
            // bool.TryParse ignores case and surrounding spaces; null or any other text gives
            // false.
            return bool.TryParse(value, out b) ? b : false;
        }

        public static bool toBool(this bool? val)
        {
            return val.HasValue ? val.Value : false;
        }

        public static bool IsFalse(this bool value) => !value;

        public static bool isFalse(this bool value) => !value;

        public static bool isTrue(this bool value) => value;
    }
}
