/*
 * Referenced by Servico.deducao, it pairs an int tipo with a string descricao, and tipo reads 0
 * until set.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Deducao : BaseEntity
    {
        public int tipo { get; set; }
        public string descricao { get; set; }
    }
}
