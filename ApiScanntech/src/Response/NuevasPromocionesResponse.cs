/*
 * Page of new promotions. total is the count the server reports, and results holds the promotions
 * included, or null when absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class NuevasPromocionesResponse : BaseResponseScanntech
    {
        public int total { get; set; }
        public List<InfoPromocionResponse> results { get; set; }
    }
}
