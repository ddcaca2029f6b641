/*
 * Price-change report filter that reuses every ProdutoPrecoRelatorioParameter filter and default
 * unchanged.
 */
namespace Entity.Parameters.Reports.Estoque
{
    public class AlteracaoPrecoProdutoRelatorioParameter : ProdutoPrecoRelatorioParameter
    {
        public AlteracaoPrecoProdutoRelatorioParameter(TabelaPreco tabelaPreco) : base(tabelaPreco){}
    }
}
