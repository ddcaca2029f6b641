/*
 * Keeps ddd and numero as separate strings, so leading zeros are not lost as they would be in
 * numeric types.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Telefone : BaseEntity
    {
        public string ddd { get; set; }
        public string numero { get; set; }
    }
}
