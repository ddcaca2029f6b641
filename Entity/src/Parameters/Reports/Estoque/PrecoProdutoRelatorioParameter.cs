/*
 * Product price report filter that takes all its filters and defaults from
 * ProdutoPrecoRelatorioParameter.
 */
namespace Entity.Parameters.Reports.Estoque
{
    public class PrecoProdutoRelatorioParameter : ProdutoPrecoRelatorioParameter
    {
        public PrecoProdutoRelatorioParameter(TabelaPreco tabelaPreco) : base(tabelaPreco)
        {
        }
    }
}
