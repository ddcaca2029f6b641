/*
 * Turns an already configured PrintDocument into a DevExpress report. The document is printed to
 * an in-memory preview controller, and each captured page image is placed as a picture in one
 * detail band. Paper kind and size are copied from the document's default page settings with zero
 * margins, replacing the A4 layout and bands that InitializeComponent sets up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial
{
    /// <summary>
    /// Summary description for Ticket_Report.
    /// </summary>
    public class Ticket_Report : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Designer bands; the constructor clears them after InitializeComponent and adds its own
        /// detail band.
        /// </summary>
        private DevExpress.XtraReports.UI.TopMarginBand topMarginBand1;
        private DevExpress.XtraReports.UI.DetailBand detailBand1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;

        public Ticket_Report(PrintDocument document)
        {
            InitializeComponent();

            //Handle printing programmatically
            PreviewPrintController previewPrintController = new PreviewPrintController();
            // With a PreviewPrintController, Print renders the pages into images instead of
            // sending them to a printer.
            document.PrintController = previewPrintController;
            document.Print();

            //Fit the report to its content
            this.PaperKind = document.DefaultPageSettings.PaperSize.Kind;
            this.PageHeight = document.DefaultPageSettings.PaperSize.Height;
            this.PageWidth = document.DefaultPageSettings.PaperSize.Width;
            this.Margins = new Margins(0, 0, 0, 0);
            // Removes the designer bands so only the band holding the page images remains.
            this.Bands.Clear();

            DetailBand detailband = new DetailBand();
            this.Bands.Add(detailband);
            PreviewPageInfo[] pageInfos = previewPrintController.GetPreviewPageInfo();
            int currentTop = 0;
            for (int i = 0; i < pageInfos.Length; i++)
            {
                XRPictureBox pictureBox = new XRPictureBox();
                pictureBox.Image = pageInfos[i].Image;
                pictureBox.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
                pictureBox.Location = new System.Drawing.Point(0, currentTop);
                pictureBox.Size = pageInfos[i].PhysicalSize;
                detailband.Controls.Add(pictureBox);
                // With one page the image stays at top 0; with several, each picture starts at the
                // previous picture's Bottom, so pages of heights h1 and h2 sit at tops 0 and h1.
                if (pageInfos.Length > 1)
                    currentTop = pictureBox.Bottom;
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.topMarginBand1 = new DevExpress.XtraReports.UI.TopMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // topMarginBand1
            // 
            this.topMarginBand1.HeightF = 0F;
            this.topMarginBand1.Name = "topMarginBand1";
            // 
            // detailBand1
            // 
            this.detailBand1.HeightF = 0F;
            this.detailBand1.Name = "detailBand1";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.HeightF = 0F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // Ticket_Report
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.topMarginBand1,
            this.detailBand1,
            this.bottomMarginBand1});
            this.Margins = new System.Drawing.Printing.Margins(100, 100, 0, 0);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Version = "18.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }

}
