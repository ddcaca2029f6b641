// The layout of the ComissaoRelatorioUISourceRecebivelEfetivado report, whose designer file is missing: a blank report that loads its data from RelComissoesPorRecebiveisEfetivadoBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class ComissaoRelatorioUISourceRecebivelEfetivado : XtraReport
    {
        public ComissaoRelatorioUISourceRecebivelEfetivado(RelComissaoRecebivelNaoEfetivadoParameter parameter)
        {
            this.fillRelatorioFromList(RelComissoesPorRecebiveisEfetivadoBLL.list(parameter));
        }
    }
}
