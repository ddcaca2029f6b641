// The layout of the MdfeReport report, whose designer file is missing: a blank report whose data is the movement it is given, as NFe_Print sets a stored layout's.
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial.MdfeUIs
{
    public class MdfeReport : XtraReport
    {
        public MdfeReport(Entity.Movimento movimento)
        {
            this.DataSource = new List<Entity.Movimento> { movimento };
        }
    }
}
