// Stand-in for DevExpress WPF v21.1 charts (DevExpress is not served by any registry): the chart keeps its diagram
// and series with their data members, and draws nothing.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Charts
{
    public enum ScaleType { Auto, DateTime, TimeSpan }

    public class ChartElement : FrameworkElement
    {
    }

    public class Series : ChartElement
    {
        public static readonly DependencyProperty LabelsVisibilityProperty = Dp.Reg<Series, bool>(nameof(LabelsVisibility));
        public bool LabelsVisibility { get => (bool)GetValue(LabelsVisibilityProperty); set => SetValue(LabelsVisibilityProperty, value); }

        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public string DisplayName { get; set; }
    }

    public class BarSideBySideSeries2D : Series
    {
    }

    public class LineSeries2D : Series
    {
        public bool? MarkerVisible { get; set; }
    }

    public class PieTotalLabel : ChartElement
    {
    }

    public class PieSeries2D : PieSeries
    {
        public double HoleRadiusPercent { get; set; }
        public double Rotation { get; set; }
        public PieTotalLabel TotalLabel { get; set; }
    }

    public class Pane : ChartElement
    {
    }

    [ContentProperty(nameof(Series))]
    public class Diagram : ChartElement
    {
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
    }

    public class XYDiagram2D : Diagram
    {
        public Pane DefaultPane { get; set; } = new Pane();
    }

    public class SimpleDiagram2D : Diagram
    {
    }

    /// <summary>Pie series settings attached to their points.</summary>
    public class PieSeries : Series
    {
        public static readonly DependencyProperty ExplodedDistanceProperty = Dp.Attached<PieSeries, double>("ExplodedDistance");
        public static double GetExplodedDistance(SeriesPoint point) => (double)point.GetValue(ExplodedDistanceProperty);
    }

    public class SeriesPoint : DependencyObject
    {
    }

    public class ChartHitInfo
    {
        public ChartHitInfo(SeriesPoint seriesPoint) { SeriesPoint = seriesPoint; }
        public SeriesPoint SeriesPoint { get; }
    }

    [ContentProperty(nameof(Diagram))]
    public class ChartControl : Control
    {
        public Diagram Diagram { get; set; }

        /// <summary>What lies at a point of the chart; the stand-in draws no series, so no point is hit.</summary>
        public ChartHitInfo CalcHitInfo(Point point) => new ChartHitInfo(null);

        /// <summary>
        /// Setting DataSource creates no series points in this stub; in DevExpress each series
        /// builds its points from the source through its ArgumentDataMember and ValueDataMember.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = Dp.Reg<ChartControl, object>(nameof(DataSource));
        public object DataSource { get => GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
    }
}
