/*
 * Implements IImpressaoWS by forwarding both calls to ImpressaoWsBLL inside ServicoWS.executaAcao,
 * with AreaImpressaoResponseWS as the response type for each.
 */
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class ImpressaoWS : IImpressaoWS
    {
        public string printMensagemCozinha(string token, string droidVersion, string numeroMesa, string mensagem, string area)
        {
            // The BLL takes mensagem before numeroMesa, the reverse of this endpoint's order, and
            // area passes through as text.
            return ServicoWS.executaAcao(token, () => ImpressaoWsBLL.printMensagemCozinhaWS(new ParameterWS(token.toGuid(), droidVersion), mensagem, numeroMesa.toInt(), area), (t, erro) => new AreaImpressaoResponseWS(t, erro));
        }

        public string listAreasImpressao(string token, string droidVersion)
        {
            return ServicoWS.executaAcao(token, () => ImpressaoWsBLL.listAreasImpressaoWS(new ParameterWS(token.toGuid(), droidVersion)), (t, erro) => new AreaImpressaoResponseWS(t, erro));
        }
    }
}
