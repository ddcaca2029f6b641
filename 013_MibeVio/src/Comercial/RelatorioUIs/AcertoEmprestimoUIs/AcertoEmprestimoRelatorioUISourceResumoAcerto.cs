// The layout of the AcertoEmprestimoRelatorioUISourceResumoAcerto report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;
using System;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    public class AcertoEmprestimoRelatorioUISourceResumoAcerto : XtraReport
    {
        public AcertoEmprestimoRelatorioUISourceResumoAcerto(Guid ide)
        {
        }
    }
}
