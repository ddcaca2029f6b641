/*
 * Implements IMesaWS: each endpoint builds a ParameterWS from token and droidVersion, converts its
 * own argument, and calls MesaWsBLL through the shared responde helper.
 */
using System;
using ApiWs.Responses;
using BLL.WS;
using Entity;
using Util.Extensions;

namespace WS
{
    public class MesaWS : IMesaWS
    {
        public string listMesas(string token, string droidVersion)
        {
            return responde(token, () => MesaWsBLL.listMesasWS(new ParameterWS(token.toGuid(), droidVersion)));
        }

        public string listComandasAssociadas(string token, string droidVersion, string ideMesaAssociada)
        {
            return responde(token, () => MesaWsBLL.listComandasAssociadasWS(new ParameterWS(token.toGuid(), droidVersion), ideMesaAssociada.toGuid()));
        }

        public string getByNumero(string token, string droidVersion, string numeroMesa)
        {
            return responde(token, () => MesaWsBLL.getByNumeroWS(new ParameterWS(token.toGuid(), droidVersion), numeroMesa.toInt()));
        }

        /// <summary>
        /// Typing acao as Func&lt;MesaResponseWS&gt; requires every MesaWsBLL call here to return
        /// that type and lets one factory build the response for all three endpoints.
        /// </summary>
        private static string responde(string token, Func<MesaResponseWS> acao)
        {
            return ServicoWS.executaAcao(token, acao, (t, erro) => new MesaResponseWS(t, erro));
        }
    }
}
