/*
 * Defines the table service's calls for listing tables, fetching one by number, and listing
 * associated comandas. Each call has a service path plus a query template built on the inherited
 * DefaultParameters.
 */
namespace ConstantManager.Requests.Ws
{
    public class MesaWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/MesaWS.svc/";

        public const string FunctionListMesas = "listMesas";

        public const string FunctionListMesasRequest = ServiceName + FunctionListMesas;

        public const string FunctionGetByNumero = "getByNumero";

        public const string FunctionGetByNumeroRequest = ServiceName + FunctionGetByNumero;

        public const string FunctionListComandasAssociadas = "listComandasAssociadas";

        public const string FunctionListComandasAssociadasRequest = ServiceName + FunctionListComandasAssociadas;

        public const string ListMesasUriTemplate = FunctionListMesas + "?" + DefaultParameters;

        /// <summary>
        /// Expands to
        /// "listComandasAssociadas?token={token}&amp;droidVersion={droidVersion}&amp;ideMesaAssociada={ideMesaAssociada}".
        /// </summary>
        public const string ListComandasAssociadasUriTemplate = FunctionListComandasAssociadas + "?" + DefaultParameters + "&" + IdeMesaAssociadaParameter + "={" + IdeMesaAssociadaParameter + "}";

        public const string GetByNumeroUriTemplate = FunctionGetByNumero + "?" + DefaultParameters + "&" + NumeroMesaParameter + "={" + NumeroMesaParameter + "}";

        public const string IdeMesaAssociadaParameter = "ideMesaAssociada";

        /// <summary>
        /// Has the same value as the numeroMesa keys in MovimentoWsRequestConstant and
        /// AreaImpressaoWsRequestConstant, yet each class declares its own.
        /// </summary>
        public const string NumeroMesaParameter = "numeroMesa";
    }
}
