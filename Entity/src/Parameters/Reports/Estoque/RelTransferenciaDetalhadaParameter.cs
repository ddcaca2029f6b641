/*
 * Detailed transfer report filter. It builds its RelTransferenciasParameter base from the origin
 * branch and date range and keeps every default.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelTransferenciaDetalhadaParameter : RelTransferenciasParameter
    {
        public RelTransferenciaDetalhadaParameter(
            Filial filialOrigem,
            DateRange dateRange)
            : base(
                  filialOrigem,
                  dateRange)
        {

        }
    }
}
