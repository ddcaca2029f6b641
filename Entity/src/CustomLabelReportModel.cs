using System.Drawing;

namespace Entity
{
    /// <summary>
    /// Geometry of a sheet of labels: the label size, the sheet size and margins, and the pitch
    /// (label plus gap) from one label to the next, in MeasurementUnit.
    /// </summary>
    public class CustomLabelReportModel
    {
        public int LabelHeight { get; set; }
        public int LabelWidth { get; set; }
        public int TopMargin { get; set; }
        public int BottomMargin { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int VerticalPitch { get; set; }
        public int HorizontalPitch { get; set; }
        public GraphicsUnit MeasurementUnit { get; set; }
        public int PaperHeight { get; set; }
        public int PaperWidth { get; set; }
    }
}
