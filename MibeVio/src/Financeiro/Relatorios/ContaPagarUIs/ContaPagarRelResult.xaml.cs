/*
 * Picks a report class from the concrete type of the parameter object, builds that report's
 * document and shows it in the window's preview control, all while the window is being
 * constructed.
 */
using DevExpress.XtraReports.UI;
using MibeVio.Financeiro.Relatorios.ContaPagarUIs;
using Entity.Parameters.Reports.Financeiro;
using Entity.Parameters.Reports;
using DevExpress.Xpf.Core;
using Util.Exceptions;

namespace MibeVio.Financeiro.Relatorios.ContaPagarUIs
{
    public partial class ContaPagarRelResult : ThemedWindow
    {
        public ContaPagarRelResult(ParameterReportBase parameter)
        {
            InitializeComponent();

            XtraReport report = MakeFactory(parameter);
            // Generates the report pages before the report is handed to the preview control.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }
        /// <summary>
        /// The type tests run top to bottom and the first match wins, so a subclass of a listed
        /// parameter type takes that branch. Any other type, including null, throws ExceptionFP out
        /// of the constructor.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            if (parameter is RelContaPagarPorFornecedorParameter)
                return new ContaPagarFornecedorRelSource(parameter as RelContaPagarPorFornecedorParameter);
            else if (parameter is RelContaPagarPorVencimentoParameter)
                return new ContaPagarVencimentoRelSource(parameter as RelContaPagarPorVencimentoParameter);
            else if (parameter is RelContaPagarPorPlanoContaParameter)
                return new ContaPagarPlanoContaRelSource(parameter as RelContaPagarPorPlanoContaParameter);
            else if (parameter is RelContaPagarPorEmissaoParameter)
                return new ContaPagarEmissaoRelSource(parameter as RelContaPagarPorEmissaoParameter);
            else if (parameter is RelContaPagaDataCompetenciaParameter)
                return new ContaPagarPorCompetenciaRelSource(parameter as RelContaPagaDataCompetenciaParameter);
            else
                throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
