/*
 * Per-product transfer statement filter. It hands the origin branch and date range to
 * RelTransferenciasParameter and inherits all its other defaults.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelTransferenciaExtratoProdutoParameter : RelTransferenciasParameter
    {
        public RelTransferenciaExtratoProdutoParameter(
            Filial filialOrigem,
            DateRange dateRange)
            : base(
                  filialOrigem,
                  dateRange)
        {

        }
    }
}
