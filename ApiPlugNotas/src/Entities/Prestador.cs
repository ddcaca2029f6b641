/*
 * Carries one cpfCnpj string, kept as text so that formatting and leading zeros are preserved.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Prestador : BaseEntity
    {
        public string cpfCnpj { get; set; }
    }
}
