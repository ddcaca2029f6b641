/*
 * Selects, for each REQUEST_TYPE, the parameter builder that appends its id segments to a URI
 * under construction.
 */
using ApiScanntech.Enums;
using ApiScanntech.Providers.Parameters;
using System.Text;

namespace ApiScanntech.Providers {
    public class ProviderFactory {
        /// <summary>
        /// Sends use empresa, local and caja; resend checks and promotion listing use only empresa
        /// and local. A REQUEST_TYPE with no case leaves the URI unchanged, so a new type needs a
        /// case here before it gets any segments.
        /// </summary>
        public static void makePathFactory(StringBuilder requestUri, REQUEST_TYPE requestType) {
            switch (requestType) {
                case REQUEST_TYPE.ENVIAR_MOVIMENTO:                         MovimientoProviderParameter.addPostMovimentoPathParameters(requestUri); break;
                case REQUEST_TYPE.ENVIAR_FECHAMENTO_DIARIO:                 CierreDiarioProviderParameter.addPostCierreDiarioPathParameters(requestUri); break;
                case REQUEST_TYPE.SOLICITACAO_REENVIO_FECHAMENTO_DIARIO:    CierreDiarioProviderParameter.addSolicitudeCierreDiarioPathParameters(requestUri); break;
                case REQUEST_TYPE.SOLICITACAO_REENVIO_MOVIMENTO:            MovimientoProviderParameter.addSolicitudeMovimientoPathParameters(requestUri); break;
                case REQUEST_TYPE.LIST_NOVAS_PROMOCOES:                     PromocionProviderParameter.addListNuevasPromocionesPathParameters(requestUri); break;
            }
        }
    }
}
