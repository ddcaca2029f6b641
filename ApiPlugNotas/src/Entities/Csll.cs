/*
 * Fills Retencao.csll with a decimal aliquota and a decimal valor, each 0 until set.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Csll : BaseEntity
    {
        public decimal aliquota { get; set; }
        public decimal valor { get; set; }
    }
}
