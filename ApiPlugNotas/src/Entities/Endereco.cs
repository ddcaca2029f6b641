/*
 * Groups address parts as strings and is used as Tomador.endereco. Keeping numero and cep as
 * strings preserves leading zeros and any non-digit characters.
 */
using ApiPlugNotas.Models;
using Newtonsoft.Json;

namespace ApiPlugNotas.Entities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class Endereco : BaseEntity
    {
        public string logradouro { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string codigoCidade { get; set; }
        public string descricaoCidade { get; set; }
        public string estado { get; set; }
        public string cep { get; set; }
    }
}
