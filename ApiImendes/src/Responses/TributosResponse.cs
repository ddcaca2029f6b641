/*
 * Top-level tax-rule response returned by TributosProvider.postTributos: a header plus groups,
 * each holding its per-UF rules and product data.
 */
using ApiImendes.Models;
using ApiImendes.Responses.Tributos;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiImendes.Responses
{
    [JsonObject(MemberSerialization.OptOut)]
    public class TributosResponse : BaseResponse
    {
        public CabecalhoResponse cabecalho { get; set; }
        public List<GrupoResponse> grupo { get; set; }
    }
}
