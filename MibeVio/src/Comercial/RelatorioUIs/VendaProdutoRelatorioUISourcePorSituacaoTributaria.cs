// The layout of the VendaProdutoRelatorioUISourcePorSituacaoTributaria report, whose designer file is missing: a blank report that loads its data from VendaSituacaoTributariaRelatorioBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;
using Entity;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class VendaProdutoRelatorioUISourcePorSituacaoTributaria : XtraReport
    {
        public VendaProdutoRelatorioUISourcePorSituacaoTributaria(VendaSituacaoTributariaRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(BLL.Reports.ComercialRelatorioBLL.VendaPorProdutoRelatorioBLL.VendaSituacaoTributariaRelatorioBLL.list(parameter));
        }
    }
}
