/*
 * Shared base whose fromJson turns a JSON string into any type, skipping unknown members and null
 * values so constructor defaults survive.
 */
using Newtonsoft.Json;

namespace ApiCcmPedido
{
    public class ModelBaseCcmPedido
    {
        public static T fromJson<T>(string jsonObject)
        {
            return JsonConvert.DeserializeObject<T>(jsonObject, new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore, NullValueHandling = NullValueHandling.Ignore });
        }
    }
}
