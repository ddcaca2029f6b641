// The layout of the RelCreditoExtratoSource report, whose designer file is missing: a blank report that loads its data from RelCreditosBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.CreditoUIs
{
    public class RelCreditoExtratoSource : XtraReport
    {
        public RelCreditoExtratoSource(RelCreditoExtratoParameter parameter)
        {
            this.fillRelatorioFromList(RelCreditosBLL.list(parameter));
        }
    }
}
