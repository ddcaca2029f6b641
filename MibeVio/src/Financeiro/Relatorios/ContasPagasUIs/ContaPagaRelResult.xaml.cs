/*
 * Shows a paid-accounts report in a preview. The constructor picks a DevExpress report class from
 * the runtime type of the parameter, builds the report's document and hands it to the
 * DocumentPreview control. The type checks run in a fixed order, and any parameter that matches
 * none of them raises ExceptionFP.
 */
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Financeiro;
using System.CodeDom.Compiler;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Util.Exceptions;

namespace MibeVio.Financeiro.Relatorios.ContasPagasUIs
{
    /// <summary>
    /// Interaction logic for ContaPagaRelResult.xaml
    /// </summary>
    public partial class ContaPagaRelResult
    {
        /// <summary>
        /// The parameter must be one of the six handled Rel… parameter types, or construction fails
        /// with an exception.
        /// </summary>
        public ContaPagaRelResult(ParameterReportBase parameter)
        {
            // This must run first, because DocumentPreview only exists after it and is assigned
            // below.
            this.InitializeComponent();
            XtraReport report = this.MakeFactory(parameter);
            
            // The pages are generated here, before the report is bound as the preview's source.
            report.CreateDocument();

            this.DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// The first matching `is` test wins, so if one parameter type derives from another, the
        /// earlier check decides. A null parameter fails every test.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            if (parameter is RelContaPagaQuitacaoParameter)
            {
                return new ContaPagaQuitacaoRelSource(parameter as RelContaPagaQuitacaoParameter);
            }

            if (parameter is RelContaPagaRenegociacaoParameter)
            {
                return new ContaPagaRenegociacaoRelSource(parameter as RelContaPagaRenegociacaoParameter);
            }

            if (parameter is RelContaPagaFornecedorParameter)
            {
                return new ContaPagaFornecedorRelSource(parameter as RelContaPagaFornecedorParameter);
            }

            if (parameter is RelContaPagaPlanoContaParameter)
            {
                return new ContaPagaPlanoContasRelSource(parameter as RelContaPagaPlanoContaParameter);
            }

            if (parameter is RelContaPagaDataCompetenciaParameter)
            {
                return new ContaPagaPorCompetenciaRelSource(parameter as RelContaPagaDataCompetenciaParameter);
            }

            if (parameter is RelContaPagaEmissaoParameter)
            {
                return new ContaPagaEmissaoRelSource(parameter as RelContaPagaEmissaoParameter);
            }

            // This is reached for a null parameter or an unhandled type.
            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
