/*
 * Shows a report preview window: the constructor picks a concrete XtraReport from the runtime type
 * of the given parameter, builds its document, and hands it to the DocumentPreview control.
 */
using DevExpress.Xpf.Core;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using System.Windows;
using Util.Exceptions;

namespace MibeVio.Comercial.RelatorioUIs.OrdemServicoUIs
{
    /// <summary>
    /// Interação lógica para OrdemServicoRelatorioUIResult.xaml
    /// </summary>
    public partial class OrdemServicoRelatorioUIResult : ThemedWindow
    {
        public OrdemServicoRelatorioUIResult(ParameterReportBase parameter)
        {
            // This must run first so that DocumentPreview exists before it is assigned below.
            InitializeComponent();

            var report = MakeFactory(parameter);
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        private DevExpress.XtraReports.UI.XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // The type checks run in order. A parameter of none of the three types, null included,
            // throws ExceptionFP, so the constructor fails and no preview is set.
            if (parameter is RelOsPorClienteParameter) return new OrdemServicoRelatorioUISourceCliente(parameter as RelOsPorClienteParameter);
            else if (parameter is RelOsDetalhadaParameter) return new OrdemServicoRelatorioUISourceDetalhado(parameter as RelOsDetalhadaParameter);
            else if (parameter is RelOsServicoTecnicoParameter) return new OrdemServicoRelatorioUISourceTecnico(parameter as RelOsServicoTecnicoParameter);
            else throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
