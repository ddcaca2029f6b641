/*
 * A window that builds a DevExpress report chosen by the runtime type of the given report
 * parameter and shows it in the DocumentPreview control. The constructor asks MakeFactory for the
 * report, generates its pages, then hands the finished report to the preview. MakeFactory tests
 * the parameter against ten parameter types in a fixed order and raises ExceptionFP when none
 * matches.
 */
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Financeiro;
using System.Windows;
using Util.Exceptions;

namespace MibeVio.Financeiro.Relatorios.RecebiveisPagosUIs {
    public partial class RecebivelPagoRelatorioResult : ThemedWindow {

        public RecebivelPagoRelatorioResult(ParameterReportBase parameter) {
            // This must run first, because the XAML-named DocumentPreview field is only assigned
            // here.
            InitializeComponent();
            var report = MakeFactory(parameter);
            // The pages are generated before the report is set as the preview source.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// The first matching type check wins, so a parameter that passes more than one check gets
        /// the report of the earliest one. Each matching branch passes the parameter to the report
        /// constructor.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter) {
            if (parameter is RecebivelPagoCartaoQuitacaoRelatorioParameter)
                return new RecebivelPagoCartaoQuitacaoRelatorioSource(parameter as RecebivelPagoCartaoQuitacaoRelatorioParameter);

            if (parameter is RecebivelPagoCartaoRenegociacaoRelatorioParameter)
                return new RecebivelPagoCartaoRenegociacaoRelatorioSource(parameter as RecebivelPagoCartaoRenegociacaoRelatorioParameter);

            if (parameter is RecebivelPagoCartaoQuitVendedorRelatorioParameter)
                return new RecebivelPagoCartaoQuitVendedorRelatorioSource(parameter as RecebivelPagoCartaoQuitVendedorRelatorioParameter);

            if (parameter is RecebivelPagoQuitacaoRelatorioParameter)
                return new RecebivelPagoQuitacaoRelatorioSource(parameter as RecebivelPagoQuitacaoRelatorioParameter);

            if (parameter is RecebivelPagoRenegociacaoRelatorioParameter)
                return new RecebivelPagoRenegociacaoRelatorioSource(parameter as RecebivelPagoRenegociacaoRelatorioParameter);

            if (parameter is RecebivelPagoVendedorQuitacaoRelatorioParameter)
                return new RecebivelPagoVendedorQuitacaoRelatorioSource(parameter as RecebivelPagoVendedorQuitacaoRelatorioParameter);

            if (parameter is RecebivelPagoAposVencimentoRelatorioParameter)
                return new RecebivelPagoAposVencimentoRelatorioSource(parameter as RecebivelPagoAposVencimentoRelatorioParameter);

            if (parameter is RecebivelPagoClienteRelatorioResumido)
                return new RecebivelPagoPorClienteResumidoRelatorioSource(parameter as RecebivelPagoClienteRelatorioResumido);

            if (parameter is RecebivelPagoPlanoContaRelatorioParameter)
                return new RecebiveisPagoPlanoContaRelatorioSource(parameter as RecebivelPagoPlanoContaRelatorioParameter);

            if (parameter is RecebivelPagoAdminCartaoRelatorioParameter)
                return new RecebiveisPagoAdminCartaoRelatorioSource(parameter as RecebivelPagoAdminCartaoRelatorioParameter);

            // A null parameter fails every type check and also ends here.
            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }

    }
}
