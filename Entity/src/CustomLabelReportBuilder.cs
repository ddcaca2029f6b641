using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;

namespace Entity
{
    /// <summary>
    /// Builds the blank label report that a new label layout starts from (EtiquetaReportBLL.callDefaultReport).
    /// </summary>
    public class CustomLabelReportBuilder
    {
        /// <summary>
        /// A page of the sheet's size and margins whose detail band is one label pitch high and
        /// holds the label's area, where the layout's fields go.
        /// </summary>
        public XtraReport GenerateLabelReport(CustomLabelReportModel model)
        {
            var report = new XtraReport
            {
                PaperKind = PaperKind.Custom,
                PageWidth = model.PaperWidth,
                PageHeight = model.PaperHeight,
                Margins = new Margins(model.LeftMargin, model.RightMargin, model.TopMargin, model.BottomMargin)
            };

            var detail = new DetailBand { Name = "Detail", HeightF = model.VerticalPitch };
            detail.Controls.Add(new XRPanel { Name = "Etiqueta", SizeF = new SizeF(model.LabelWidth, model.LabelHeight) });

            report.Bands.Add(new TopMarginBand { Name = "TopMargin", HeightF = model.TopMargin });
            report.Bands.Add(detail);
            report.Bands.Add(new BottomMarginBand { Name = "BottomMargin", HeightF = model.BottomMargin });
            return report;
        }
    }
}
