using System;
using System.ComponentModel;
using System.Reflection;

namespace Util.Extensions
{
    public static class EnumExtension
    {
        public static string toStringDescription(this Enum val)
        {
            // Undefined values, such as combined flags, return empty instead of throwing.
            if (!Enum.IsDefined(val.GetType(), val))
                return string.Empty;

            var attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }

        public static int toInt(this Enum val)
        {
            // Works for any underlying integer type via the underlying value.
            return Convert.ChangeType(val, Enum.GetUnderlyingType(val.GetType())).toInt();
        }

        public static short toShort(this Enum val)
        {
            return val.GetType().GetField(val.ToString()).GetRawConstantValue().toShort();
        }
        /// <summary>
        /// Retorna o enumerador a partir da descriçao(ou texto) da <see cref="DescriptionAttribute"/> na declaração do campo da enum
        /// 
        ///  public enum Exemplo
        ///    {
        ///        [Description("Exe Mplo"]
        ///         Primeiro = 1,
        ///         Segundo = 2,
        ///         Terceiro = 3,
        /// 
        /// getValueFromDescription("Exe Mplo") //Primeiro
        /// </summary>
        /// <typeparam name="T">Enum</typeparam>
        /// <param name="description">Texto do atributo Description na declaração do campo</param>
        /// <returns>Campo (Enum) da descrição passada(text do campo Description)</returns>
        /// <exception cref="InvalidOperationException">Informado tipo que não é uma enum</exception>
        public static T getValueFromDescription<T>(this string description)
        {
            var type = typeof(T);
            if (!type.IsEnum)
                throw new InvalidOperationException();

            // Fields without Description match by name; the value__ field is included.
            foreach (var field in type.GetFields())
            {
                if (Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            // Throws when nothing matches, instead of returning a default.
            throw new ArgumentException("Não encontrado", nameof(description));
        }

        /// <summary>
        /// The member whose Description or name (in any case) is the text; the default member when
        /// none is.
        /// </summary>
        public static T toEnumValue<T>(this string value) where T : struct
        {
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if ((attribute != null && attribute.Description == value) || string.Equals(field.Name, value, StringComparison.OrdinalIgnoreCase))
                    return (T)field.GetValue(null);
            }
            return default(T);
        }
    }
}
