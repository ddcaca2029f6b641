// The layout of the AcertoEmprestimoRelatorioUISourcePorCliente report, whose designer file is missing: a blank report that loads its data from RelEmprestimoPendenteBLL.list.
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity;
using BLL.Reports;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    public class AcertoEmprestimoRelatorioUISourcePorCliente : XtraReport
    {
        public AcertoEmprestimoRelatorioUISourcePorCliente(RelEmprestimoPorClienteParameter parameter)
        {
            this.fillRelatorioFromList(RelEmprestimoPendenteBLL.list(parameter));
        }
    }
}
