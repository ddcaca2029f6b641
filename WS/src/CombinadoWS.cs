/*
 * Serves listCombinadosByProduto: converts ide to a Guid and combinado to a bool, calls
 * CombinadoWsBLL, and runs it through ServicoWS.executaAcao with a CombinadoResponseWs factory.
 */
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class CombinadoWS : ICombinadoWS
    {
        public string listCombinadosByProduto(string token, string droidVersion, string ide, string combinado)
        {
            return ServicoWS.executaAcao(token, () => CombinadoWsBLL.listCombinadosByProdutoWs(new ParameterWS(token.toGuid(), droidVersion), ide.toGuid(), combinado.toBool()), (t, erro) => new CombinadoResponseWs(t, erro));
        }
    }
}
