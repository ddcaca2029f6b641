/*
 * Shared parameters for the sales-by-customer reports. The constructor wraps branch and date range
 * in a ReportBaseColletion. It gives every other filter a non-null default: empty entity objects,
 * ordering by quantity ranking, the emission date type, zero for ClasseA and ClasseB, and false
 * for both flags.
 */
using Entity.Collections;
using System.ComponentModel;

namespace Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorClienteParameter
{
    public class VendaPorClienteRelatorioBaseParameter : Entity.Parameters.Reports.ParameterReportBase
    {
        /// <summary>
        /// RANKING_FORNECEDOR and RANKING_FORNECEDOR_RAZAO reuse the values 3 and 4 of CODIGO and
        /// NOME. A stored 3 therefore cannot be told apart from CODIGO, and ToString on it may give
        /// either name. The aliases carry the same descriptions as the members they copy.
        /// </summary>
        public enum ORDEM_REL_VENDA
        {
            [Description("Ranking Qtde")] QTDE = 1,
            [Description("Ranking Valor")] VALOR = 2,
            [Description("Código")] CODIGO = 3,
            [Description("Nome")] NOME = 4,
            [Description("Código")]
            RANKING_FORNECEDOR = CODIGO,
            [Description("Nome")]
            RANKING_FORNECEDOR_RAZAO = NOME,
        }

        /// <summary>
        /// Shares the first four values with ORDEM_REL_VENDA and adds QTDE_VENDA = 5; this ordering
        /// is kept in OrdemRelatorioClienteAbc, separate from Ordem.
        /// </summary>
        public enum ORDEM_REL_VENDA_CLIENTE_ABC
        {
            [Description("Ranking Qtde")] QTDE = 1,
            [Description("Ranking Valor")] VALOR = 2,
            [Description("Código")] CODIGO = 3,
            [Description("Nome")] NOME = 4,
            [Description("Qtde Venda")] QTDE_VENDA = 5,
        }
        public ClassificacaoCollection Classificacao { get; set; }
        public Funcionario OperadorCaixa { get; set; }
        public Operacao Operacao { get; set; }
        public ORDEM_REL_VENDA Ordem { get; set; }
        public ORDEM_REL_VENDA_CLIENTE_ABC OrdemRelatorioClienteAbc { get; set; }
        public Util.Enumerators.TipoData TipoData { get; set; }
        public bool ExibirEstoque { get; set; }
        public Cli_For Fornecedor { get; set; }
        public Produto Produto { get; set; }
        public Funcionario Vendedor { get; set; }
        public decimal ClasseA { get; set; }
        public decimal ClasseB { get; set; }
        public bool IncluirAdicionais { get; set; }
        public MotivoCancelamento Motivo { get; set; }
        public Grupo_Mala_Direta GrupoCliente { get; set; }


        /// <summary>
        /// Both orderings start at QTDE, value 1, so a new instance sorts by quantity ranking until
        /// a caller changes it.
        /// </summary>
        public VendaPorClienteRelatorioBaseParameter(Filial filial, Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            this.Classificacao = new ClassificacaoCollection();
            this.OperadorCaixa = new Funcionario();
            this.Operacao = new Operacao();
            this.Ordem = ORDEM_REL_VENDA.QTDE;
            this.OrdemRelatorioClienteAbc = ORDEM_REL_VENDA_CLIENTE_ABC.QTDE;
            this.TipoData = Util.Enumerators.TipoData.Emissao;
            this.ExibirEstoque = false;
            this.Fornecedor = new Cli_For();
            this.Produto = new Produto();
            this.Vendedor = new Funcionario();
            this.ClasseA = 0;
            this.ClasseB = 0;
            this.IncluirAdicionais = false;
            this.Motivo = new MotivoCancelamento();
            this.GrupoCliente = new Grupo_Mala_Direta();

        }
    }
}
