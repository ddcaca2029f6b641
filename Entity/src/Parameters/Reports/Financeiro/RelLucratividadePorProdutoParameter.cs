/*
 * Adds no members; the constructor forwards branch and date range unchanged to
 * RelLucratividadeParameter.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelLucratividadePorProdutoParameter : RelLucratividadeParameter
    {
        public RelLucratividadePorProdutoParameter(Entity.Filial filial,Util.Collections.DateRange dateRange) : base(filial,dateRange)
        {
        }
    }
}
