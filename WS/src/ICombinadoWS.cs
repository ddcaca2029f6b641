/*
 * Declares the WCF GET contract that CombinadoWS implements; ide and combinado arrive as URL text,
 * which the implementation turns into a Guid and a bool.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface ICombinadoWS
    {
        [OperationContract]
        [WebGet(UriTemplate = CombinadoWsRequestConstant.ListCombinadosByProdutoTemplate, ResponseFormat = WebMessageFormat.Json)]
        string listCombinadosByProduto(string token, string droidVersion, string ide, string combinado);
    }
}
