/*
 * Shows a stock-entry report in a themed preview window. The constructor passes the report
 * parameter to MakeFactory, which picks a report class by the parameter's runtime type. That
 * report's document is then built and handed to the DocumentPreview control.
 */
using DevExpress.XtraReports.Parameters;
using System.Windows;
using System.Windows.Controls;
using Entity.Parameters.Reports;

namespace MibeVio.Estoque.Relatorios.EntradasUIs {
    /// <summary>
    /// Interaction logic for RelEntradaUIResult.xaml
    /// </summary>
    public partial class RelEntradaUIResult : DevExpress.Xpf.Core.ThemedWindow {

        public RelEntradaUIResult(ParameterReportBase parameter) {
            InitializeComponent();

            var fact = MakeFactory(parameter);
            // The document is generated here in the constructor, so the preview receives an
            // already built report.
            fact.CreateDocument();
            DocumentPreview.DocumentSource = fact;
        }

        private DevExpress.XtraReports.UI.XtraReport MakeFactory(ParameterReportBase parameter) {
            // Type checks run in order. A parameter that matches none of the three types throws
            // ExceptionFP, so the constructor fails rather than showing an empty preview.
            if (parameter is Entity.Parameters.Reports.Estoque.RelDesempenhoDeComprasParameter) return new RelDesempenhoDeComprasSource(parameter as Entity.Parameters.Reports.Estoque.RelDesempenhoDeComprasParameter);
            else if (parameter is Entity.Parameters.Reports.Estoque.RelEntradaDetalhadoParameter) return new RelEntradasSource(parameter as Entity.Parameters.Reports.Estoque.RelEntradaParameter);
            else if (parameter is Entity.Parameters.Reports.Estoque.RelEntradaResumidoParameter) return new RelEntradaResumidoSource(parameter as Entity.Parameters.Reports.Estoque.RelEntradaResumidoParameter);
            else throw new Util.Exceptions.ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
