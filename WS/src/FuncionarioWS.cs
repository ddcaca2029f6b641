/*
 * Serves listGarcom by packing token, droidVersion, macAddress and hostName into a ParameterWS for
 * FuncionarioWsBLL, run through ServicoWS.executaAcao with a FuncionarioResponseWs factory.
 */
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class FuncionarioWS : IFuncionarioWS
    {
        public string listGarcom(string token, string droidVersion, string macAddress, string hostName)
        {
            return ServicoWS.executaAcao(token, () => FuncionarioWsBLL.listGarcomWS(new ParameterWS(token.toGuid(), droidVersion, macAddress, hostName)), (t, erro) => new FuncionarioResponseWs(t, erro));
        }
    }
}
