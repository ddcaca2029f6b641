/*
 * Defines the service path and query template for listing combinados by product.
 */
namespace ConstantManager.Requests.Ws
{
    public class CombinadoWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/CombinadoWS.svc/";

        public const string FunctionListCombinadosByProduto = "listCombinadosByProduto";

        public const string FunctionListCombinadosByProdutoRequest = ServiceName + FunctionListCombinadosByProduto;

        public const string ListCombinadosByProdutoTemplate = FunctionListCombinadosByProduto + "?" + DefaultParameters + "&" + IdeCombinadoClassificacao + "={" + IdeCombinadoClassificacao + "}" + "&" + Combinado + "={" + Combinado + "}";

        /// <summary>
        /// The key actually sent is the short "ide", so the template ends
        /// "&amp;ide={ide}&amp;combinado={combinado}".
        /// </summary>
        public const string IdeCombinadoClassificacao = "ide";

        public const string Combinado = "combinado";
    }
}
