// Stand-in for DevExpress XtraReports v21.1 (DevExpress is not served by any registry): report, band and control
// classes that hold their layout, data source and parameters. Documents are not rendered: a report "prints"
// nothing, and its layout is saved and loaded as plain XML of its controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public enum XRColumnSortOrder { None, Ascending, Descending }

    public enum SummaryRunning { None, Group, Page, Report }

    public enum SummaryFunc { Sum, Count, Min, Max, Percentage, Custom }

    public enum FieldType { None, String, DateTime, TimeSpan, Char, Boolean, Byte, Int16, Int32, Int64, Float, Double, Decimal, Guid }

    [Flags]
    public enum HorizontalAnchorStyles { None = 0, Left = 1, Right = 2, Both = 3 }

    [Flags]
    public enum VerticalAnchorStyles { None = 0, Top = 1, Bottom = 2, Both = 3 }

    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName; FormatString = formatString;
        }
        public XRBinding(Parameter parameter, string propertyName, string formatString) : this(propertyName, parameter, null, formatString) { }
        public string PropertyName { get; }
        public string FormatString { get; set; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        public void AddRange(XRBinding[] bindings) { foreach (XRBinding b in bindings) Add(b); }
        public XRBinding this[string propertyName] { get { foreach (XRBinding b in this) if (b.PropertyName == propertyName) return b; return null; } }
    }

    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBorderDashStyle { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseBackColor { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
    }

    public class XRControlCollection : Collection<XRControl>
    {
        readonly XRControl owner;
        public XRControlCollection(XRControl owner) { this.owner = owner; }
        public void AddRange(XRControl[] controls) { foreach (XRControl c in controls) Add(c); }

        protected override void InsertItem(int index, XRControl item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }
    }

    public class ExpressionBinding
    {
        public ExpressionBinding(string propertyName, string expression) : this("BeforePrint", propertyName, expression) { }
        public ExpressionBinding(string eventName, string propertyName, string expression) { EventName = eventName; PropertyName = propertyName; Expression = expression; }
        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }

    public class ExpressionBindingCollection : Collection<ExpressionBinding>
    {
        public void AddRange(ExpressionBinding[] bindings) { foreach (ExpressionBinding b in bindings) Add(b); }
    }

    public class XRSummary
    {
        public SummaryRunning Running { get; set; }
        public SummaryFunc Func { get; set; }
        public string FormatString { get; set; }
    }

    /// <summary>A report element: keeps its look, position, children and bindings.</summary>
    [DesignerCategory("Code")]
    public class XRControl : Component
    {
        public XRControl() { Controls = new XRControlCollection(this); }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public float HeightF { get => SizeF.Height; set => SizeF = new SizeF(SizeF.Width, value); }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public BorderDashStyle BorderDashStyle { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool Multiline { get; set; }
        public bool Visible { get; set; } = true;
        public string StyleName { get; set; }
        public string TextFormatString { get; set; }
        public PaddingInfo SnapLinePadding { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRControlCollection Controls { get; }
        public ExpressionBindingCollection ExpressionBindings { get; } = new ExpressionBindingCollection();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public string EvenStyleName { get; set; }
        public HorizontalAnchorStyles AnchorHorizontal { get; set; }
        public VerticalAnchorStyles AnchorVertical { get; set; }
        public int Width { get => (int)SizeF.Width; set => SizeF = new SizeF(value, SizeF.Height); }
        public int Height { get => (int)SizeF.Height; set => SizeF = new SizeF(SizeF.Width, value); }
        public Point Location { get => new Point((int)LocationFloat.X, (int)LocationFloat.Y); set => LocationFloat = new PointFloat(value.X, value.Y); }
        public Size Size { get => new Size((int)SizeF.Width, (int)SizeF.Height); set => SizeF = new SizeF(value.Width, value.Height); }
        public int Bottom => (int)(LocationFloat.Y + SizeF.Height);
        public Collection<FormattingRule> FormattingRules { get; } = new Collection<FormattingRule>();
        public XRControl Parent { get; internal set; }

        public event PrintEventHandler BeforePrint;
        public event EventHandler AfterPrint;

        protected void OnBeforePrint(PrintEventArgs e) => BeforePrint?.Invoke(this, e);
        protected void OnAfterPrint(EventArgs e) => AfterPrint?.Invoke(this, e);

        /// <summary>Raises BeforePrint for this control and its children, then AfterPrint, as a print run does.</summary>
        internal void RunPrintEvents()
        {
            var e = new PrintEventArgs();
            OnBeforePrint(e);
            if (e.Cancel) return;
            foreach (XRControl child in Controls) child.RunPrintEvents();
            OnAfterPrint(EventArgs.Empty);
        }
    }

    public class XRLabel : XRControl
    {
        public XRSummary Summary { get; set; } = new XRSummary();
    }

    public class XRPanel : XRControl
    {
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1d;
    }

    public class XRTableCellCollection : Collection<XRTableCell>
    {
        public void AddRange(XRTableCell[] cells) { foreach (XRTableCell c in cells) Add(c); }
    }

    public class XRTableRow : XRControl
    {
        public XRTableCellCollection Cells { get; } = new XRTableCellCollection();
        public double Weight { get; set; } = 1d;
    }

    public class XRTableRowCollection : Collection<XRTableRow>
    {
        public void AddRange(XRTableRow[] rows) { foreach (XRTableRow r in rows) Add(r); }
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTableRowCollection Rows { get; } = new XRTableRowCollection();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XRPageInfo : XRLabel
    {
        public PageInfo PageInfo { get; set; }
    }

    public class XRLine : XRControl
    {
        public float LineWidth { get; set; } = 1f;
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class XRBarCode : XRControl
    {
        public DevExpress.XtraPrinting.BarCode.BarCodeGeneratorBase Symbology { get; set; }
        public bool ShowText { get; set; } = true;
        public bool AutoModule { get; set; }

        /// <summary>The bar code as an image of the control's size; the stand-in draws no bars, so it is blank.</summary>
        public Image ToImage() => new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
    }

    public class XRControlStyle : XRControl
    {
    }

    public class XRControlStyleSheet : Collection<XRControlStyle>
    {
        public void AddRange(XRControlStyle[] styles) { foreach (XRControlStyle s in styles) Add(s); }
        public XRControlStyle this[string name] { get { foreach (XRControlStyle s in this) if (s.Name == name) return s; return null; } }
    }

    public class GroupField
    {
        public GroupField() { }
        public GroupField(string fieldName) : this(fieldName, XRColumnSortOrder.Ascending) { }
        public GroupField(string fieldName, XRColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public XRColumnSortOrder SortOrder { get; set; }
    }

    /// <summary>The report's components (its data sources).</summary>
    public class ComponentCollection : Collection<IComponent>
    {
        public void AddRange(IComponent[] components) { foreach (IComponent c in components) Add(c); }
    }

    /// <summary>The report's formatting rules, which its controls name.</summary>
    public class FormattingRuleCollection : Collection<FormattingRule>
    {
        public void AddRange(FormattingRule[] rules) { foreach (FormattingRule r in rules) Add(r); }
    }

    public class GroupFieldCollection : Collection<GroupField>
    {
        public void AddRange(GroupField[] fields) { foreach (GroupField f in fields) Add(f); }
    }

    public class CalculatedField : Component
    {
        public string Name { get; set; }
        public string Expression { get; set; }
        public FieldType FieldType { get; set; }
        public string DataMember { get; set; }
    }

    public class CalculatedFieldCollection : Collection<CalculatedField>
    {
        public void AddRange(CalculatedField[] fields) { foreach (CalculatedField f in fields) Add(f); }
    }

    public class Formatting
    {
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
        public Color BackColor { get; set; }
    }

    public class FormattingRule : Component
    {
        public string Name { get; set; }
        public string Condition { get; set; }
        public Formatting Formatting { get; } = new Formatting();
    }

    // ---- bands ----

    public class Band : XRControl
    {
    }

    public class DetailBand : Band
    {
        public GroupFieldCollection SortFields { get; } = new GroupFieldCollection();
        public bool FillEmptySpace { get; set; }
    }

    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band { }

    public class GroupHeaderBand : Band
    {
        public bool RepeatEveryPage { get; set; }
        public GroupFieldCollection GroupFields { get; } = new GroupFieldCollection();
        public int Level { get; set; }
    }

    public class GroupFooterBand : Band
    {
    }

    public class BandCollection : Collection<Band>
    {
        readonly XtraReport owner;
        public BandCollection(XtraReport owner) { this.owner = owner; }
        public void AddRange(Band[] bands) { foreach (Band b in bands) Add(b); }

        protected override void InsertItem(int index, Band item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }
    }

    // ---- the report ----

    public class Page
    {
        public DevExpress.XtraPrinting.Drawing.Watermark Watermark { get; private set; }
        public void AssignWatermark(DevExpress.XtraPrinting.Drawing.Watermark watermark) { Watermark = watermark; }
    }

    /// <summary>A report: bands of controls over a data source. CreateDocument runs the print events and makes one
    /// page per data row (one page when there is no list); nothing is drawn.</summary>
    public class XtraReport : Band, ISupportInitialize
    {
        public XtraReport() { Bands = new BandCollection(this); }

        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public int PageHeight { get; set; } = 1100;
        public int PageWidth { get; set; } = 850;
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public bool Landscape { get; set; }
        public string Version { get; set; }
        public bool ShowPrintMarginsWarning { get; set; } = true;
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public CalculatedFieldCollection CalculatedFields { get; } = new CalculatedFieldCollection();
        public XRControlStyleSheet StyleSheet { get; } = new XRControlStyleSheet();
        public ComponentCollection ComponentStorage { get; } = new ComponentCollection();
        public FormattingRuleCollection FormattingRuleSheet { get; } = new FormattingRuleCollection();
        public List<Page> Pages { get; } = new List<Page>();

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The rows the report runs over.</summary>
        internal IList GetDataRows()
        {
            object source = DataSource;
            if (source is IListSource ls) source = ls.GetList();
            if (source is IList list) return list;
            var rows = new List<object>();
            if (source is IEnumerable en) foreach (object o in en) rows.Add(o);
            else if (source != null) rows.Add(source);
            return rows;
        }

        object currentRow;

        /// <summary>Runs the print events: the detail band once for each data row (GetCurrentColumnValue reads that row), the
        /// other bands once; makes one page per row (one page when there are no rows).</summary>
        public void CreateDocument()
        {
            Pages.Clear();
            OnBeforePrint(new PrintEventArgs());
            IList rows = GetDataRows();
            foreach (Band band in Bands)
            {
                if (band is DetailBand)
                    foreach (object row in rows) { currentRow = row; band.RunPrintEvents(); }
                else
                    band.RunPrintEvents();
            }
            currentRow = null;
            for (int i = 0; i < Math.Max(1, rows.Count); i++) Pages.Add(new Page());
            OnAfterPrint(EventArgs.Empty);
        }

        /// <summary>The value of a field (a property path such as "Produto.Nome") of the row being printed.</summary>
        public object GetCurrentColumnValue(string columnName)
        {
            object value = currentRow;
            foreach (string part in (columnName ?? string.Empty).Split('.'))
            {
                if (value == null) return null;
                PropertyDescriptor p = TypeDescriptor.GetProperties(value).Find(part, false);
                if (p == null) return null;
                value = p.GetValue(value);
            }
            return value;
        }

        public void CreateDocument(bool buildPagesInBackground) => CreateDocument();

        /// <summary>Writes the report's layout (its bands and controls) as XML.</summary>
        public void SaveLayout(Stream stream) => ReportLayout.Save(this, stream);

        public void SaveLayout(string fileName)
        {
            using (var f = File.Create(fileName)) SaveLayout(f);
        }

        /// <summary>Replaces the report's bands with the layout written by SaveLayout.</summary>
        public void LoadLayout(Stream stream) => ReportLayout.Load(this, stream);

        public void LoadLayout(string fileName)
        {
            using (var f = File.OpenRead(fileName)) LoadLayout(f);
        }

        public static XtraReport FromFile(string path, bool loadState)
        {
            var report = new XtraReport();
            report.LoadLayout(path);
            return report;
        }

        public void ExportToPdf(string path) { CreateDocument(); File.WriteAllBytes(path, new byte[0]); }
        public void ExportToPdf(Stream stream) { CreateDocument(); }
    }
}

namespace DevExpress.XtraReports.UI
{
    /// <summary>Prints or previews a report. The stand-in renders nothing: printing and previewing build the report's
    /// document (running its print events) and stop there.</summary>
    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(XtraReport report) { Report = report; }
        public ReportPrintTool(XtraReport report, bool createDocument) { Report = report; }

        public XtraReport Report { get; }

        public void Print() => Report.CreateDocument();
        public void Print(string printerName) => Report.CreateDocument();
        public void ShowPreviewDialog() => Report.CreateDocument();
        public void Dispose() { }
    }

    /// <summary>Opens a report in the designer; the stand-in has no designer.</summary>
    public class ReportDesignTool : IDisposable
    {
        public ReportDesignTool(XtraReport report) { }
        public void ShowRibbonDesignerDialog(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) { }
        public void Dispose() { }
    }
}

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter : Component
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; } = typeof(string);
        public object Value { get; set; }
        public bool Visible { get; set; } = true;
        public string ValueInfo { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        public void AddRange(Parameter[] parameters) { foreach (Parameter p in parameters) Add(p); }
        public Parameter this[string name] { get { foreach (Parameter p in this) if (p.Name == name) return p; return null; } }
    }
}
