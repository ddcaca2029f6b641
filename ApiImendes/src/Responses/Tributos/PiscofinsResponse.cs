/*
 * PIS/COFINS data for a group. Its exit CST and two rates feed GrupoResponse's label, and the
 * nullable validity dates stay null when absent.
 */
using Newtonsoft.Json;
using System;

namespace ApiImendes.Responses.Tributos
{
    [JsonObject(MemberSerialization.OptOut)]
    public class PiscofinsResponse
    {
        public string cstEnt { get; set; }
        public string cstSai { get; set; }
        public decimal aliqPIS { get; set; }
        public decimal aliqCOFINS { get; set; }
        public string nri { get; set; }
        public DateTime? dtVigIni { get; set; }
        public DateTime? dtVigFin { get; set; }
    }
}
