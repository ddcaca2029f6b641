// The layout of the VendaProdutoRelatorioUISourcePorClassificacao report, whose designer file is missing: a blank report that loads its data from RelVendaPorClassificacaoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorClassificacao : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorClassificacao(RelVendaPorClassificacaoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendaPorClassificacaoBLL.list(parameter));
        }
    }
}
