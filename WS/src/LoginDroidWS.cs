using System.Diagnostics;
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class LoginDroidWS : ILoginDroidWS
    {
        /// <summary>
        /// The version logged in is this service's own.
        /// </summary>
        public string startLogin(string token, string droidVersion, string ide, string senha)
        {
            return ServicoWS.executaAcao(token, () => LoginWsBLL.loginWS(new ParameterWS(token.toGuid(), droidVersion, FileVersionInfo.GetVersionInfo(GetType().Assembly.Location).ProductVersion), ide, senha), (t, erro) => new LoginResponseWs(t, erro));
        }

        /// <summary>
        /// Answers that the service is up; it asks nothing of the BLL.
        /// </summary>
        public bool checkServidor()
        {
            return true;
        }
    }
}
