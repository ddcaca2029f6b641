// The layout of the Composicao_RelUI_Source report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.IndustriaUIs
{
    public class Composicao_RelUI_Source : XtraReport
    {
        public Composicao_RelUI_Source(Entity.ProdutoComposicao composicao)
        {
        }
    }
}
