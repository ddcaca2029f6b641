using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Classe de impressão da nota fiscal eletrônica.
    /// </summary>
    public partial class NFe_Report : DevExpress.XtraReports.UI.XtraReport
    {
        public NFe_Report()
        {
            // Report controls are set up here; touch them only after this call.
            this.InitializeComponent();
        }
    }
}
