/*
 * Places a product under its local category on the remote menu. It first unlinks the product from
 * each other listed category whose SKUs contain its code. Then it links the product to the
 * category found by external code, unless that category already lists it.
 */
using ApiIfood.Providers;
using ApiIfood.Requests;
using ApiIfood.Responses;
using Entity;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Ifood
{
    public class CategoriaLinkIfoodBLL
    {
        public static void syncCategoriaLink(List<CategoriaResponse> listCategoriasIfood, Produto produto)
        {
            // The category is found by an external code equal to the local category's Ide. An
            // empty response stands in when no category matches.
            CategoriaResponse categoria = listCategoriasIfood.FirstOrDefault(i => i.externalCode.Equals(produto.Classificacao_Mercadologica.Ide.ToString())) ?? new CategoriaResponse();

            // Categories are excluded here by comparing their remote id with the local category's
            // IdIfood, not by external code.
            List<CategoriaResponse> listLigados = listCategoriasIfood.Where(i => i.skus.Any(j => j.externalCode.Equals(produto.Codigo)) && !i.id.Equals(produto.Classificacao_Mercadologica.IdIfood.ToString())).ToList() ?? new List<CategoriaResponse>();

            foreach(CategoriaResponse link in listLigados) 
                new CategoriaLinkProvider().postCategoriaUnlink(new CategoriaLinkRequest().createUnlinkRequest(produto), link.externalCode);

            // The link request is sent only when the product's code is missing from the matched
            // category's SKUs. A second run therefore does not link the product again.
            if (!categoria.skus.Any(i => i.externalCode.Equals(produto.Codigo)))
                new CategoriaLinkProvider().postCategoriaLink(new CategoriaLinkRequest().createLinkRequest(produto), produto.Classificacao_Mercadologica__Ide.ToString());
        }
    }
}
