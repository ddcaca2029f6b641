/*
 * Carries a discount classification for one item: the promotion id, the quantity it covers and the
 * discount amount.
 */
using Newtonsoft.Json;

namespace ApiScanntech.Requests
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class ClasificacionDescuentoRequest
    {
        public string idPromocion { get; set; }
        public decimal cantidad { get; set; }
        public decimal descuento { get; set; }
    }
}
