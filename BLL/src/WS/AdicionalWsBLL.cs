/*
 * Answers a web-service request for a product's add-ons. It checks the token first, then resolves
 * the product by its code, and returns the add-on list in a response that carries the same token
 * back.
 */
using ApiWs.Responses;
using Entity;
using System.Linq;
using Util.Exceptions;
using Util.Extensions;

namespace BLL.WS {
    public class AdicionalWsBLL {

        public static AdicionalResponseWs listAdicionaisByProdutoWS(ParameterWS paramWS, string codProduto) {
            Usuarios_Ativos_LogBLL.validTokenDroid(paramWS);

            AdicionalResponseWs response = new AdicionalResponseWs(paramWS.Token);

            Entity.Produto prod = ProdutoBLL.getOnlyProduto(codProduto);
            // An empty Codigo on the returned product is treated as "not found" and stops the
            // request with a readable error.
            if (prod.Codigo.isEmpty())
                throw new ExceptionFP("Não foi possível identificar o produto selecionado.");

            response.Adicionais = AdicionalBLL.getListAdicionaisToGourmet(prod).ToList();
            return response;
        } 
    }
}
