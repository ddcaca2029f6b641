/*
 * Shows a product report in this window's document preview. The constructor picks a concrete
 * XtraReport from the runtime type of the parameter, builds its document, then hands it to the
 * preview.
 */
using Entity.Parameters.Reports;
using DevExpress.XtraReports.UI;
using Util.Exceptions;
using Entity.Parameter.RelatorioParameter.EstoqueParameter.ProdutoParameter;

namespace MibeVio.Estoque.Relatorios.ProdutoUIs {
    public partial class ProdutoRelUIResult : DevExpress.Xpf.Core.ThemedWindow {
        public ProdutoRelUIResult(ParameterReportBase parameter) {
            InitializeComponent();
            //A ordem não pode ser alterada ( se trocar de lugar não funciona)
            var report = MakeFactory(parameter);
            report.CreateDocument();
            DocumentPreview.DocumentSource = report;
        }

        /// <summary>
        /// A parameter matching neither report type throws ExceptionFP. This includes null, because
        /// "is" returns false for null.
        /// </summary>
        private XtraReport MakeFactory(ParameterReportBase parameter) {
            if (parameter is ProdutoClasseImpostoRelatorioParameter)
                return new ProdutoRelatorioUIClasseImpostoSource(parameter as ProdutoClasseImpostoRelatorioParameter);
            else if (parameter is CatalogoProdutoRelatorioParameter)
                return new ProdutoRelatorioUICatalogoProdutoSource(parameter as CatalogoProdutoRelatorioParameter);
            else
                throw new ExceptionFP("Modelo do relatório não encontrado.");
        }
    }
}
