/*
 * Pairs an ativo flag with an NfseConfig, which is the root of the config, rps, prefeitura and
 * email chain.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Nfse : BaseEntity
    {
        public bool ativo { get; set; }
        public NfseConfig config { get; set; }
    }
}
