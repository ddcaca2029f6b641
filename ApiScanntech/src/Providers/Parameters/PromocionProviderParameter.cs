/*
 * Path builder for promotion listing: only the empresa and local ids are added.
 */
using System.Text;

namespace ApiScanntech.Providers.Parameters {
    public class PromocionProviderParameter {
        public static void addListNuevasPromocionesPathParameters(StringBuilder requestUri) => API.addEmpresaAndLocalParameters(requestUri);
    }
}
