/*
 * Builds a report preview window from one of two sources: a product composition always gets the
 * composition report, while a production record gets a report chosen by its type. In both cases
 * the document is generated before it is handed to the preview control.
 */
using DevExpress.XtraReports.UI;
using Util.Extensions;

namespace MibeVio.Estoque.IndustriaUIs
{
    public partial class Industria_RelUI_Result
    {
        public Industria_RelUI_Result(Entity.ProdutoComposicao composicao)
        {
            InitializeComponent();

            base.Title = "Detalhamento de composição";

            Composicao_RelUI_Source report = new Composicao_RelUI_Source(composicao);

            report.CreateDocument();

            this.DocumentPreview.DocumentSource = report;
        }

        public Industria_RelUI_Result(Entity.Producao producao)
        {
            InitializeComponent();

            base.Title = "Detalhamento de fabricação";

            XtraReport report = new XtraReport();

            // Only ORDEM_PRODUCAO and DESAGREGACAO replace the report; any other type value leaves
            // the empty XtraReport created above, so the preview shows a blank document.
            Entity.Producao.TIPO tipo = (Entity.Producao.TIPO)producao.Tipo;
            switch (tipo)
            {
                case Entity.Producao.TIPO.ORDEM_PRODUCAO:
                    report = new RelOrdemProducaoSource(producao);
                    break;
                case Entity.Producao.TIPO.DESAGREGACAO:
                    report = new RelDesagregacaoSource(producao);
                    break;
            }

            // The pages are generated here so that the preview already has content when it
            // receives the report.
            report.CreateDocument();

            this.DocumentPreview.DocumentSource = report;
        }
    }
}
