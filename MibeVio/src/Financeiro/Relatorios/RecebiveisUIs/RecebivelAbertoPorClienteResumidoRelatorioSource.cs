// The layout of the RecebivelAbertoPorClienteResumidoRelatorioSource report, whose designer file is missing: a blank report that loads its data from RelRecebiveisAbertoBLL.listRelRecebivelAberto.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Financeiro;
using Entity;
using BLL.Reports;

namespace MibeVio.Financeiro.Relatorios.RecebiveisUIs
{
    public class RecebivelAbertoPorClienteResumidoRelatorioSource : XtraReport
    {
        public RecebivelAbertoPorClienteResumidoRelatorioSource(RecebivelAbertoPorClienteResumidoRelatorioParameter parameter)
        {
            this.fillRelatorioFromList(RelRecebiveisAbertoBLL.listRelRecebivelAberto(parameter));
        }
    }
}
