/*
 * Shows a themed window that previews an outgoing-movement report chosen by the runtime type of
 * the given parameter. The constructor asks MakeFactory for the matching XtraReport, builds its
 * pages, and passes it to the DocumentPreview control.
 */
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using System.Windows;
using Util.Exceptions;


namespace MibeVio.Comercial.RelatorioUIs
{
    /// <summary>
    /// Interaction logic for SaidaMovimentoRelatorioUIResult.xaml
    /// </summary>
    public partial class SaidaMovimentoRelatorioUIResult : ThemedWindow
    {

        public SaidaMovimentoRelatorioUIResult(ParameterReportBase parameter)
        {
            // Must run first, since DocumentPreview is created from the XAML here.
            InitializeComponent();

            var report = MakeFactory(parameter);

            // Builds the report pages from the parameter before the preview shows them.
            report.CreateDocument();

            DocumentPreview.DocumentSource = report;

        }

        private XtraReport MakeFactory(ParameterReportBase parameter)
        {

            // The type checks run in order and the first match picks the report; null or any other
            // parameter type throws ExceptionFP.
            if (parameter is RelMovimentoPorProdutoResumidoParameter)
                return new SaidaMovimetoRelatorioUISourcePorProdutoResumido(parameter as RelMovimentoPorProdutoResumidoParameter);
            else if (parameter is RelMovimentoPorProdutoParameter)
                return new SaidaMovimentoRelatorioUISourcePorProduto(parameter as RelMovimentoPorProdutoParameter);
            else if (parameter is RelMovimentoPorMovimentoParameter)
                return new SaidaMovimentoRelatorioUISourcePorMovimento(parameter as RelMovimentoPorMovimentoParameter);
            else
                throw new ExceptionFP("Modelo do relatório não encontrado.");

        }
    }
}
