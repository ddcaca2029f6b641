/*
 * Gathers the filters for a sales-totals report. The constructor wraps branch and date range into
 * ReportBase and starts each filter object as a fresh empty instance, so none is null after
 * construction.
 */
using Entity.Collections;
using Util.Enumerators;
using System.ComponentModel;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelTotalizadorVendaParameter : ParameterReportBase
    {
        /// <summary>
        /// Numbering starts at 1, so an unset field of this type would hold 0, which names no
        /// member; the constructor therefore sets QTDE. Each alias repeats its target's
        /// Description, so the text stays the same whichever name a lookup of a shared value
        /// yields.
        /// </summary>
        public enum ORDEM_REL_VENDA
        {
            [Description("Ranking Qtde")]
            QTDE = 1,
            [Description("Ranking Valor")]
            VALOR = 2,
            [Description("Código")]
            CODIGO = 3,
            [Description("Nome")]
            NOME = 4,
            [Description("Ranking Qtde")]
            Quantidade = QTDE,
            [Description("Ranking Valor")]
            NroVendas = VALOR,
            [Description("Código")]
            Codigo = CODIGO,
            [Description("Nome")]
            Produto = NOME,
        }

        public ClassificacaoCollection Classificacao { get; set; }
        public Funcionario OperadorCaixa { get; set; }
        public Operacao Operacao { get; set; }
        public ORDEM_REL_VENDA Ordem { get; set; }
        public Util.Enumerators.TipoData TipoData { get; set; }
        public bool ExibirEstoque { get; set; }
        public Cli_For Fornecedor { get; set; }
        public Produto Produto { get; set; }

        public RelTotalizadorVendaParameter(Entity.Filial filial, Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            Classificacao = new ClassificacaoCollection();
            OperadorCaixa = new Funcionario();
            Operacao = new Operacao();
            Ordem = ORDEM_REL_VENDA.QTDE;
            TipoData = TipoData.EMISSAO;
            ExibirEstoque = false;
            Fornecedor = new Cli_For();
            Produto = new Produto();
        }
    }
}
