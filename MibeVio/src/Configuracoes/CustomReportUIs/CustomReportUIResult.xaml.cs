using DevExpress.XtraReports.UI;
using System.Windows;

namespace MibeVio.Configuracoes.CustomReportUIs
{
    /// <summary>
    /// Interação lógica para CustomReportUIResult.xam
    /// </summary>
    public partial class CustomReportUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        #region Constructor
        /// <summary>
        /// Instancia uma nova janela e preenche o componente com o relatório a ser impresso.
        /// </summary>
        /// <param name="report">Relatório selecionado na grid</param>
        public CustomReportUIResult(XtraReport report)
        {
            InitializeComponent();
            // The document is built before being handed to the preview, so pages are ready when
            // the window opens.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }
        #endregion
    }
}
