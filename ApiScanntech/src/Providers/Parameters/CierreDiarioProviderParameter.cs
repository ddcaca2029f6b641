/*
 * Path builders for daily-closure requests, reading every id from the shared
 * ConnectionScanntechCore.get instance.
 */
using System.Text;

namespace ApiScanntech.Providers.Parameters {
    public class CierreDiarioProviderParameter {
        /// <summary>
        /// Adds empresa and local first, then caja.
        /// </summary>
        public static void addPostCierreDiarioPathParameters(StringBuilder requestUri) {
            API.addEmpresaAndLocalParameters(requestUri);
            API.addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdCajaParameter(), ConnectionScanntechCore.get.IdCaja.ToString());
        }

        /// <summary>
        /// Resend checks are scoped to empresa and local only.
        /// </summary>
        public static void addSolicitudeCierreDiarioPathParameters(StringBuilder requestUri) => API.addEmpresaAndLocalParameters(requestUri);
    }
}
