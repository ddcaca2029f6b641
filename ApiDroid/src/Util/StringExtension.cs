/*
 * String helpers for truncation, JSON and Guid parsing, emptiness checks, and strikethrough text.
 */
using Newtonsoft.Json;
using System;

namespace ApiDroid.Util
{
    public static class StringExtension
    {
        public static string formatMaxLenght(this string valor, int max_lenght)
        {
            if (!String.IsNullOrEmpty(valor))
            {
                // "abcdef" with a max of 4 gives "abcd", while null and "" are returned unchanged;
                // a negative max with non-empty text throws.
                return (valor.Length > max_lenght) ? valor.Substring(0, max_lenght) : valor;
            }
            
			return valor;
        }

        public static T toObject<T>(this string json)
        {
            // A null input gives a new T from its parameterless constructor. Otherwise the default
            // Json.NET settings apply, without the camelCase resolver that FromJson uses.
            return json != null ? JsonConvert.DeserializeObject<T>(json) : Activator.CreateInstance<T>();
        }

        public static Guid toGuid(this string str)
        {
            Guid guid;
            // Null or unparsable text gives Guid.Empty instead of throwing.
            return Guid.TryParse(str, out guid) ? guid : default(Guid);
        }
        
        public static bool isValid(this string str)
        {
            // Whitespace-only text counts as valid.
            return !string.IsNullOrEmpty(str);
        }

        public static string convertToStrikethrough(this string stringToChange)
        {
            string strikethroughString = "";

            foreach (char c in stringToChange)
            {
                // Appends the combining character U+0336 after every character, so "ab" becomes a,
                // stroke, b, stroke; a null input throws at the foreach.
                strikethroughString += string.Format("{0}\u0336", c);
            }

            return strikethroughString;
        }
    }
}
