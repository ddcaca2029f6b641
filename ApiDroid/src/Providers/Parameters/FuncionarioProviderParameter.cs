/*
 * Builds the LIST_GARCONS parameters from a FuncionarioRequest, sending macAddress and hostName;
 * each value goes through ToString, so a null reference-typed field throws.
 */
using ApiDroid.Requests;
using System.Text;

namespace ApiDroid.Providers.Parameters
{
    public class FuncionarioProviderParameter
    {
        public static void addListGarconsParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            FuncionarioRequest obj = (entity as FuncionarioRequest);
            Api.addUriParameter(requestUri, "macAddress", obj.MacAddress.ToString());
            Api.addUriParameter(requestUri, "hostName", obj.HostName.ToString());
        }
    }
}
