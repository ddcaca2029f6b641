/*
 * Groups a producao flag with Rps, Prefeitura and Email objects. Each reference stays null until
 * assigned, and OptOut serializes all four properties.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class NfseConfig : BaseEntity
    {
        public bool producao { get; set; }
        public Rps rps { get; set; }
        public Prefeitura prefeitura { get; set; }
        public Email email { get; set; }
    }
}
