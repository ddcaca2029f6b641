using System;
using System.Drawing;
using System.Drawing.Printing;

namespace BLL
{
    /// <summary>
    /// The ticket printers' controller: a StandardPrintController whose start of page is handed
    /// to the hook that TicketBLL sets in OnStartPage. The printer page is started as usual, and
    /// each page draws on the Graphics that the hook returns.
    /// </summary>
    public class TicketPrintController : TicketPrintControllerBase
    {
        public new Func<PrintDocument, PrintPageEventArgs, Graphics> OnStartPage
        {
            get { return startPage; }
            set { startPage = value; }
        }
    }

    public class TicketPrintControllerBase : StandardPrintController
    {
        protected Func<PrintDocument, PrintPageEventArgs, Graphics> startPage;

        public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
        {
            Graphics graphics = base.OnStartPage(document, e);
            return startPage == null ? graphics : startPage(document, e);
        }
    }

    public static class PrintPageEventArgsExtensions
    {
        /// <summary>
        /// Gives the page the settings passed in (the document's default page settings).
        /// </summary>
        public static void SetGraphics(this PrintPageEventArgs e, PageSettings pageSettings)
        {
            e.PageSettings.Landscape = pageSettings.Landscape;
            e.PageSettings.Margins = pageSettings.Margins;
            e.PageSettings.PaperSize = pageSettings.PaperSize;
            e.PageSettings.PaperSource = pageSettings.PaperSource;
            e.PageSettings.PrinterResolution = pageSettings.PrinterResolution;
            e.PageSettings.Color = pageSettings.Color;
        }
    }
}
