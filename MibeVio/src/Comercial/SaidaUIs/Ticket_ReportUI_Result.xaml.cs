/*
 * Builds the ticket report for one Movimento and shows it in a preview window.
 */
using System.Windows;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Interaction logic for Ticket_ReportUI_Result.xaml
    /// </summary>
    public partial class Ticket_ReportUI_Result : DevExpress.Xpf.Core.ThemedWindow
    {
        public Ticket_ReportUI_Result(Entity.Movimento mov)
        {
            InitializeComponent();

            Ticket_ReportUI_Source viewer = new Ticket_ReportUI_Source(mov);
            // The document is generated before it is handed to the preview control.
            viewer.CreateDocument();
            DocumentPreview.DocumentSource = viewer;
        }
    }
}
