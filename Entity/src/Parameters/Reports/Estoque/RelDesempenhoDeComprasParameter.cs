/*
 * Holds the filters for the purchase performance report. The constructor wraps branch and period
 * in a ReportBaseColletion on the inherited ReportBase. It gives every other property an empty
 * object, zero, false or the zero enum member, so no filter starts as null. Both enums carry alias
 * members that share a value and a Description with a main member.
 */
using System.ComponentModel;
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    /// <summary>
    /// Purchase performance filters. Only branch and period are required, and the rest start at
    /// neutral defaults.
    /// </summary>
    public class RelDesempenhoDeComprasParameter : ParameterReportBase
    {
        /// <summary>
        /// This enum starts at zero, so default(ORDENACAO) is CODIGO, the same value the
        /// constructor sets.
        /// </summary>
        public enum ORDENACAO
        {

           [Description("Código")]
            CODIGO = 0,
           [Description("Lucro")]
            LUCRO = 1,
           [Description("Nome")]
            NOME = 2,
            [Description("Qtde Compra")]
            QTDE_COMPRA = 3,
           [Description("Qtde Venda")]
            QTDE_VENDA = 4,
           [Description("Qtde Estoque")]
            QTDE_ESTOQUE = 5,
           [Description("Total de Custo")]
            TOTAL_CUSTO = 6,
           [Description("Total de Venda")]
            TOTAL_VENDA = 7,
            /// <summary>
            /// From here on the members are aliases. COMPRABQTDE equals QTDE_COMPRA (3), and
            /// likewise for the rest. ToString on such a value may give either name, and a switch
            /// with cases for both an alias and its target will not compile, because the case
            /// values are duplicates.
            /// </summary>
            [Description("Qtde Compra")]
            COMPRABQTDE = QTDE_COMPRA,
            [Description("Total de Custo")]
            COMPRABVALOR = TOTAL_CUSTO,
            [Description("Nome")]
            DESCRICAO = NOME,
            [Description("Qtde Venda")]
            SAIDABQTDE = QTDE_VENDA,
            [Description("Total de Venda")]
            SAIDABVALOR = TOTAL_VENDA,
            [Description("Qtde Estoque")]
            SALDOATUAL = QTDE_ESTOQUE,
        }

        /// <summary>
        /// Like ORDENACAO it starts at zero, so default(TIPO_DATA) is ENTRADA, the value the
        /// constructor also sets. MOVIMENTO is the same value, 0.
        /// </summary>
        public enum TIPO_DATA
        {
            [Description("Entradas")]
            ENTRADA = 0,
            [Description("Emissão da nota")]
            EMISSAO = 1,
            [Description("Recebimento da nota")]
            RECEBIMENTO = 2,
            [Description("Entradas")]
            MOVIMENTO = ENTRADA,
        }

        public int Sequencia
        {
            get; set; 
        }

        public Cli_For Fornecedor
        {
            get; set;
        }

        public TIPO_DATA TipoDeData
        {
            get; set;
        }
        
        public ClassificacaoCollection Classificacao
        {
            get; set;
        }
        public bool ShowProdutosSemSaidas
        {
            get; set;
        }

        public ORDENACAO Ordem
        {
            get; set;
        }

        public Produto Produto
        {
            get; set;
        }

        public RelDesempenhoDeComprasParameter(
                        Filial filial,
                        DateRange dateRange)
        {
            // Branch and period are kept only inside ReportBaseColletion. This class stores no
            // copy of its own.
            ReportBase = new ReportBaseColletion(filial,
                                                 dateRange);

            // Zero is the default sequence, used when none is chosen.
            Sequencia = 0;

            // Empty instances here and for Produto and Classificacao let code read these filters
            // without null checks. An empty one stands for no filter.
            Fornecedor = new Cli_For();

            TipoDeData = TIPO_DATA.ENTRADA;

            Classificacao = new ClassificacaoCollection();

            // False by default, so products without sales are left out unless a caller turns this
            // on.
            ShowProdutosSemSaidas = false;

            Ordem = ORDENACAO.CODIGO;

            Produto = new Produto();
        }
    }
}
