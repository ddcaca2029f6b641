/*
 * Links an add-on's option group to remote items. One method ties the group to the parent product,
 * keyed by that product's code.
 */
using ApiIfood.Providers;
using ApiIfood.Requests;
using ApiIfood.Responses;
using Entity;

namespace BLL.Ifood
{
    public class OptionGroupLinkIfoodBLL
    {
        public static void insertLinkWithProdutoPai(Adicional adicional)
        {
            new OptionGroupLinkProvider().postOptionGroupLinkWithProdutoPai(
                new OptionGroupLinkWithPaiRequest().createRequest(adicional)
                , adicional.Produto__Codigo
            );
        }

        /// <summary>
        /// This link targets complements and is keyed by the Ide of the add-on product's category,
        /// not by a product code.
        /// </summary>
        public static void insertLinkWithComplemento(Adicional adicional)
        {
            new OptionGroupLinkProvider().postOptionGroupLinkWithComplementos(
                new OptionGroupLinkComplementoRequest().createRequest(adicional)
                , adicional.ProdutoAdicional.Classificacao_Mercadologica.Ide.ToString()
            );
        }
    }
}
