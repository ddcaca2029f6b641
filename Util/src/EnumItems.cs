using System;
using System.Collections.Generic;
using System.Linq;
using Util.CustomClasses;
using Util.Extensions;

namespace Util
{
    /// <summary>
    /// The choices of an enum for a combo box: each value once, its Description as the text and its number as the value.
    /// </summary>
    public static class Enum<T> where T : struct
    {
        public static List<ItemCombobox> toItemCombobox =>
            ((T[])System.Enum.GetValues(typeof(T))).Distinct()
                .Select(v => new ItemCombobox { Text = ((System.Enum)(object)v).toStringDescription(), Value = Convert.ToInt64(v).ToString() })
                .ToList();
    }
}
