/*
 * Shows a print preview of the loan measurement note report for one sequence number. The
 * constructor loads the report as soon as the window's components exist. If the user lacks the
 * preview printing permission, the print, save and export commands are removed from the preview
 * ribbon before the report is built and shown.
 */
using System;
using System.Windows;
using BLL;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Util.Extensions;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs.MedicoesEmprestimoUIs
{
    public partial class MedicoesEmprestimoNotaRelatorioPrint
    {
        public MedicoesEmprestimoNotaRelatorioPrint(int sequencia)
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it uses the DocumentPreview control.
            callEmprestimoMedicaoNotaReport(sequencia);
        }

        #region Métodos
        void callEmprestimoMedicaoNotaReport(int sequencia)
        {
            // A zero sequence throws here, so constructing the window fails.
            if (sequencia.isZero())
                throw new Exception("Informe a sequência.");

            // Without the permission, the user can still view the report but cannot print, save or
            // export it.
            if (!CommonBLL.valPermissaoBool(Tela.Permite_Imprimir_PreVisualizacaoNF, Tipo.Report))
            {
                DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction() { ElementName = "printGroup" });
                DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction() { ElementName = "bPrint" });
                DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction() { ElementName = "bPrintDirect" });
                DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction() { ElementName = "bSave" });
                DocumentPreview.CommandProvider.RibbonActions.Add(new DevExpress.Xpf.Bars.RemoveAction() { ElementName = "bExport" });
            }

            var parameter = new EmprestimoParameterMedicaoNota
            {
                Sequencia = sequencia
            };

            var report =
            new MedicoesEmprestimoNotaReport(parameter);

            // Generates the report's pages before the report is given to the preview as its
            // source.
            report.CreateDocument();

            DocumentPreview.DocumentSource = report;
        }
        #endregion
    }
}
