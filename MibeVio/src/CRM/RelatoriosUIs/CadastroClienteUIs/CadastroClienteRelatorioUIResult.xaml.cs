/*
 * Opens a themed window that previews a customer report, choosing the concrete report class from
 * the runtime type of the parameter and rendering it into the DocumentPreview control.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.CrmParameter.CadastroClienteParameter;
using Util.Exceptions;

namespace MibeVio.CRM.RelatoriosUIs.CadastroClienteUIs
{
    public partial class CadastroClienteRelatorioUIResult : ThemedWindow
    {

        #region Construtores

        public CadastroClienteRelatorioUIResult(ClienteRelatorioParameter parameter)
        {
            InitializeComponent();
            XtraReport xtraReport = MakeFactory(parameter);
            // Pages are generated here, before the report is handed to the preview, so the viewer
            // receives an already built document.
            xtraReport.CreateDocument();
            DocumentPreview.DocumentSource = xtraReport;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Checks run in order and the first matching type wins, so a parameter type derived from
        /// an earlier listed type is taken by that earlier check.
        /// </summary>
        private XtraReport MakeFactory(ClienteRelatorioParameter parameter)
        {
            if (parameter is CadastroClienteDependenteRelatorioParameter) return new CadastroClienteRelatorioUISourceDependente(parameter as CadastroClienteDependenteRelatorioParameter);
            if (parameter is CadastroClienteDetalhadoRelatorioParameter) return new CadastroClienteRelatorioUISourceDetalhado(parameter as CadastroClienteDetalhadoRelatorioParameter);
            if (parameter is CadastroClientePorTelefoneRelatorioParameter) return new CadastroClienteRelatorioUISourcePorTelefone(parameter as CadastroClientePorTelefoneRelatorioParameter);
            if (parameter is CadastroClientePorCidadeRelatorioParameter) return new CadastroClienteRelatorioUISourcePorCidades(parameter as CadastroClientePorCidadeRelatorioParameter);
            if (parameter is CadastroClientePorBairroRelatorioParameter) return new CadastroClienteRelatorioUISourcePorBairro(parameter as CadastroClientePorBairroRelatorioParameter);
            // A null parameter fails every is check and also lands here, so the constructor throws
            // before the window is shown.
            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }

        #endregion

    }

}
