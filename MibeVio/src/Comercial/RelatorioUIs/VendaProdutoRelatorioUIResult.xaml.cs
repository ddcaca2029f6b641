/*
 * Shows a sales report in a preview control, choosing the report class from the runtime type of
 * the parameter object it is given. The constructor asks MakeFactory for a DevExpress XtraReport
 * built around the parameter, generates that report's document and hands it to the DocumentPreview
 * element declared in XAML. MakeFactory tests the parameter against a fixed sequence of parameter
 * types and returns the report for the first match, throwing ExceptionFP when none matches.
 */
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports.Comercial;
using Entity.Parameters.Reports;
using System.Windows;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorPeriodoParameter;
using Util.Exceptions;
using Entity.Parameter.RelatorioParameter.ComercialParameter.VendaPorProdutoParameter;

namespace MibeVio.Comercial.RelatorioUIs
{
    /// <summary>
    /// Interaction logic for VendaProdutoRelatorioUIResult.xaml
    /// </summary>
    public partial class VendaProdutoRelatorioUIResult
    {
        /// <summary>
        /// The parameter's concrete type alone decides which report is shown; a failed match
        /// surfaces here as the ExceptionFP thrown by MakeFactory, before any preview is assigned.
        /// </summary>
        public VendaProdutoRelatorioUIResult(ParameterReportBase parameter)
        {
            // Must run first, because the DocumentPreview element used below exists only once the
            // XAML markup has been loaded.
            this.InitializeComponent();

            // Each report class receives the parameter through its own constructor, so filters
            // such as dates or products travel inside that object.
            var report = MakeFactory(parameter);

            // Builds the report pages before the preview is given the report, so the preview
            // receives an already generated document.
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// The checks use "is", which is also true for subclasses, so if one parameter type ever
        /// derives from another, whichever test comes first in this sequence wins.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter)
        {
            // Each branch pairs one parameter type with one report class and returns immediately,
            // so no later check runs once a type has matched.
            if (parameter is RelVendaProdutoParameter)
                return new VendaProdutoRelatorioUISourceVenda(parameter as RelVendaProdutoParameter);
            
            if (parameter is RelTotalizadorVendaParameter)
                return new VendaProdutoRelatorioUISourceTotalizadorVenda(parameter as RelTotalizadorVendaParameter);

            if (parameter is RelVendaPorRecebimentoAgrupadoParameter)
                return new RelVendasPorRecebimentoAgrupadoPorCaixaSource(parameter as RelVendaPorRecebimentoAgrupadoParameter);

            if (parameter is RelVendasPorRecebimentoDiarioParameter)
                return new VendaProdutoRelatorioUISourcePorRecebimento(parameter as RelVendaPorRecebimentoParameter);

            if (parameter is RelVendasPorProdutoComDescontoParameter)
                return new VendaProdutoRelatorioUISourcePorDesconto(parameter as RelVendasPorProdutoComDescontoParameter);
            
            if (parameter is RelVendasDiariasPorDescontoParameter)
                return new VendaProdutoRelatorioUISourceDiariaComDesconto(parameter as RelVendasDiariasPorDescontoParameter);
            
            if (parameter is RelVendasMensaisPorDescontoParameter)
                return new VendaProdutoRelatorioUISourceMensalComDesconto(parameter as RelVendasMensaisPorDescontoParameter);

            if (parameter is RelVendaPorProdutoAbcParameter)
                return new VendaProdutoRelatorioUISourceProdutoAbc(parameter as RelVendaPorProdutoAbcParameter);

            if (parameter is RelVendaPorClassificacaoParameter)
                return new VendaProdutoRelatorioUISourcePorClassificacao(parameter as RelVendaPorClassificacaoParameter);

            if (parameter is RelVendasPorFormaPagamentoParameter)
                return new VendaProdutoRelatorioUISourcePorFormaPagamento(parameter as RelVendasPorFormaPagamentoParameter);

            if (parameter is RelVendasProdutosCanceladosParameter)
                return new VendaProdutoRelatorioUISourceProdutoCancelado(parameter as RelVendasProdutosCanceladosParameter);

            if (parameter is RelVendaDiaSemanaDetalhadoParameter)
                return new VendaProdutoRelatorioUISourcePorDiaSemanaDetalhado(parameter as RelVendaDiaSemanaDetalhadoParameter);

            if (parameter is RelVendasPorProdutoComAcrescimoParameter)
                return new VendaProdutoRelatorioUISourceProdutoComAcrescimo(parameter as RelVendasPorProdutoComAcrescimoParameter);

            if (parameter is RelVendasRomaneioParameter)
                return new VendaProdutoRelatorioUISourceRomaneioCompra(parameter as RelVendasRomaneioParameter);

            if (parameter is RelVendasTicketMedioParameter)
                return new VendaProdutoRelatorioUISourceTicketMedio(parameter as RelVendasTicketMedioParameter);

            if (parameter is RelVendasPorProdutoDiarioParameter)
                return new VendaProdutoRelatorioUISourcePorProdutoDiario(parameter as RelVendasPorProdutoDiarioParameter);

            if (parameter is RelVendasPorProdutoSemanalParameter)
                return new VendaProdutoRelatorioUISourcePorProdutoSemanal(parameter as RelVendasPorProdutoSemanalParameter);

            // From here on the parameter types come from the VendaPorProdutoParameter and
            // VendaPorPeriodoParameter namespaces imported at the top, rather than the
            // Rel-prefixed ones above.
            if (parameter is VendaProdutoPorPlataformaRelatorioParameter)
                return new VendaProdutoRelatorioUISourcePorPlataforma(parameter as VendaProdutoPorPlataformaRelatorioParameter);

            if (parameter is VendaPorPeriodoRelatorioParameter)
                return new VendaProdutoRelatorioUISourcePorPorPeriodo(parameter as VendaPorPeriodoRelatorioParameter);

            if (parameter is VendaTopProdutosRelatorioParameter)
                return new VendaProdutoRelatorioUISourceTopProdutos(parameter as VendaTopProdutosRelatorioParameter);

            if (parameter is VendaSituacaoTributariaRelatorioParameter)
                return new VendaProdutoRelatorioUISourcePorSituacaoTributaria(parameter as VendaSituacaoTributariaRelatorioParameter);

            // Reached for any parameter type not listed above and also for a null parameter, since
            // "is" is false for null; the message text is shown to the caller through ExceptionFP.
            throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
