/*
 * Adds no members; the constructor forwards kind, branch and date range unchanged to
 * AnaliseFinanceiraRelatorioParameter and keeps its defaults.
 */
using DevExpress.XtraReports.UI;

namespace Entity.Parameters.Reports.Financeiro
{
    public class RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter : AnaliseFinanceiraRelatorioParameter
    {
        public RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter(int tipo,Entity.Filial filial,Util.Collections.DateRange dateRange) : base(tipo,filial,dateRange)
        {
        }
    }
}
