/*
 * Shows a DevExpress report in a themed preview window, built from either a report parameter
 * object or a Guid. The parameter constructor calls MakeFactory, which picks the report class by
 * the parameter's runtime type. Both constructors render the document before handing it to the
 * preview control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity.Parameters.Reports;
using Util.Exceptions;
using DevExpress.Xpf.Core;

namespace MibeVio.Comercial.RelatorioUIs.AcertoEmprestimoUIs
{
    /// <summary>
    /// Interaction logic for AcertoEmprestimoRelatorioUIResult.xaml
    /// </summary>
    public partial class AcertoEmprestimoRelatorioUIResult : ThemedWindow
    {
        public AcertoEmprestimoRelatorioUIResult(ParameterReportBase parameter)
        {
            // Must run first so that DocumentPreview exists before it is assigned below.
            InitializeComponent();
            // Throws ExceptionFP when the parameter type matches no known report, so construction
            // fails.
            var report = MakeFactory(parameter);
            // Renders the pages up front so the preview has content to show.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        public AcertoEmprestimoRelatorioUIResult(Guid Ide)
        {
            InitializeComponent();
            // A Guid always selects the acerto summary report.
            var report = new AcertoEmprestimoRelatorioUISourceResumoAcerto(Ide);
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // The first matching check wins, and a null parameter matches none of the checks, so
            // it reaches the throw.
            if (parameter is RelEmprestimoPorClienteParameter)
                return new AcertoEmprestimoRelatorioUISourcePorCliente(parameter as RelEmprestimoPorClienteParameter);
            else if (parameter is RelEmprestimoPorProdutoParameter)
                return new AcertoEmprestimoRelatorioUISourcePorProduto(parameter as RelEmprestimoPorProdutoParameter);
            else if (parameter is RelEmprestimoTotalizadorProdutoParameter)
                return new AcertoEmprestimoRelatorioUISourceTotalizadorProduto(parameter as RelEmprestimoTotalizadorProdutoParameter);
            else if (parameter is EmprestimoParameterMedicao)
                return new AcertoEmprestimoRelatorioUISourceMedicoes(parameter as EmprestimoParameterMedicao);
            else
                throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
