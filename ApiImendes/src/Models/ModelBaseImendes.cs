/*
 * Gives every model JSON round-tripping: toJson serializes the instance with camel-case names and
 * nulls omitted, while fromJson deserializes with Newtonsoft defaults.
 */
using ApiImendes.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace ApiImendes.Models
{
    public class ModelBaseImendes
    {
        public String toJson()
        {
            // TypeNameHandling.Auto writes a $type entry only where a value's runtime type differs
            // from its declared type.
            var config = new JsonSerializerSettings
            {
                MissingMemberHandling = MissingMemberHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto
            };

            config.ContractResolver = new CamelCasePropertyNamesContractResolver();

            try
            {
                return JsonConvert.SerializeObject(this, Formatting.Indented, config);
            }
            catch (Exception e)
            {
                // Any serialization failure surfaces as ApiInvalidException naming this model's
                // type, with the original as inner exception.
                throw new ApiInvalidException(this, e);
            }
        }

        /// <summary>
        /// Default settings are used here rather than toJson's, but Newtonsoft matches property
        /// names case-insensitively, so camel-case input still binds.
        /// </summary>
        public static T fromJson<T>(String jsonObject)
        {
            return JsonConvert.DeserializeObject<T>(jsonObject);
        }
    }
}
