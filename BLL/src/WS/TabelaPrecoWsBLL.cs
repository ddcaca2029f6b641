/*
 * Returns the Gourmet default price table after checking that the configuration names one, then
 * loads and validates it through TabelaPrecoBLL.
 */
using Entity;
using Util.Extensions;
using Util.Exceptions;
using Util;

namespace BLL.WS
{
    public class TabelaPrecoWsBLL
    {
        public static TabelaPreco getAndValidTabelaPrecoPadraoGourmet()
        {
            Configs.Gourmet_ConfigBLL.validTabelaPadraoGourmet();
            TabelaPreco tabelaPreco = TabelaPrecoBLL.getAndValidTabelaPadrao(Login.get.Gourmet.TabelaPadrao);
            return tabelaPreco;
        }
    }
}
