/*
 * Collects the Pis, Cofins, Csll, Inss, Irrf and Cpp objects, each an aliquota and valor pair. It
 * also holds a bare decimal, outrasRetencoes, which has no aliquota.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;
namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Retencao : BaseEntity
    {
        public Pis pis { get; set; }
        public Cofins cofins { get; set; }
        public Csll csll { get; set; }
        public Inss inss { get; set; }
        public Irrf irrf { get; set; }
        public decimal outrasRetencoes { get; set; }
        public Cpp cpp { get; set; }
    }
}
