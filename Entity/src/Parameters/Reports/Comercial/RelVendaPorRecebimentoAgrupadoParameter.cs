/*
 * Subclass with no members of its own; the constructor passes branch and date range unchanged to
 * RelVendaPorRecebimentoParameter.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Comercial
{
    public class RelVendaPorRecebimentoAgrupadoParameter : RelVendaPorRecebimentoParameter
    {
        public RelVendaPorRecebimentoAgrupadoParameter(Entity.Filial filial, Util.Collections.DateRange dateRange) : base(filial, dateRange)
        {
        }
    }
}
