// The layout of the RelTransferenciaFilialResumidoSource report, whose designer file is missing: a blank report that loads its data from RelTransferenciaFilialResumidoBLL.listTransferenciasByFilial.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Estoque;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    public class RelTransferenciaFilialResumidoSource : XtraReport
    {
        public RelTransferenciaFilialResumidoSource(RelTransferenciaFilialResumidoParameter parameter)
        {
            this.fillRelatorioFromList(RelTransferenciaFilialResumidoBLL.listTransferenciasByFilial(parameter));
        }
    }
}
