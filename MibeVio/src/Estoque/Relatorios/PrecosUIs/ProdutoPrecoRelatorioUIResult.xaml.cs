/*
 * Displays a price report in a themed window. The constructor asks MakeFactory for a report
 * matching the parameter's concrete type, generates that report's document, and gives it to the
 * preview control. A parameter of any other type throws ExceptionFP, so no window is built.
 */
using System.Windows;
using System.Windows.Controls;
using Util.Exceptions;


using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors.Settings;

using MibeVio;
using MibeVio.Financeiro;


using Entity.Parameters.Reports;

namespace MibeVio.Estoque.Relatorios.PrecosUIs
{
    /// <summary>
    /// Lógica interna para ProdutoPrecoRelatorioUIResult.xaml
    /// </summary>
    public partial class ProdutoPrecoRelatorioUIResult : ThemedWindow
    {

        public ProdutoPrecoRelatorioUIResult(Entity.Parameters.Reports.ParameterReportBase parameter)
        {
            // InitializeComponent creates DocumentPreview, so it has to run before the assignment
            // below.
            InitializeComponent();
            var rel = MakeFactory(parameter);
            // The pages are generated before the preview receives the report.
            rel.CreateDocument();

            DocumentPreview.DocumentSource = rel;
        }

        private DevExpress.XtraReports.UI.XtraReport MakeFactory(Entity.Parameters.Reports.ParameterReportBase parameter)
        {
            // The type checks run top to bottom, so a parameter matching more than one type gets
            // the first matching report.
            if (parameter is Entity.Parameters.Reports.Estoque.AlteracaoPrecoProdutoRelatorioParameter)
                return new MibeVio.Estoque.Relatorios.PrecosUIs.AlteracaoPrecoProdutoRelatorioSource(parameter as Entity.Parameters.Reports.Estoque.AlteracaoPrecoProdutoRelatorioParameter);
            else if (parameter is Entity.Parameters.Reports.Estoque.PrecoProdutoRelatorioParameter)
                return new MibeVio.Estoque.Relatorios.PrecosUIs.PrecoProdutoRelatorioSource(parameter as Entity.Parameters.Reports.Estoque.PrecoProdutoRelatorioParameter);
            else if (parameter is Entity.Parameters.Reports.Estoque.ProdutoPromocaoRelatorioParameter)
                return new MibeVio.Estoque.Relatorios.PrecosUIs.ProdutoPromocaoRelatorioSource(parameter as Entity.Parameters.Reports.Estoque.ProdutoPromocaoRelatorioParameter);
            else
                throw new ExceptionFP("Modelo do relatório não encontrado.");
        }

    }
}
