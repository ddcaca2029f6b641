/*
 * Wraps a single UF string; TributosRequest itself holds UF codes as plain strings.
 */
using Newtonsoft.Json;

namespace ApiImendes.Requests.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class UfRequest
    {
        public string UF { get; set;}
    }
}
