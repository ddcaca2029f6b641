/*
 * Json.NET converter that writes DateTime values as date-only text and reads them back from text
 * that has both a date and a time.
 */
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace ApiDroid
{
    public class DateTimeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                // Writes year-month-day only and drops the time of day; any value that is not a
                // DateTime throws.
                writer.WriteValue(String.Format("{0:yyyy-MM-dd}", date));
            }
            else
            {
                throw new Exception("Expected date object value.");
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The token must be a string in exactly the yyyy-MM-dd HH:mm:ss form; a date-only
            // string or a non-string token makes the cast or ParseExact throw.
            string str = (string)reader.Value;
            DateTime dateToReturn = DateTime.ParseExact(str, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

            return dateToReturn;
        }
        public override bool CanConvert(Type objectType)
        {
            // Claims every type, so it converts whatever member or serializer it is attached to.
            return true;
        }
    }
}
