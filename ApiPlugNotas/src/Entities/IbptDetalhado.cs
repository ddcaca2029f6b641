/*
 * Forms the middle level of the Ibpt, IbptDetalhado and IbptDetalhadoAliquota chain and holds a
 * single aliquota reference.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class IbptDetalhado : BaseEntity
    {
        public IbptDetalhadoAliquota aliquota { get; set; }
    }
}
