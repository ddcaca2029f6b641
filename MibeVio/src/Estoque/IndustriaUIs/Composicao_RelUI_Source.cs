// The layout of the Composicao_RelUI_Source report, whose designer file is missing: a blank report whose data is the one ProdutoComposicao it is given.
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.IndustriaUIs
{
    public class Composicao_RelUI_Source : XtraReport
    {
        public Composicao_RelUI_Source(Entity.ProdutoComposicao composicao)
        {
            this.DataSource = new List<Entity.ProdutoComposicao> { composicao };
        }
    }
}
