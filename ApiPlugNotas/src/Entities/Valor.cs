/*
 * Groups six decimal amounts used as Servico.valor. Each is set independently, and no property
 * here computes baseCalculo from the others.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Valor : BaseEntity
    {
        public decimal servico { get; set; }
        public decimal baseCalculo { get; set; }
        public decimal deducoes { get; set; }
        public decimal descontoCondicionado { get; set; }
        public decimal descontoIncondicionado { get; set; }
        public decimal unitario { get; set; }
    }
}
