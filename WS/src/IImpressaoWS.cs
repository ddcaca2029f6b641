/*
 * Declares the two WCF GET operations that ImpressaoWS serves: printMensagemCozinha sends a
 * mensagem with a table number and area, and listAreasImpressao lists the print areas.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface IImpressaoWS
    {
        /// <summary>
        /// numeroMesa arrives as text and is parsed with toInt by the implementation, while
        /// mensagem and area pass on unchanged.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = AreaImpressaoWsRequestConstant.PrintMensagemCozinhaUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string printMensagemCozinha(string token, string droidVersion, string numeroMesa, string mensagem, string area);

        [OperationContract]
        [WebGet(UriTemplate = AreaImpressaoWsRequestConstant.ListAreasImpressaoUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listAreasImpressao(string token, string droidVersion);
    }
}
