/*
 * List helpers for null-aware emptiness checks and filtering items whose Status is not marked
 * apagado.
 */
using System.Collections.Generic;
using System.Linq;

namespace Util.Extensions
{
    public static class ListGeneric
    {
        public static bool isEmpty<T>(this List<T> lo)
        {
            // A null list counts as empty.
            return lo == null || !lo.Any();
        }

        public static bool isNotEmpty<T>(this List<T> lo)
        {
            return (!lo.isEmpty());
        }

        public static List<T> onlyAtivos<T>(this List<T> values)
        {
            // Each item must have a public Status property; otherwise GetProperty returns null and
            // the filter throws.
            return values.Where(i => i.GetType().GetProperty("Status").GetValue(i, null).toInt().isNotApagado()).ToList();
        }
    }
}
