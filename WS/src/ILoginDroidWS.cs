/*
 * Declares the login contract: startLogin takes ide and senha beside the usual token and
 * droidVersion, and checkServidor takes no arguments and returns a bool, written as JSON true or
 * false.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using ConstantManager.Requests.Ws;

namespace WS
{
    [ServiceContract]
    public interface ILoginDroidWS
    {
        [OperationContract]
        [WebGet(UriTemplate = LoginWsRequestConstant.StartLoginUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        string startLogin(string token, string droidVersion, string ide, string senha);

        [OperationContract]
        [WebGet(UriTemplate = LoginWsRequestConstant.CheckServidorUriTemplate, ResponseFormat = WebMessageFormat.Json)]
        bool checkServidor();
    }
}
