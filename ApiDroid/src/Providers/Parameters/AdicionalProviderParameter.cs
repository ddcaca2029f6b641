/*
 * Adds the codProduto parameter for LIST_ADICIONAIS_BY_PRODUTO from an AdicionalRequest; any other
 * entity type makes the as-cast null, and the property read then throws.
 */
using System.Text;
using ApiDroid.Providers;
using ApiDroid.Requests;

namespace ApiDroid.Providers.Parameters
{
    public class AdicionalProviderParameter
    {
        public static void addListAdicionaisByProdutoParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            AdicionalRequest obj = (entity as AdicionalRequest);
            Api.addUriParameter(requestUri, "codProduto", obj.CodProduto.ToString());
        }
    }
}
