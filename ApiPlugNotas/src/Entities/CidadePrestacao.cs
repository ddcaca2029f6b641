/*
 * Holds a codigo and descricao pair as strings, and OptOut makes Newtonsoft.Json serialize both
 * public properties.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class CidadePrestacao : BaseEntity
    {
        public string codigo { get; set; }
        public string descricao { get; set; }
    }
}
