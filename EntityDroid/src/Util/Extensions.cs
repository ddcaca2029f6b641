/*
 * Extension helpers for enum Description text and emptiness checks.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace EntityDroid.Util
{
    public static class Extensions
    {
        public static string toStringDescription(this Enum val)
        {
            // Looks up the enum field named by the value's ToString(). A value not defined in the
            // enum, such as a cast number, finds no field and throws NullReferenceException. With
            // no Description attribute, the method returns an empty string.
            var attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }

        public static bool isEmpty(this Guid ide) => ide.Equals(Guid.Empty);

        public static bool isNotEmpty(this Guid ide) => !isEmpty(ide);

        /// <summary>
        /// Can be called on a null string, which counts as empty.
        /// </summary>
        public static bool isEmpty(this string valor) => String.IsNullOrEmpty(valor);

        public static bool isNotEmpty(this string valor) => !isEmpty(valor);
    }
}
