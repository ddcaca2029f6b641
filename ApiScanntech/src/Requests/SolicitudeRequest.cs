/*
 * Request with no fields of its own; it supplies the base URLs and the paths for both resend-check
 * endpoints.
 */
using ApiScanntech.Models;
using Newtonsoft.Json;

namespace ApiScanntech.Requests {
    [JsonObject(MemberSerialization.OptOut)]
    public class SolicitudeRequest : ModelBaseScanntech {
        public const string SolicitudeCierresDiariosEndPoint    = "solicitudes/cierresDiarios";
        public const string SolicitudeMovimientosEndPoint       = "solicitudes/movimientos";
    }
}
