// The layout of the AcertoEmprestimoRelatorioUISourceResumoAcerto report, whose designer file is missing: a blank report that loads its data from MovimentoEmprestimoAcertoBLL.listByMovEmprestimoIde.
using DevExpress.XtraReports.UI;
using System;
using Entity;
using BLL;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    public class AcertoEmprestimoRelatorioUISourceResumoAcerto : XtraReport
    {
        public AcertoEmprestimoRelatorioUISourceResumoAcerto(Guid ide)
        {
            this.fillRelatorioFromList(MovimentoEmprestimoAcertoBLL.listByMovEmprestimoIde(ide));
        }
    }
}
