/*
 * Summarized per-branch transfer report filter. It forwards the origin branch and date range to
 * RelTransferenciasParameter and declares nothing more.
 */
using Entity.Collections;
using Util.Collections;

namespace Entity.Parameters.Reports.Estoque
{
    public class RelTransferenciaFilialResumidoParameter : RelTransferenciasParameter
    {
        public RelTransferenciaFilialResumidoParameter(
            Filial filialOrigem,
            DateRange dateRange)
            : base(
                  filialOrigem,
                  dateRange)
        {

        }
    }
}
