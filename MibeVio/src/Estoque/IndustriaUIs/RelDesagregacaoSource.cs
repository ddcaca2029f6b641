// The layout of the RelDesagregacaoSource report, whose designer file is missing: a blank report whose data is the one Producao it is given.
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.IndustriaUIs
{
    public class RelDesagregacaoSource : XtraReport
    {
        public RelDesagregacaoSource(Entity.Producao producao)
        {
            this.DataSource = new List<Entity.Producao> { producao };
        }
    }
}
