/*
 * Defines ABC classification rows for sales. One is per seller, with quantity, value and
 * commission. The other extends RelVendasPorProduto with a ClassificacaoAbc string.
 */
namespace Entity.Reports
{
    public class RelVendaPorVendedorAbc
    {
        public string ClassificacaoAbc { get; set; }
        public Funcionario Vendedor { get; set; }
        public decimal Qtde { get; set; }
        public decimal Valor { get; set; }
        public decimal Comissao { get; set; }

        public RelVendaPorVendedorAbc() {
            this.Vendedor = new Funcionario();
            this.ClassificacaoAbc = string.Empty;
            this.Comissao = this.Valor = this.Qtde = decimal.Zero;
        }
    }

    public class RelVendaProdutoAbc : RelVendasPorProduto {
        public string ClassificacaoAbc { get; set; }

        /// <summary>
        /// The base parameterless constructor runs first; this one only sets ClassificacaoAbc.
        /// </summary>
        public RelVendaProdutoAbc() {
            this.ClassificacaoAbc = string.Empty;
        }
    }
}
