/*
 * One condition or benefit entry: a quantity and the articles it applies to.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class ItemCondicioneBenficioResponse
    {
        public decimal cantidad { get; set; }
        public List<ArticuloResponse> articulos { get; set; }
    }
}
