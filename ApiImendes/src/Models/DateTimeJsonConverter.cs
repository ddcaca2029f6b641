/*
 * Newtonsoft converter whose write and read formats differ: it writes a DateTime as a date-only
 * string but reads only strings that also carry hours, minutes and seconds.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Util.Extensions;

namespace ApiImendes.Models
{
	public class DateTimeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is DateTime)
            {
                DateTime data = (DateTime)value;

                // The time of day is dropped here, so output from this method cannot be read back
                // by ReadJson.
                writer.WriteValue(string.Format("{0:yyyy-MM-dd}", data));
            }
            else
            {
                throw new Exception("Expected date object value.");
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = (String)reader.Value;

            // Any other shape, a date alone included, makes ParseExact throw FormatException, and
            // a null token value throws too.
            DateTime data = DateTime.ParseExact(value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

            return data;
        }

        /// <summary>
        /// Accepts every type; WriteJson still throws for values that are not DateTime.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
