// The layout of the VendaClienteRelatorioUISourceMovimento report, whose designer file is missing: a blank report that loads its data from RelVendaPorClienteProdutoMovimentoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaClienteRelatorioUISourceMovimento : XtraReport
    {
        public VendaClienteRelatorioUISourceMovimento(RelVendaPorClienteMovimentoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendaPorClienteProdutoMovimentoBLL.list(parameter));
        }
    }
}
