// The layout of the NFe_CFOP_ReportUI_Source report, whose designer file is missing: a blank report that loads its data from MovimentoBLL.listVendasByCfop.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL;

namespace MibeVio.Comercial.SaidaUIs
{
    public class NFe_CFOP_ReportUI_Source : XtraReport
    {
        public NFe_CFOP_ReportUI_Source(RelNfePorCfopParameter parameter)
        {
            this.fillRelatorioFromList(MovimentoBLL.listVendasByCfop(parameter));
        }
    }
}
