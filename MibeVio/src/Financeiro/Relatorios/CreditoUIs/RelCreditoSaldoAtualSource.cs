// The layout of the RelCreditoSaldoAtualSource report, whose designer file is missing: a blank report that loads its data from RelCreditosBLL.listSaldos.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.CreditoUIs
{
    public class RelCreditoSaldoAtualSource : XtraReport
    {
        public RelCreditoSaldoAtualSource(RelCreditoSaldoAtualParameter parameter)
        {
            this.fillRelatorioFromList(RelCreditosBLL.listSaldos(parameter));
        }
    }
}
