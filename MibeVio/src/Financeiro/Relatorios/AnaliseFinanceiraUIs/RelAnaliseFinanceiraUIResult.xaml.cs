/*
 * Shows a financial analysis report in a themed window's document preview. The constructor passes
 * the received parameter to a factory method, which picks the report class from the parameter's
 * runtime type. It then builds the report's document and hands it to the preview control.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Printing;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.AnaliseFinanceiraUIs {
    /// <summary>
    /// Interaction logic for RelAnaliseFinanceiraUIResult.xaml
    /// </summary>
    public partial class RelAnaliseFinanceiraUIResult : ThemedWindow {
        public DevExpress.XtraReports.UI.XtraReport report;
        public RelAnaliseFinanceiraUIResult(ParameterReportBase parameter) {
            // Runs first so that the XAML-defined DocumentPreview exists before the report is
            // assigned to it.
            this.InitializeComponent();
            
            //Gerando o report
            DevExpress.XtraReports.UI.XtraReport report = MakeFactory(parameter);
            // Generates the report's pages from the parameter-configured source before the preview
            // receives it.
            report.CreateDocument();

            this.DocumentPreview.DocumentSource = report;
        }
        private DevExpress.XtraReports.UI.XtraReport MakeFactory(ParameterReportBase parameter) {
            // Each branch is an `is` test, so a parameter whose class derives from a tested type
            // takes the first branch it passes. A null parameter fails every test and reaches the
            // exception.
            if (parameter is DreRelatorioParameter)
                return new DreRelatorioSource(parameter as DreRelatorioParameter);
            else if (parameter is RelAnaliseFinanceiraCaixaEfetivadoDetalhadoParameter)
                return new RelFluxoCaixaEfetivadoDetalhadoSource(parameter as RelAnaliseFinanceiraCaixaEfetivadoDetalhadoParameter);
            else if (parameter is RelAnaliseFinanceiraCaixaAbertoDetalhadoParameter)
                return new RelFluxoCaixaAbertoDetalhadoSource(parameter as RelAnaliseFinanceiraCaixaAbertoDetalhadoParameter);
            else if (parameter is RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter)
                return new RelFluxoCaixaEfetivadoResumidoSource(parameter as RelAnaliseFinanceiraFluxoCaixaEfetivadoResumidoParameter);
            else if (parameter is RelAnaliseFinanceiraFluxoCaixaAbertoResumidoParameter)
                return new RelFluxoCaixaAbertoResumidoSource(parameter as RelAnaliseFinanceiraFluxoCaixaAbertoResumidoParameter);
            else if (parameter is RelAnaliseFinanceiraComissoesEfetivadosParameter)
                return new RelAnaliseFinanceiraComissoesEfetivadosSource(parameter as RelAnaliseFinanceiraComissoesEfetivadosParameter);
            else
                throw new Util.Exceptions.ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
