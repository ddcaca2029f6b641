/*
 * Shows a generated fiscal note report in a preview. The constructor passes the parameter to
 * MakeFactory, which picks a report source by the parameter's runtime type. It then generates the
 * document and hands it to DocumentPreview.
 */
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using Entity.Parameters.Reports;
using Entity.Parameters.Reports.Comercial;
using System.Windows;
using Util.Exceptions;
using MibeVio.Comercial.RelatorioUIs;

namespace MibeVio.Comercial.SaidaUIs {
    /// <summary>
    /// Interaction logic for NFe_ReportUI_Result.xaml
    /// </summary>
    public partial class NFe_ReportUI_Result : ThemedWindow {
        public NFe_ReportUI_Result(ParameterReportBase parameter) {
            InitializeComponent();

            // CreateDocument builds the pages before the report is set as the preview's source.
            var rs = MakeFactory(parameter);

            rs.CreateDocument();

            DocumentPreview.DocumentSource = rs;
        }

        /// <summary>
        /// Type checks run in order and the first match wins. An unrecognized parameter type throws
        /// ExceptionFP out of the constructor to the caller's catch.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter) {
            if (parameter is RelNfePorCfopParameter)
                return new NFe_CFOP_ReportUI_Source( (parameter as RelNfePorCfopParameter) );
            else if (parameter is RelNfeEmitidaParameter)
                return new NFeReportSource( (parameter as RelNfeEmitidaParameter) );
            else if (parameter is RelNfePorTipoRecebimentoParameter) 
                return new RelVendasPorRecebimentoAgrupadoPorCaixaSource( (parameter as RelNfePorTipoRecebimentoParameter) );
            else if (parameter is RelNfeProdutoDiarioParameter) 
                return new VendaProdutoRelatorioUISourcePorProdutoDiario( (parameter as RelNfeProdutoDiarioParameter) );
            else if (parameter is RelNfseParameter)
                return new NFSeReportSource( (parameter as RelNfseParameter) );    
            else
                throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
