/*
 * Certificate data parsed from the certificado endpoint; vencimento stays a string, so no date
 * parsing happens on read.
 */
namespace ApiPlugNotas.Responses
{
    public class CertificadoResponse : BaseResponse
    {
        public string id { get; set; }
        public string nome { get; set; }
        public string hash { get; set; }
        public string vencimento { get; set; }
        public string cnpj { get; set; }
        public string email { get; set; }
    }
}
