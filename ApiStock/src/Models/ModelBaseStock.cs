/*
 * Reads JSON into any type, ignoring fields that the reply has but the target type lacks.
 */
using Newtonsoft.Json;

namespace ApiStock.Models
{
    public class ModelBaseStock
    {
        public static T fromJson<T>(string jsonObject)
        {
            return JsonConvert.DeserializeObject<T>(jsonObject, new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore });
        }
    }
}
