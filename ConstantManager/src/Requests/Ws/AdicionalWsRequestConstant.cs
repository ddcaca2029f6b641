/*
 * Builds the service path and relative query template for listing additionals by product, on top
 * of the inherited DefaultParameters.
 */
namespace ConstantManager.Requests.Ws
{
    public class AdicionalWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/AdicionalWS.svc/";

        public const string FunctionListAdicionaisByProduto = "listAdicionaisByProduto";

        public const string FunctionListAdicionaisByProdutoRequest = ServiceName + FunctionListAdicionaisByProduto;

        /// <summary>
        /// Yields
        /// "listAdicionaisByProduto?token={token}&amp;droidVersion={droidVersion}&amp;codProduto={codProduto}".
        /// It can use CodProdutoParameter before that constant is declared, because const values do
        /// not depend on textual order.
        /// </summary>
        public const string ListAdicionaisByProdutoUriTemplate = FunctionListAdicionaisByProduto + "?" + DefaultParameters + "&" + CodProdutoParameter + "={" + CodProdutoParameter + "}";

        public const string CodProdutoParameter = "codProduto";
    }
}
