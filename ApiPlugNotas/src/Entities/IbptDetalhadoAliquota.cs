/*
 * Forms the innermost level of the Ibpt chain, with separate decimal municipal, estadual and
 * federal values that each default to 0.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class IbptDetalhadoAliquota : BaseEntity
    {
        public decimal municipal { get; set; }
        public decimal estadual { get; set; }
        public decimal federal { get; set; }
    }
}
