/*
 * Builds a carnê report from a list of financial accounts and a print layout. It then either shows
 * the report in a preview dialog or sends it straight to the configured carnê printer. Both
 * constructors end in initializeWindow; the movement constructor takes its accounts and layout
 * from the movement.
 */
using BLL;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using Entity;
using System.Collections.Generic;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.RecebiveisUIs
{
    public partial class CarnePrint : ThemedWindow
    {
        public CarnePrint(List<Financeiro_Conta> listFinanceiroConta, EtiquetaReport etiqueta)
        {
            initializeWindow(listFinanceiroConta, etiqueta);
        }

        public CarnePrint(Movimento movimento)
        {
            // The accounts come from EtiquetaBLL.preparaParaImpressaoCarne, and the layout comes
            // from the movement's operation.
            initializeWindow(EtiquetaBLL.preparaParaImpressaoCarne(movimento), movimento.Operacao.LayoutCarne);
        }
        private void initializeWindow(List<Financeiro_Conta> listFinanceiroConta, EtiquetaReport etiqueta)
        {
            InitializeComponent();
            var report = EtiquetaBLL.printLayoutCarne(listFinanceiroConta, etiqueta);
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
            if (etiqueta.PreVisualizar)
                this.ShowDialog();
            else
            {
                ReportPrintTool pt = new ReportPrintTool(report, false);
                report.ShowPrintMarginsWarning = false;
                // Without preview the window is never shown, and an empty printer name throws
                // ExceptionFP after the document is already built.
                if (Impressoras.printCarne.isEmpty())
                    throw new ExceptionFP("Selecione uma impressora");
                pt.Print(Impressoras.printCarne);
            }
        }
    }
}
