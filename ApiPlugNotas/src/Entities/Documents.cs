/*
 * Wraps a single string id, which OptOut makes Newtonsoft.Json include in serialized output.
 */
using Newtonsoft.Json;
using ApiPlugNotas.Models;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Documents : BaseEntity
    {
        public string id { get; set; }
    }
}
