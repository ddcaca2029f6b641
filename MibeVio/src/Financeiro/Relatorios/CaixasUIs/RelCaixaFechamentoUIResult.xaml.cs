/*
 * Shows a report preview for a parameter object: the constructor picks a report class by the
 * parameter's runtime type, generates its document and hands it to the preview control.
 */
using System.Windows;
using System.Windows.Controls;
using Entity;
using Entity.Enumerators;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Financeiro;
using Util.Collections;
using Util.Exceptions;
using CaixaRelatorioParameter = Entity.Parameters.Reports.Financeiro.CaixaRelatorioParameter;

namespace MibeVio.Financeiro.Relatorios.CaixasUIs
{
    /// <summary>
    /// Interação lógica para RelCaixaFechamentoUIResult.xaml
    /// </summary>
    public partial class RelCaixaFechamentoUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        public RelCaixaFechamentoUIResult(ParameterReportBase parameter)
        {
            InitializeComponent();
            DevExpress.XtraReports.UI.XtraReport report = MakeFactory(parameter);
            // Pages are generated before the report is assigned, so the preview opens with
            // content.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        private DevExpress.XtraReports.UI.XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // Only two parameter types are handled; any other type throws ExceptionFP from the
            // constructor.
            if (parameter is RelCaixaFechamentoParameter) return new RelCaixaFechamentoSource(parameter as RelCaixaFechamentoParameter);
            if (parameter is CaixaRelatorioParameter.CaixaFechamentoFormaPagamentoRelatorioParameter) return new CaixaFechamentoPagamentoRelatorioSource(parameter as CaixaRelatorioParameter.CaixaFechamentoFormaPagamentoRelatorioParameter);
            else throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
