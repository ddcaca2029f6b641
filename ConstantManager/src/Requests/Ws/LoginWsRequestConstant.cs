/*
 * Defines the login service's start-login and server-check calls as service paths and relative
 * query templates.
 */
namespace ConstantManager.Requests.Ws
{
    public class LoginWsRequestConstant : WsRequestConstantBase
    {
        public const string ServiceName = "/LoginDroidWS.svc/";

        public const string FunctionStartLogin = "startLogin";

        public const string FunctionStartLoginRequest = ServiceName + FunctionStartLogin;

        public const string FunctionCheckServidor = "checkServidor";

        public const string FunctionCheckServidorRequest = ServiceName + FunctionCheckServidor;

        public const string StartLoginUriTemplate = FunctionStartLogin + "?" + DefaultParameters + "&" + IdeParameter + "={" + IdeParameter + "}&" + SenhaParameter + "={" + SenhaParameter + "}";

        /// <summary>
        /// Only the function name, with no "?" and no DefaultParameters, so this call carries no
        /// token or version placeholders.
        /// </summary>
        public const string CheckServidorUriTemplate = FunctionCheckServidor;

        public const string IdeParameter = "ide";

        public const string SenhaParameter = "senha";
    }
}
