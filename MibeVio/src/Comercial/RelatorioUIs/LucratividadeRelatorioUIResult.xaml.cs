/*
 * Shows a profitability report in a themed preview window, choosing the report class from the
 * runtime type of the parameter it receives. The constructor asks the factory method for a report,
 * generates its document, then binds it to the preview control.
 */
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Entity.Parameters.Reports.Financeiro;
using System.Data.SqlClient;
using System.Windows;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using Util.Exceptions;

namespace MibeVio.Comercial.RelatorioUIs
{
    /// <summary>
    /// Interaction logic for LucratividadeRelatorioUIResult.xaml
    /// </summary>
    public partial class LucratividadeRelatorioUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// If the parameter matches no known report type, the exception from the factory escapes
        /// here and construction fails.
        /// </summary>
        public LucratividadeRelatorioUIResult(ParameterReportBase parameter)
        {
            InitializeComponent();

            var report = MakeFactory(parameter);
            // The pages are generated before the report is assigned, so the preview receives an
            // already-built document.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }
        
        /// <summary>
        /// A null parameter fails every is-check and so reaches the exception.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // Because is also matches derived types, a parameter class deriving from one tested
            // earlier would get that earlier report.
            if(parameter is RelLucratividadeAgrupadaParameter)
                return new LucratividadeRelatorioUISourceAgrupada((RelLucratividadeAgrupadaParameter)  parameter);
            else if(parameter is RelRankingLucratividadeParameter)
                return new LucratividadeRelatorioUISourceRankingFaturamento((RelRankingLucratividadeParameter)  parameter);
            else if(parameter is RelLucratividadePorVendaDetalhadoParameter)
                return new LucratividadeRelatorioUISourcePorVendaDetalhado((RelLucratividadePorVendaDetalhadoParameter)  parameter);
            else if(parameter is RelLucratividadePorVendaResumidoParameter)
                return new LucratividadeRelatorioUISourcePorVendaResumido((RelLucratividadePorVendaResumidoParameter)  parameter);
            else if(parameter is RelLucratividadePorProdutoParameter)
                return new LucratividadeRelatorioUISourcePorProduto((RelLucratividadePorProdutoParameter)  parameter);
            else if(parameter is RelLucratividadePorProdutoAgrupadoParameter)
                return new LucratividadeRelatorioUISourcePorProdutoAgrupado((RelLucratividadePorProdutoAgrupadoParameter)  parameter);
            else
                throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
