/*
 * Summary invoice reply with plain string fields for prestador and tomador, unlike NfseResponse,
 * which nests entity objects.
 */
using ApiPlugNotas.Entities;

namespace ApiPlugNotas.Responses
{
    public class NfseResumidaResponse : BaseResponse
    {
        public string id { get; set; }
        public string idIntegracao { get; set; }
        public string emissao { get; set; }
        public string tipoAutorizacao { get; set; }
        public string situacao { get; set; }
        public string prestador { get; set; }
        public string tomador { get; set; }
        /// <summary>
        /// Read as decimal, so JSON numbers keep exact decimal digits; an absent or null value
        /// leaves 0.
        /// </summary>
        public decimal valorServico { get; set; }
        public string numeroNfse { get; set; }
        public string serie { get; set; }
        /// <summary>
        /// An absent or null lote stays 0, and a value that is not an integer makes parsing fail.
        /// </summary>
        public int lote { get; set; }
        public string codigoVerificacao { get; set; }
        public string autorizacao { get; set; }
        public string mensagem { get; set; }
        public string pdf { get; set; }
        public string xml { get; set; }
        public string cancelamento { get; set; }


        public NfseResumidaResponse()
        {
        }
    }
}
