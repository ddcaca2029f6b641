// The layout of the RelTransferenciasDetalhadasSource report, whose designer file is missing: a blank report that loads its data from RelTransferenciasDetalhadasBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Estoque;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    public class RelTransferenciasDetalhadasSource : XtraReport
    {
        public RelTransferenciasDetalhadasSource(RelTransferenciaDetalhadaParameter parameter)
        {
            this.fillRelatorioFromList(RelTransferenciasDetalhadasBLL.list(parameter));
        }
    }
}
