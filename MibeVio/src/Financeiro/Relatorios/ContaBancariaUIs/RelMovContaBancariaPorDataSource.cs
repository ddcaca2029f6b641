// The layout of the RelMovContaBancariaPorDataSource report, whose designer file is missing: a blank report that loads its data from RelMovContaBancariaBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.ContaBancariaUIs
{
    public class RelMovContaBancariaPorDataSource : XtraReport
    {
        public RelMovContaBancariaPorDataSource(RelMovContaBancariaParameter parameter)
        {
            this.fillRelatorioFromList(RelMovContaBancariaBLL.list(parameter));
        }
    }
}
