/*
 * Declares the three GET operations of MesaWS: all tables, the comandas associated with a table
 * given ideMesaAssociada, and one table looked up by numeroMesa; every argument comes in as URL
 * text.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface IMesaWS
    {
        [OperationContract]
        [WebGet(UriTemplate = MesaWsRequestConstant.ListMesasUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listMesas(string token, string droidVersion);

        [OperationContract]
        [WebGet(UriTemplate = MesaWsRequestConstant.ListComandasAssociadasUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listComandasAssociadas(string token, string droidVersion, string ideMesaAssociada);

        /// <summary>
        /// numeroMesa is text in the URL; MesaWS parses it with toInt before the lookup.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = MesaWsRequestConstant.GetByNumeroUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string getByNumero(string token, string droidVersion, string numeroMesa);
    }
}
