/*
 * ServicoWS.executaAcao runs the AdicionalWsBLL lookup for codProduto and builds the reply with
 * the AdicionalResponseWs factory it is given.
 */
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class AdicionalWS : IAdicionalWS
    {
        public string listAdicionaisByProduto(string token, string droidVersion, string codProduto)
        {
            return ServicoWS.executaAcao(token, () => AdicionalWsBLL.listAdicionaisByProdutoWS(new ParameterWS(token.toGuid(), droidVersion), codProduto), (t, erro) => new AdicionalResponseWs(t, erro));
        }
    }
}
