/*
 * Promotional-price report filter built entirely on ProdutoPrecoRelatorioParameter, keeping all of
 * its filters and defaults.
 */
using Entity.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class ProdutoPromocaoRelatorioParameter : ProdutoPrecoRelatorioParameter
    {
        public ProdutoPromocaoRelatorioParameter(TabelaPreco tabelaPreco)
            : base(tabelaPreco)
        {
        }
    }
}
