/*
 * Pairs a message string with a Data object, and a Data built through its constructor starts with
 * no null members.
 */
using Newtonsoft.Json;
using ApiPlugNotas.Models;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Error : BaseEntity
    {

        public string message { get; set; }
        public Data data { get; set; }
    }
}
