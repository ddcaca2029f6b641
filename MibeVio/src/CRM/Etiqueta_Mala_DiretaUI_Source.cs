// The layout of the Etiqueta_Mala_DiretaUI_Source report, whose designer file is missing: its plainest form, a blank report that callers create and show.
using DevExpress.XtraReports.UI;

namespace MibeVio.CRM
{
    public class Etiqueta_Mala_DiretaUI_Source : XtraReport
    {
        public Etiqueta_Mala_DiretaUI_Source()
        {
        }
    }
}
