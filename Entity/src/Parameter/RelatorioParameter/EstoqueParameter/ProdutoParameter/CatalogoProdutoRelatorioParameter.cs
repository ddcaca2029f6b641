/*
 * Adds a price table and a one-product-per-page flag to the product report base parameters;
 * everything else goes unchanged to ProdutoRelatorioBaseParameter.
 */
using Entity.Collections;
using Util.Extensions;
namespace Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter
{
    public class CatalogoProdutoRelatorioParameter : ProdutoRelatorioBaseParameter
    {
        public TabelaPreco TabelaPreco { get; set; }
        public bool UmProdutoPorPagina { get; set; }

        /// <summary>
        /// The price table and the page flag are stored exactly as passed; a null tabelaPreco is
        /// kept as null, with no empty default.
        /// </summary>
        public CatalogoProdutoRelatorioParameter(Filial filial, Produto produto, ClassificacaoCollection classificacaoCollection, Classificacao_Mercadologica classificacaoMercadologica, ClasseImposto classeImposto, TabelaPreco tabelaPreco, bool umProdutoPorPagina):base(filial, produto, classificacaoCollection, classificacaoMercadologica, classeImposto)
        {
            this.TabelaPreco = tabelaPreco;
            this.UmProdutoPorPagina = umProdutoPorPagina;
        }
    }
}
