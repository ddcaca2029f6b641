/*
 * Shows an open-receivables report in a themed DevExpress window. The constructor picks a report
 * class from the concrete type of the parameter it receives, builds that report's document and
 * hands the report to the preview control. Selection and document creation both happen during
 * construction, so an unrecognised parameter makes the constructor throw before the window can be
 * shown.
 */
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Util.Exceptions;
using Entity.Parameters.Reports.Financeiro;

namespace MibeVio.Financeiro.Relatorios.RecebiveisUIs
{
    /// <summary>
    /// Interaction logic for RecebivelAbertoRelatorioResult.xaml
    /// </summary>
    public partial class RecebivelAbertoRelatorioResult : ThemedWindow
    {
        public RecebivelAbertoRelatorioResult(ParameterReportBase parameter)
        {
            InitializeComponent();

            var report = MakeFactory(parameter);
            // Generates the report's pages now, before the preview control receives the report as
            // its source.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;

        }

        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // The tests run top to bottom and the first match wins. If one parameter class here
            // derives from another, its check must stay above the base class's check.
            if (parameter is RecebivelAbertoPorVendedorRelatorioParameter)
                return new RecebivelAbertoPorVendedorRelatorioSource(parameter as RecebivelAbertoPorVendedorRelatorioParameter);

            if (parameter is RecebivelAbertoPorDiaBaseRelatorioParameter)
                return new RecebivelAbertoPorDiaBaseRelatorioSource(parameter as RecebivelAbertoPorDiaBaseRelatorioParameter);

            if (parameter is RecebivelAbertoPorClienteResumidoRelatorioParameter)
                return new RecebivelAbertoPorClienteResumidoRelatorioSource(parameter as RecebivelAbertoPorClienteResumidoRelatorioParameter);

            if (parameter is RecebivelAbertoPorClienteRelatorioParameter)
                return new RecebivelAbertoPorClienteRelatorioSource(parameter as RecebivelAbertoPorClienteRelatorioParameter);

            if (parameter is RecebivelAbertoPorEmissaoRelatorioParameter)
                return new RecebivelAbertoPorEmissaoRelatorioSource(parameter as RecebivelAbertoPorEmissaoRelatorioParameter);

            if (parameter is RecebivelAbertoPorVencimentoRelatorioParameter)
                return new RecebivelAbertoPorVencimentoRelatorioSource(parameter as RecebivelAbertoPorVencimentoRelatorioParameter);

            if (parameter is RecebivelAbertoPorPlanoContasRelatorioParameter)
                return new RecebivelAbertoPorPlanoContasRelatorioSource(parameter as RecebivelAbertoPorPlanoContasRelatorioParameter);

            if (parameter is RecebivelAbertoPorAdminCartaoRelatorioParameter)
                return new RecebivelAbertoPorAdminCartaoRelatorioSource(parameter as RecebivelAbertoPorAdminCartaoRelatorioParameter);

            // Reached for a null parameter, since every `is` test is false on null, and for any
            // type not listed above.
            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
