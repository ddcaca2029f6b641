/*
 * Shows a commission report in a themed window. The constructor passes the incoming report
 * parameter to a factory method, which picks a concrete report class by the parameter's runtime
 * type and hands it that parameter cast to its specific type. The constructor then builds the
 * report's pages and binds them to the DocumentPreview control.
 */
using DevExpress.XtraReports.UI;
using Entity.Parameter.RelatorioParameter.ComercialParameter.ComissaoParameter;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using Util.Exceptions;

namespace MibeVio.Comercial.RelatorioUIs
{
    public partial class ComissaoRelatorioUIResult : DevExpress.Xpf.Core.ThemedWindow
    {
        public XtraReport report = null;

        /// <summary>
        /// If the factory throws for an unknown parameter type, the exception leaves the
        /// constructor and no window is returned.
        /// </summary>
        public ComissaoRelatorioUIResult(ParameterReportBase parameter)
        {
            // This must run before DocumentPreview is used, because it creates the named XAML
            // elements.
            InitializeComponent();

            XtraReport report = MakeFactory(parameter);
            // Builds the report's pages before the preview receives it as its document source.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // The first matching type check wins, so a parameter type deriving from another listed
            // type must be tested before its base. A null parameter matches no check and reaches
            // the exception.
            if (parameter is RelComissaoClienteParameter) return new ComissaoRelatorioUISourceCliente(parameter as RelComissaoClienteParameter);
            else if (parameter is RelComissaoClienteComissionadoParameter) return new ComissaoRelatorioUISourceClienteComissionado(parameter as RelComissaoClienteComissionadoParameter);
            else if (parameter is RelComissaoResumoPorVendedorParameter) return new ComissaoRelatorioUISourceResumoPorVendedor(parameter as RelComissaoResumoPorVendedorParameter);
            else if (parameter is RelComissaoPorProdutoParameter) return new ComissaoRelatorioUISourceComissao(parameter as RelComissaoPorProdutoParameter);
            else if (parameter is ComissaoPorVendaLiquidaRelatorioParameter) return new ComissaoRelatorioUISourceResumoPorVendaLiquida(parameter as ComissaoPorVendaLiquidaRelatorioParameter);
            else if (parameter is RelComissaoPorVendaParameter) return new ComissaoRelatorioUISourceResumoPorVenda(parameter as RelComissaoPorVendaParameter);
            else if (parameter is RelComissaoRecebivelNaoEfetivadoParameter) return new ComissaoRelatorioUISourceRecebivelEfetivado(parameter as RelComissaoRecebivelNaoEfetivadoParameter);
            else if (parameter is RelComissaoResumidoParameter) return new ComissaoRelatorioUISourceResumido(parameter as RelComissaoResumidoParameter);
            else if (parameter is RelVendaPorVendedorAbcParameter) return new ComissaoRelatorioUISourcePorVendedorAbc(parameter as RelVendaPorVendedorAbcParameter);
            else if (parameter is RelComissaoVendaDiariaPorVendedorParameter) return new ComissaoUIs.ComissaoRelatorioUISourceVendaDiariaPorVendedor(parameter as RelComissaoVendaDiariaPorVendedorParameter);
            else throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
