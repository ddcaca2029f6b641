/*
 * Base for iFood bodies; toJson serializes the object and leaves out every property whose value is
 * null.
 */
using Newtonsoft.Json;

namespace ApiIfood
{
    public class ModelBaseIfood
    {
        public string toJson() => JsonConvert.SerializeObject(this, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
    }
}
