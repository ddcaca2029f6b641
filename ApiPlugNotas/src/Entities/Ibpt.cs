/*
 * Links Servico.ibpt to an IbptDetalhado, which in turn holds the IbptDetalhadoAliquota values.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Ibpt : BaseEntity
    {
        public IbptDetalhado detalhado { get; set; }
    }
}
