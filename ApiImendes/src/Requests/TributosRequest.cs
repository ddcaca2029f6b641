/*
 * Top-level tax-rule request body: a header, UF codes and products, all created by the constructor
 * so callers can fill them without null checks.
 */
using ApiImendes.Models;
using ApiImendes.Requests.Tributos;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiImendes.Requests
{
    [JsonObject(MemberSerialization.OptOut)]
    public class TributosRequest : ModelBaseImendes
    {
        /// <summary>
        /// Static, so it is not serialized; it is built once from Api.Url when the class
        /// initializes.
        /// </summary>
        public static string TributosUri = Api.Url + "RegrasFiscais";

        public CabecalhoRequest cabecalho { get; set; }
        /// <summary>
        /// Written as uf, because toJson uses a camel-case resolver.
        /// </summary>
        public List<string> Uf { get; set; }
        public List<ProdutosRequest> produto { get; set; }
            
        public TributosRequest()
        {
            this.cabecalho = new CabecalhoRequest();
            this.Uf = new List<string>();
            this.produto = new List<ProdutosRequest>();
        }
    }
}
