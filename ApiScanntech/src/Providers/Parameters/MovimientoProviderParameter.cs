/*
 * Path builders for movement requests. Each id is added as a name and value pair taken from
 * ConnectionScanntechCore.get.
 */
using System.Text;

namespace ApiScanntech.Providers.Parameters {
    public class MovimientoProviderParameter {
        /// <summary>
        /// Adds the segments in the order empresa, local, caja. IdCaja holds whatever was last
        /// stored, which fillForSendMovimento sets from the movement's register, so that call must
        /// come first.
        /// </summary>
        public static void addPostMovimentoPathParameters(StringBuilder requestUri) {
            API.addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdEmpresaParameter()  , ConnectionScanntechCore.get.IdEmpresa.ToString());
            API.addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdLocalParameter()    , ConnectionScanntechCore.get.IdLocal.ToString());
            API.addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdCajaParameter()     , ConnectionScanntechCore.get.IdCaja.ToString());
        }

        /// <summary>
        /// Same as above but without caja, so the resend check covers the whole local.
        /// </summary>
        public static void addSolicitudeMovimientoPathParameters(StringBuilder requestUri) {
            API.addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdEmpresaParameter()  , ConnectionScanntechCore.get.IdEmpresa.ToString());
            API.addUriPathParameter(requestUri, ConnectionScanntechCore.get.getIdLocalParameter()    , ConnectionScanntechCore.get.IdLocal.ToString());
        }
    }
}
