/*
 * Returns the Gourmet default operation after checking that the configuration has one set, then
 * loads and validates it through OperacaoBLL.
 */
using Entity;
using Util.Extensions;
using Util.Exceptions;
using Util;

namespace BLL.WS
{
    class OperacaoWsBLL
    {
        public static Operacao getAndValidOperacaoPadraoGourmet()
        {
            Configs.Gourmet_ConfigBLL.validOperacaoPadraoGourmet();
            Operacao operacao = OperacaoBLL.getAndValidOperacao(Login.get.Gourmet.OperacaoPadrao);
            return operacao;
        }
    }
}
