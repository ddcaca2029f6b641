/*
 * Holds login and senha as plain strings, and OptOut includes both in any serialized NfseConfig.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Prefeitura : BaseEntity
    {
        public string login { get; set; }
        public string senha { get; set; }
    }
}
