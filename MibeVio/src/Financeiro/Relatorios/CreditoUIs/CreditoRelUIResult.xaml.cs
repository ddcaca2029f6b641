/*
 * Shows a credit report preview. The constructor asks MakeFactory for an XtraReport that matches
 * the parameter's concrete type, builds its document and sets it as the preview's source.
 */
#region

using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Financeiro;
using Util.Exceptions;

#endregion

namespace MibeVio.Financeiro.Relatorios.CreditoUIs
{
    /// <summary>
    /// Interaction logic for CreditoRelUIResult.xaml
    /// </summary>
    public partial class CreditoRelUIResult
    {

        #region construtores

        public CreditoRelUIResult(ParameterReportBase parameter)
        {
            InitializeComponent();

            var report = MakeFactory(parameter);

            // The document must be created before it is assigned to the preview.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// An extract parameter maps to the extract source, and a current-balance parameter maps to
        /// the balance source. Any other parameter type throws ExceptionFP.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            if (parameter is RelCreditoExtratoParameter)
                return new RelCreditoExtratoSource(parameter as RelCreditoExtratoParameter);
            if (parameter is RelCreditoSaldoAtualParameter)
                return new RelCreditoSaldoAtualSource(parameter as RelCreditoSaldoAtualParameter);

            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }

        #endregion
    }
}
