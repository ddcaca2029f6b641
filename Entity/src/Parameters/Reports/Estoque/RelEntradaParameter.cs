/*
 * Holds the goods-receipt report filters that the detailed and summarised listings inherit
 * unchanged. The constructor takes nine arguments and stores seven of them directly. Branch and
 * period go into a new ReportBaseColletion. Classificacao and Funcionario are always fresh empty
 * instances, and the constructor offers no way to set them. Orders and date types are plain enums,
 * with aliases that give a second name to the same value.
 */
using Util.Collections;
using System.ComponentModel;
using Entity.Collections;
using static Entity.Reports.RelEntradas;

namespace Entity.Parameters.Reports.Estoque
{
    /// <summary>
    /// Goods-receipt report filters. Branch and period go to ReportBase. Classification and
    /// employee start empty, and the other filters are stored as given.
    /// </summary>
    public class RelEntradaParameter : ParameterReportBase
    {
        /// <summary>
        /// Values start at 1, so default(ORDENACAO) is not a named order. Callers always pass one
        /// explicitly.
        /// </summary>
        public enum ORDENACAO
        {
            [Description("Código")]
            CODIGO = 1,
            [Description("Item")]
            ITEM = 2,
            [Description("Nome")]
            NOME = 3,
            [Description("Data de lançamento")]
            DATA_LANCAMENTO = 4,
            [Description("Data da nota")]
            DATA_NOTA = 5,
            [Description("Fornecedor")]
            FORNECEDOR = 6,
            /// <summary>
            /// The aliases reuse the values above. NOME_FORNECEDOR is 6 and CODIGO_FORNECEDOR is 1,
            /// so an order stored as one alias reads back the same as its target, and the two
            /// cannot be told apart.
            /// </summary>
            [Description("Fornecedor")]
            NOME_FORNECEDOR = FORNECEDOR,
            [Description("Código")]
            CODIGO_FORNECEDOR = CODIGO,
            [Description("Item")]
            LINHA_ITEM = ITEM,
            [Description("Nome")]
            NOME_PRODUTO = NOME,
            [Description("Data de lançamento")]
            DATA = DATA_LANCAMENTO,
            [Description("Data da nota")]
            DATA_EMISSAO = DATA_NOTA,
        }

        public Cli_For Fornecedor
        {
            get;set;
        }

        public Operacao Operacao
        {
            get;set;
        }

        public TabelaPreco TabelaPreco
        {
            get;set;
        }

        public Produto Produto
        {
            get;set;
        }

        public ORDENACAO OrderBy
        {
            get;set;
        }

        /// <summary>
        /// This is a string here, while RelDesempenhoDeComprasParameter uses an int Sequencia.
        /// </summary>
        public string Sequencia
        {
            get;set;
        }

        /// <summary>
        /// TIPO_DATA comes through the usings. It is not the type nested in
        /// RelDesempenhoDeComprasParameter, which is out of scope here.
        /// </summary>
        public TIPO_DATA TipoData
        {
            get; set;
        }

        public ClassificacaoCollection Classificacao
        {
            get; set;
        }

        public Funcionario Funcionario
        {
            get; set;
        }

        public RelEntradaParameter(Filial filial,
                                   DateRange dateRange,
                                   Cli_For fornecedor,
                                   Operacao operacao,
                                   TabelaPreco tabelaPreco,
                                   Produto produto,
                                   ORDENACAO orderBy,
                                   string sequencia,
                                   TIPO_DATA tipoData)
        {
            // Branch and period live only in ReportBase. The class has no Filial or DateRange
            // property of its own.
            ReportBase = new ReportBaseColletion(filial,
                                                 dateRange);

            // Always empty at construction. A caller who wants a classification filter must set it
            // after the constructor.
            Classificacao = new ClassificacaoCollection();

            // The caller's reference is kept as it is, not copied, so later changes to that object
            // show up in the filter.
            Fornecedor = fornecedor;

            Operacao = operacao;

            TabelaPreco = tabelaPreco;

            Produto = produto;

            OrderBy = orderBy;

            Sequencia = sequencia;

            TipoData = tipoData;

            // Empty like Classificacao, because no constructor argument supplies an employee.
            Funcionario = new Funcionario();
        }
    }
}
