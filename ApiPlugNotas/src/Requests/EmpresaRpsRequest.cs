/*
 * Narrow PATCH body with only cpfCnpj and nfse; its URI fields repeat those of EmpresaRequest.
 */
using ApiPlugNotas.Entities;
using Newtonsoft.Json;

namespace ApiPlugNotas.Requests
{
    [JsonObject]
    public class EmpresaRpsRequest : Models.BaseEntity
    {
        public static string empresaUri = Api.URL + "empresa";
        public static string empresaLogoUri = "logotipo";

        public string cpfCnpj { get; set; }

        public Nfse nfse { get; set; }
    }
}
