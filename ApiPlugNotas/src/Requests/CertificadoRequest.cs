/*
 * Input for certificate upload and update; certificadoUri takes Api.URL once, when the class is
 * first used, and the members feed the multipart form.
 */
using System;

namespace ApiPlugNotas.Requests
{
    public class CertificadoRequest : Models.BaseEntity
    {
        public static string certificadoUri = Api.URL + "certificado";

        public Byte[] arquivo { get; set; }
        public string senha { get; set; }
        public string email { get; set; }
        public string nomeArquivo { get; set; }
        public string id { get; set; }
    }
}
