/*
 * Shared base for request and response models. It carries a token, an error text and device
 * fields, and converts models to and from JSON with camelCase names. ToJson serializes the runtime
 * type and wraps any failure in ApiInvalidException. FromJson expects the object JSON to arrive
 * wrapped inside a JSON string.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ApiDroid
{
    [Serializable()]
    public class ModelBaseDroid
    {
        public Guid Token { get; set; }
        public string Error { get; set; }
        public string MacAddress { get; set; }
        public string HostName { get; set; }

        public string ToJson()
        {
            // Null properties are omitted, and TypeNameHandling.Auto adds a type name only where a
            // value's runtime type differs from its declared type.
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                TypeNameHandling = TypeNameHandling.Auto,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            try
            {
                return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, settings);
            }
            catch(Exception e)
            {
                // Any serializer failure becomes an ApiInvalidException naming this model's type,
                // with the original exception kept as the inner one.
                throw new ApiInvalidException(this, e);
            }
        }

        public static T FromJson<T>(string jsonObject)
        {
            try
            {
                var settings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.None,
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                    Formatting = Newtonsoft.Json.Formatting.None
                };

                //Montar a deserialização do mapa
                string jsonMapeadorTratado = JsonConvert.DeserializeObject<string>(jsonObject, settings);

                // The input must be a JSON string literal whose content is the object JSON. The
                // step above unwraps that string, and this line deserializes its content into T,
                // so bare object JSON fails at the unwrap step.
                return JsonConvert.DeserializeObject<T>(jsonMapeadorTratado, settings);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool hasError()
        {
            // Returns true only for a non-empty Error; both null and "" mean no error.
            return Error != null && !String.IsNullOrEmpty(Error);
        }
    }
}
