/*
 * Holds identifying strings such as cpfCnpj and razaoSocial, an email string, and a nested
 * Endereco, which stays null unless assigned.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Tomador : BaseEntity
    {
        public string cpfCnpj { get; set; }
        public string razaoSocial { get; set; }
        public string inscricaoMunicipal { get; set; }
        public string inscricaoEstadual { get; set; }
        public string nomeFantasia { get; set; }
        public string email { get; set; }
        public Endereco endereco { get; set; }
    }
}
