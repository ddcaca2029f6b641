/*
 * Full invoice reply parsed from JSON, reusing the nested entity types that NfseRequest also uses.
 */
using System;
using System.Collections.Generic;
using ApiPlugNotas.Entities;

namespace ApiPlugNotas.Responses
{
    public class NfseResponse : BaseResponse
    {
        public List<Documents> documents { get; set; }
        public string idIntegracao { get; set; }
        public string numeroNfse { get; set; }
        public Rps rps { get; set; }
        public CidadePrestacao cidadePrestacao { get; set; }
        public Prestador prestador { get; set; }
        public Tomador tomador { get; set; }
        public List<Servico> servico { get; set; }
        /// <summary>
        /// When present, it must hold a GUID string or parsing fails; when absent or null it stays
        /// Guid.Empty.
        /// </summary>
        public Guid protocol { get; set; }
        public string status { get; set; }
        public string id { get; set; }
        public bool substituicao { get; set; }
        public string tipoAutorizacao { get; set; }

        /// <summary>
        /// Adds no defaults beyond those of BaseResponse, so list and object members stay null when
        /// absent.
        /// </summary>
        public NfseResponse()
        {
        }
    }
}
