// The layout of the RelVendasPorRecebimentoAgrupadoPorCaixaSource report, whose designer file is missing: a blank report that loads its data from RelVendasPorRecebimentoBLL.listAgrupadoCaixa (and, over the notes, from RelVendasPorRecebimentoBLL.relatNFAutorizadas).
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class RelVendasPorRecebimentoAgrupadoPorCaixaSource : XtraReport
    {
        public RelVendasPorRecebimentoAgrupadoPorCaixaSource(RelVendaPorRecebimentoAgrupadoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorRecebimentoBLL.listAgrupadoCaixa(parameter));
        }

        // The same layout over the notes (the NF-e report and the main window).
        public RelVendasPorRecebimentoAgrupadoPorCaixaSource(RelNfePorTipoRecebimentoParameter parameter)
        {
            this.fillRelatorioFromList(RelVendasPorRecebimentoBLL.relatNFAutorizadas(parameter));
        }
    }
}
