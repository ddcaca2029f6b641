/*
 * Referenced by Servico.iss. tipoTributacao and exigibilidade are plain ints with no range check
 * here, retido is a bool, and processoSuspensao is a string.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Iss : BaseEntity
    {
        public int tipoTributacao { get; set; }
        public int exigibilidade { get; set; }
        public bool retido { get; set; }
        public decimal aliquota { get; set; }
        public decimal valor { get; set; }
        public string processoSuspensao { get; set; }
    }
}
