/*
 * Describes one sold line of a movement, with its article identification, quantity and amounts,
 * plus an optional ClasificacionDescuentoRequest that ties a discount to a promotion. With OptOut
 * every public property is serialized under its exact name, so these names are the JSON field
 * names.
 */
using Entity;
using Newtonsoft.Json;
using Util;
using Util.Extensions;
using static Entity.Movimento_Financeiro;
using static Util.Tool;

namespace ApiScanntech.Requests
{
    [JsonObject(memberSerialization: MemberSerialization.OptOut)]
    public class MovimientoDetalleRequest
    {
        public string codigoArticulo { get; set; }
        public string codigoBarras { get; set; }
        public string descripcionArticulo { get; set; }
        public decimal cantidad { get; set; }
        public decimal importeUnitario { get; set; }
        public decimal importe { get; set; }
        public decimal descuento { get; set; }
        public decimal recargo { get; set; }
        public ClasificacionDescuentoRequest clasificacionDescuento { get; set; }
    }
}
