/*
 * Calls the MesaWS.svc table operations: each method starts a new StringBuilder from the inherited
 * URL plus an operation path, passes it to addRequestParameters with a matching RequestType and
 * the MesaRequest, and returns request<MesaResponseDroid> on it.
 */
using System.Text;
using ApiDroid.Providers;
using ApiDroid.Responses;
using ApiDroid.Providers.Parameters;
using ApiDroid.Requests;


namespace ApiDroid.Providers
{
    public class MesaProvider : Api
    {
        public MesaProvider() { }

        public MesaResponseDroid listMesa(MesaRequest obj)
        {
            var uri = new StringBuilder(URL + "/MesaWS.svc/listMesas");
            // ProviderFactory.makeFactory has no case for LISTA_MESAS, so if parameters go through
            // it this list call carries none.
            addRequestParameters(uri, RequestType.LISTA_MESAS, obj);
            return this.request<MesaResponseDroid>(uri);
        }

        public MesaResponseDroid listComandasAssociadas(MesaRequest obj)
        {
            var uri = new StringBuilder(URL + "/MesaWS.svc/listComandasAssociadas");
            addRequestParameters(uri, RequestType.LISTA_COMANDAS_ASSOCIADAS, obj);
            return this.request<MesaResponseDroid>(uri);
        }

        public MesaResponseDroid getMesaByNumero(MesaRequest obj)
        {
            var uri = new StringBuilder(URL + "/MesaWS.svc/getByNumero");
            addRequestParameters(uri, RequestType.GET_MESA_BY_NUMERO, obj);
            return this.request<MesaResponseDroid>(uri);
        }
    }
}
