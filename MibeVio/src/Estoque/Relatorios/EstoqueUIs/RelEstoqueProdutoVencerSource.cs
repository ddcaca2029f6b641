// The layout of the RelEstoqueProdutoVencerSource report, whose designer file is missing: a blank report that loads its data from RelEstoqueProdutoVencerBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Estoque;
using Entity.Reports;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.EstoqueUIs
{
    public class RelEstoqueProdutoVencerSource : XtraReport
    {
        public RelEstoqueProdutoVencerSource(RelEstoqueProdutoVencerParameter parameter)
        {
            this.fillRelatorioFromList(RelEstoqueProdutoVencerBLL.list(parameter));
        }
    }
}
