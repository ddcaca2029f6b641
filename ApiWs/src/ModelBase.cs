using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace ApiWs
{
    /// <summary>
    /// Base class for the models
    /// </summary>
    public class ModelBase
    {       
        /// <summary>
        /// Token da requisição
        /// </summary>
        public Guid Token { get; set; }

        /// <summary>
        /// Descrição do erro, caso tenha ocorrido
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Converts the object into JSON
        /// </summary>
        /// <returns>JSON object representing the instance</returns>       
        public string ToJson()
        {
            // Any serializer failure is rethrown as ApiInvalidException naming this instance's
            // runtime type, with the original exception kept as the inner exception.
            try
            {
                // TypeNameHandling.Auto writes a type name only where the runtime type differs
                // from the declared one, and all property names are camel-cased.
                var settings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                    Formatting = Formatting.None
                };
                return JsonConvert.SerializeObject(this, settings);
            }
            catch (Exception e)
            {
                throw new ApiInvalidException(this, e);
            }
        }

        /// <summary>
        /// Creates an instance of a model object from JSON
        /// </summary>
        /// <typeparam name="T">The model class of the object to be created</typeparam>
        /// <param name="jsonObject">The JSON representing the object to be created</param>
        /// <returns>The newly created object</returns>       
        public static T FromJson<T>(string jsonObject)
        {
            // Deserializes with default settings: no camel-case resolver and no type-name
            // handling, so embedded type names from ToJson are not used here.
            return JsonConvert.DeserializeObject<T>(jsonObject);
        }
    }
}
