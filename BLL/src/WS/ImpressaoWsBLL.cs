/*
 * Handles print requests from a mobile client. Each call validates the token first.
 * printMensagemCozinhaWS sends a free-text message for a table number to the named print area, and
 * listAreasImpressaoWS builds a response that carries the caller's token.
 */
using ApiWs.Responses;
using BLL;
using Entity;

namespace BLL.WS
{
    public class ImpressaoWsBLL
    {
        public static AreaImpressaoResponseWS printMensagemCozinhaWS(ParameterWS paramWS, string mensagem, int numeroMesa, string area)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            // The table number, area name and a true flag are passed unchanged to the print
            // routine; a failure there propagates before any response is built.
            Area_ImpressaoBLL.imprimiMensagemAreaImpressao(mensagem, numeroMesa, area, true);
            return new AreaImpressaoResponseWS(paramWS.Token);
        }

        public static AreaImpressaoResponseWS listAreasImpressaoWS(ParameterWS paramWS)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);
            var response = new AreaImpressaoResponseWS(paramWS.Token);
            return response;
        }
    }
}
