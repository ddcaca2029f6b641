/*
 * Company data sent as the JSON body of create and PATCH calls, with null members dropped by Api.
 * empresaUri takes Api.URL once, on first use of the class. empresaLogoUri is a bare segment that
 * addUriParameter appends with a slash.
 */
using System;
using ApiPlugNotas.Entities;
using Newtonsoft.Json;

namespace ApiPlugNotas.Requests
{
    [JsonObject]
    public class EmpresaRequest : Models.BaseEntity
    {
        public static string empresaUri = Api.URL + "empresa";
        public static string empresaLogoUri = "logotipo";

        public string cpfCnpj { get; set; }
        public string inscricaoMunicipal { get; set; }
        public string inscricaoEstadual { get; set; }
        public string razaoSocial { get; set; }
        public string nomeFantasia { get; set; }
        public string certificado { get; set; }
        public bool simplesNacional { get; set; }
        public Endereco endereco { get; set; }
        public Telefone telefone { get; set; }
        public string email { get; set; }
        public Nfse nfse { get; set; }
        public Byte[] logo { get; set; }
    }
}
