/*
 * Gives the detailed goods-receipt listing its own type while it shares every filter and default
 * of RelEntradaParameter. It declares nothing but a constructor.
 */
using Util.Collections;
using Entity.Collections;
using static Entity.Reports.RelEntradas;

namespace Entity.Parameters.Reports.Estoque
{
    /// <summary>
    /// Detailed goods-receipt listing. All nine arguments go to RelEntradaParameter in the same
    /// order.
    /// </summary>
    public class RelEntradaDetalhadoParameter : RelEntradaParameter
    {
        /// <summary>
        /// ORDENACAO is the 1-based enum nested in RelEntradaParameter, reached through
        /// inheritance. Nothing is checked or replaced on the way, so a null supplier, operation,
        /// price table, product or sequence reaches the base as null.
        /// </summary>
        public RelEntradaDetalhadoParameter(
                                        Filial filial,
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
