/*
 * Builds the ListCombinadosByProduto parameters from a CombinadoRequest, sending two values.
 */
using System.Text;
using ApiDroid.Providers;
using ApiDroid.Requests;

namespace ApiDroid.Providers.Parameters
{
    public class CombinadoProviderParameter
    {
        public static void addListCombinadosByProdutoParameters(StringBuilder requestUri, ModelBaseDroid entity)
        {
            CombinadoRequest obj = (entity as CombinadoRequest);
            // The key ide carries IdeCombinadoClassificacao, and combinado carries Combinado.
            Api.addUriParameter(requestUri, "ide", obj.IdeCombinadoClassificacao.ToString());
            Api.addUriParameter(requestUri, "combinado", obj.Combinado.ToString());
        }

    }
}
