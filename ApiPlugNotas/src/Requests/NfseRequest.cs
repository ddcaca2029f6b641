/*
 * Service invoice input serialized as JSON, with nfseUri fixed from Api.URL on first use.
 */
using ApiPlugNotas.Entities;
using System.Collections.Generic;

namespace ApiPlugNotas.Requests
{

    public class NfseRequest : Models.BaseEntity
    {
        /// <summary>
        /// The cancelar, consultar, xml and pdf values are bare segments without a leading slash,
        /// which fits addUriParameter, since it adds one.
        /// </summary>
        public static string nfseUri = Api.URL + "nfse";
        public static string nfseCancelarUri = "cancelar";
        public static string nfseConsultarUri = "consultar";
        public static string nfseXmlUri = "xml";
        public static string nfsePdfUri = "pdf";

        public string idIntegracao { get; set; }
        public CidadePrestacao cidadePrestacao { get; set; }
        public Prestador prestador { get; set; }
        public Tomador tomador { get; set; }
        public List<Servico> servico { get; set; }
        public string justificativa { get; set; }
    }
}
