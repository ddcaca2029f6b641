/*
 * Details of a promotion. Conditions and benefits share one shape, and the nullable amounts stay
 * null when the JSON omits them instead of reading as zero.
 */
using Newtonsoft.Json;

namespace ApiScanntech.Response
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class DetallePromocionResponse
    {
        public CondicioneBenficioResponse condiciones { get; set; }
        public CondicioneBenficioResponse beneficios { get; set; }
        public decimal? precio { get; set; }
        public decimal? descuento { get; set; }
        public decimal? paga { get; set; }
    }
}
