// The layout of the RelTransferenciaImpressaoSource report, whose designer file is missing: a blank report whose data its caller sets (the one transfer).
using DevExpress.XtraReports.UI;

namespace MibeVio.Estoque.Relatorios.TranferenciaUIs
{
    public class RelTransferenciaImpressaoSource : XtraReport
    {
        public RelTransferenciaImpressaoSource(bool exibirPreco)
        {
        }
    }
}
