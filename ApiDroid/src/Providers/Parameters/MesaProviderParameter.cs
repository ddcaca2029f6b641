/*
 * Holds the MesaRequest parameter builders that ProviderFactory.makeFactory calls for
 * LISTA_COMANDAS_ASSOCIADAS and GET_MESA_BY_NUMERO.
 */
using ApiDroid.Providers;
using ApiDroid.Requests;
using System.Text;

namespace ApiDroid.Providers.Parameters
{
    public class MesaProviderParameter
    {
        public static void addListComandasAssociadasParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            MesaRequest obj = (entity as MesaRequest);
            // Sends IdeMesaAssociada under ideMesaAssociada.
            Api.addUriParameter(requestUri, "ideMesaAssociada", obj.IdeMesaAssociada.ToString());
        }

        public static void addGetMesaByNumeroParameters(System.Text.StringBuilder requestUri, ModelBaseDroid entity)
        {
            MesaRequest obj = (entity as MesaRequest);
            // Example: NumeroMesa 12 becomes the value "12" under numeroMesa.
            Api.addUriParameter(requestUri, "numeroMesa", obj.NumeroMesa.ToString());
        }
    }
}
