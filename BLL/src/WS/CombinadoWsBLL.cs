/*
 * Lists the combos for a product for a mobile client. After the token check, it queries by the
 * product Guid and the default price table's Ide, and places the result in Combinados.
 */
using Entity;
using ApiWs.Responses;

namespace BLL.WS
{
    public class CombinadoWsBLL
    {
        public static CombinadoResponseWs listCombinadosByProdutoWs(ParameterWS parameterWs, System.Guid ide, bool combinadoHideAndKit)
        {
            Usuarios_Ativos_LogBLL.validTokenDroid(parameterWs);
            var response = new CombinadoResponseWs(parameterWs.Token);
            response.Combinados = Classificacao_MercadologicaBLL.listByProduto(ide, Login.get.Gourmet.TabelaPadraoObj.Ide, combinadoHideAndKit);
            return response;
        }

    }
}
