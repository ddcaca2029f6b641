/*
 * Holds the filters for sales reports, including two ordering choices, a seller, a cancellation
 * reason and a mailing group. The constructor wraps branch and date range into ReportBase and
 * builds a fresh instance for each object filter. It sets both orderings to QTDE (1), the date
 * kind to EMISSAO, and the numeric and flag settings to zero or false.
 */
using Entity.Collections;
using Util.Enumerators;
using System.ComponentModel;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaParameter : ParameterReportBase
    {
        /// <summary>
        /// Many names share five values: QTDE=1, VALOR=2, CODIGO=3, NOME=4 and
        /// ORDEM_DATAE_OPERADOR=5; for example, TOTAL, MAIOR_VALOR and Valor all equal 2. ToString
        /// on a shared value may return any of its names, so each alias repeats its target's
        /// Description to keep the text stable.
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
            [Description("Código")]
            Codigo = CODIGO,
            [Description("Nome")]
            Nome = NOME,
            [Description("Nome")]
            DESCRICAO = NOME,
            [Description("Ranking Qtde")]
            MAIOR_QUANTIDADE = QTDE,
            [Description("Ranking Qtde")]
            QTD_VENDIDA = QTDE,
            [Description("Ranking Qtde")]
            QUANTIDADE = QTDE,
            [Description("Ranking Qtde")]
            Quantidade = QTDE,
            [Description("Ranking Valor")]
            MAIOR_VALOR = VALOR,
            [Description("Ranking Valor")]
            TOTAL = VALOR,
            [Description("Ranking Valor")]
            Valor = VALOR,
            [Description("Data e Operador")]
            ORDEM_DATAE_OPERADOR = 5,
        }

        /// <summary>
        /// The first four values match ORDEM_REL_VENDA, but 5 is QTDE_VENDA here and
        /// ORDEM_DATAE_OPERADOR there. A numeric cast between the two enums therefore maps one onto
        /// the other.
        /// </summary>
        public enum ORDEM_REL_VENDA_CLIENTE_ABC
        {
            [Description("Ranking Qtde")]
            QTDE = 1,
            [Description("Ranking Valor")]
            VALOR = 2,
            [Description("Código")]
            CODIGO = 3,
            [Description("Nome")]
            NOME = 4,
            [Description("Qtde Venda")]
            QTDE_VENDA = 5,
            [Description("Ranking Qtde")]
            QTDE_PRODUTOS = QTDE,
            [Description("Qtde Venda")]
            QTDE_VENDAS = QTDE_VENDA,
            [Description("Ranking Valor")]
            VALOR_TOTAL = VALOR,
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
        /// <summary>
        /// ClasseA and ClasseB both start at 0, and nothing here checks them against each other.
        /// </summary>
        public decimal ClasseA { get; set; }
        public decimal ClasseB { get; set; }
        public bool IncluirAdicionais { get; set; }
        public MotivoCancelamento Motivo { get; set; }
        public Grupo_Mala_Direta GrupoMalaDireta { get; set; }
         
        public RelVendaParameter(Entity.Filial filial,Util.Collections.DateRange dateRange)
        {
            ReportBase = new ReportBaseColletion(filial, dateRange);
            Classificacao = new ClassificacaoCollection();
            OperadorCaixa = new Funcionario();
            Operacao = new Operacao();
            Ordem = ORDEM_REL_VENDA.QTDE;
            OrdemRelatorioClienteAbc = ORDEM_REL_VENDA_CLIENTE_ABC.QTDE;
            // TipoData names the enum type here, not the property of the same name: when a
            // property and its type share a name, C# resolves the member access on the type.
            TipoData = TipoData.EMISSAO;
            ExibirEstoque = false;
            Fornecedor = new Cli_For();
            Produto = new Produto();
            Vendedor = new Funcionario();
            ClasseA = 0;
            ClasseB = 0;
            IncluirAdicionais = false;
            Motivo = new MotivoCancelamento();
            GrupoMalaDireta = new Grupo_Mala_Direta();
        }
    }
}
