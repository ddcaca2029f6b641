/*
 * Gives the summarised goods-receipt listing its own type. It reuses all of RelEntradaParameter's
 * filters, defaults and enums and adds nothing.
 */
using Util.Collections;
using Entity.Collections;
using static Entity.Reports.RelEntradas;

namespace Entity.Parameters.Reports.Estoque
{
    /// <summary>
    /// Summarised goods-receipt listing. It adds no state, and every argument is forwarded to
    /// RelEntradaParameter unchanged.
    /// </summary>
    public class RelEntradaResumidoParameter : RelEntradaParameter
    {
        /// <summary>
        /// The parameter list is the same as the base constructor's, with ORDENACAO taken from
        /// RelEntradaParameter. Any null argument is stored as null, and Classificacao and
        /// Funcionario still start empty.
        /// </summary>
        public RelEntradaResumidoParameter(Filial filial,
                                        DateRange dateRange,
                                        Cli_For fornecedor,
                                        Operacao operacao,
                                        TabelaPreco tabelaPreco,
                                        Produto produto,
                                        ORDENACAO orderBy,
                                        string sequencia,
                                        TIPO_DATA tipoData)
                                        : base(filial, dateRange,
                                        fornecedor, operacao, tabelaPreco, produto, orderBy, sequencia, tipoData)
        {

        }
    }
}
