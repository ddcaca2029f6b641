// The layout of the RelExtratoProdutoSource report, whose designer file is missing: a blank report that loads its data from RelTransferenciaExtratoProdutosBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Estoque;
using Entity;
using BLL.Reports;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    public class RelExtratoProdutoSource : XtraReport
    {
        public RelExtratoProdutoSource(RelTransferenciaExtratoProdutoParameter parameter)
        {
            this.fillRelatorioFromList(RelTransferenciaExtratoProdutosBLL.list(parameter));
        }
    }
}
