/*
 * Builds a landscape A4 DevExpress report that prints one table row per record of the Entity.Log
 * type supplied through an object data source. The constructor runs InitializeComponent once,
 * which creates every band, control, parameter and style and then configures them, using the
 * static Setup helpers for repeated property sets. The page header shows the DataIN, DataFN, Tipo
 * and Tela parameter values next to fixed captions. A caption table repeats at the top of each
 * page, and the footer carries page numbering.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Data.Filtering;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace MibeVio.Configuracoes {
    public class RelLog : DevExpress.XtraReports.UI.XtraReport {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRTable xrTable2;
        private XRTableRow xrTableRow4;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell12;
        private XRTableCell xrTableCell14;
        private XRTableCell xrTableCell16;
        private XRTableCell xrTableCell18;
        private XRTableCell xrTableCell22;
        private XRTableCell xrTableCell28;
        /// <summary>
        /// Typed on Entity.Log, so names in the cell expressions such as [Data] or [Versao] must
        /// match members of that type.
        /// </summary>
        private ObjectDataSource objectDataSource1;
        private PageHeaderBand pageHeaderBand1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRTableCell xrTableCell3;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private PageFooterBand pageFooterBand1;
        private XRLabel xrLabel1;
        private XRControlStyle Title;
        private XRControlStyle FieldCaption;
        private XRControlStyle PageInfo;
        private XRControlStyle DataField;
        private XRLabel xrLabel2;
        /// <summary>
        /// DataIN, DataFN, Tipo and Tela are created with Visible false, so they are never prompted
        /// for; whatever value they hold is printed through the "?Name" header expressions.
        /// </summary>
        private Parameter DataIN;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private Parameter DataFN;
        private XRTableCell xrTableCell30;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private Parameter Tipo;
        private Parameter Tela;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLine xrLine3;
        private XRPageInfo xrPageInfo1;
        private GroupHeaderBand GroupHeader1;
        private XRTable xrTable3;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell20;
        private XRTableCell xrTableCell23;
        private XRTableCell xrTableCell24;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell26;
        private XRTableCell xrTableCell27;
        private XRTableCell xrTableCell31;
        private XRTableCell xrTableCell32;
        private XRTableCell xrTableCell33;
        /// <summary>
        /// Named as EvenStyleName on the detail band, table and cells, so even rows get the pale
        /// background.
        /// </summary>
        private XRControlStyle xrControlStyle1;
        private XRLabel xrLabel10;
        private XRPageInfo xrPageInfo3;
        /// <summary>
        /// Container that owns objectDataSource1; Dispose releases it through this field.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RelLog() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns a new Font on every call, so no two controls share one instance.
        /// </summary>
        private static Font RegularFont() {
            return new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        }

        private static Font BoldFont() {
            return new Font("Segoe UI", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        }

        /// <summary>
        /// Binds Text to the expression at BeforePrint. CanGrow and Multiline are only written when
        /// the flag differs from the control default. Weight is relative within the row: the nine
        /// data weights sum to about 198.23, so Descricao at 68.99 takes about 34.8% of 1092,
        /// roughly 380 units.
        /// </summary>
        private static void SetupDataCell(XRTableCell cell, string name, string expression, bool canGrow, bool multiline, bool useDataFieldStyle, double weight) {
            if (!canGrow) {
                cell.CanGrow = false;
            }
            cell.EvenStyleName = "xrControlStyle1";
            cell.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", expression)});
            cell.Font = RegularFont();
            if (multiline) {
                cell.Multiline = true;
            }
            cell.Name = name;
            cell.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            if (useDataFieldStyle) {
                cell.StyleName = "DataField";
            }
            // Turning off style priority lets the cell's own Segoe UI font win over the Arial 10
            // of the DataField style.
            cell.StylePriority.UseFont = false;
            cell.StylePriority.UsePadding = false;
            cell.Weight = weight;
        }

        /// <summary>
        /// Caption weights use a different scale, summing to about 10.92. Descrição at 3.80 is also
        /// about 34.8%, so each caption sits over its data column.
        /// </summary>
        private static void SetupCaptionCell(XRTableCell cell, string name, string text, double weight) {
            cell.Multiline = true;
            cell.Name = name;
            cell.Text = text;
            cell.Weight = weight;
        }

        /// <summary>
        /// Sets a cell's text to its own name with unit weight.
        /// </summary>
        private static void SetupPlainCell(XRTableCell cell, string name) {
            cell.Name = name;
            cell.Text = name;
            cell.Weight = 1D;
        }

        /// <summary>
        /// Grey bold caption box, always 20 high, placed at absolute header coordinates.
        /// </summary>
        private static void SetupHeaderCaption(XRLabel label, string name, string text, float x, float y, float width) {
            label.BackColor = Color.Gainsboro;
            label.Font = BoldFont();
            label.LocationFloat = new DevExpress.Utils.PointFloat(x, y);
            label.Name = name;
            label.Padding = new PaddingInfo(2, 2, 2, 2, 100F);
            label.SizeF = new SizeF(width, 20F);
            label.StylePriority.UseBackColor = false;
            label.StylePriority.UseFont = false;
            label.StylePriority.UsePadding = false;
            label.Text = text;
        }

        /// <summary>
        /// Header value label whose Text comes from the given expression at BeforePrint; a literal
        /// Text set afterwards is replaced when the binding runs.
        /// </summary>
        private static void SetupHeaderValue(XRLabel label, string name, string expression, float x, float y, float width, float height) {
            label.ExpressionBindings.AddRange(new ExpressionBinding[] {
                new ExpressionBinding("BeforePrint", "Text", expression)});
            label.Font = RegularFont();
            label.LocationFloat = new DevExpress.Utils.PointFloat(x, y);
            label.Name = name;
            label.Padding = new PaddingInfo(2, 2, 2, 2, 100F);
            label.SizeF = new SizeF(width, height);
            label.StylePriority.UseFont = false;
            label.StylePriority.UsePadding = false;
        }

        /// <summary>
        /// Applies the fields shared by the named sheet styles: transparent background and 1-wide
        /// black borders, limited to the given sides.
        /// </summary>
        private static void SetupStyle(XRControlStyle style, string name, BorderSide borders, Font font, Color foreColor) {
            style.BackColor = Color.Transparent;
            style.BorderColor = Color.Black;
            style.Borders = borders;
            style.BorderWidth = 1F;
            style.Font = font;
            style.ForeColor = foreColor;
            style.Name = name;
        }

        /// <summary>
        /// BeginInit/EndInit bracket all configuration so the tables, data source and report apply
        /// changes together. Page size 1169 by 827 with left and right margins 38 and 39 leaves
        /// 1092, the width given to the line and both tables.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DetailBand();
            this.xrTable2 = new XRTable();
            this.xrTableRow4 = new XRTableRow();
            this.xrTableCell30 = new XRTableCell();
            this.xrTableCell8 = new XRTableCell();
            this.xrTableCell10 = new XRTableCell();
            this.xrTableCell12 = new XRTableCell();
            this.xrTableCell14 = new XRTableCell();
            this.xrTableCell16 = new XRTableCell();
            this.xrTableCell18 = new XRTableCell();
            this.xrTableCell22 = new XRTableCell();
            this.xrTableCell28 = new XRTableCell();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.objectDataSource1 = new ObjectDataSource(this.components);
            this.pageHeaderBand1 = new PageHeaderBand();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrLine3 = new XRLine();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrTableCell3 = new XRTableCell();
            this.xrTableRow2 = new XRTableRow();
            this.xrTableCell4 = new XRTableCell();
            this.xrTableCell5 = new XRTableCell();
            this.xrTableCell6 = new XRTableCell();
            this.pageFooterBand1 = new PageFooterBand();
            this.xrLabel10 = new XRLabel();
            this.xrPageInfo3 = new XRPageInfo();
            this.Tela = new Parameter();
            this.Tipo = new Parameter();
            this.DataFN = new Parameter();
            this.DataIN = new Parameter();
            this.Title = new XRControlStyle();
            this.FieldCaption = new XRControlStyle();
            this.PageInfo = new XRControlStyle();
            this.DataField = new XRControlStyle();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrTable3 = new XRTable();
            this.xrTableRow5 = new XRTableRow();
            this.xrTableCell20 = new XRTableCell();
            this.xrTableCell23 = new XRTableCell();
            this.xrTableCell24 = new XRTableCell();
            this.xrTableCell25 = new XRTableCell();
            this.xrTableCell26 = new XRTableCell();
            this.xrTableCell27 = new XRTableCell();
            this.xrTableCell31 = new XRTableCell();
            this.xrTableCell32 = new XRTableCell();
            this.xrTableCell33 = new XRTableCell();
            this.xrControlStyle1 = new XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            //
            // Detail
            //
            this.Detail.Controls.AddRange(new XRControl[] { this.xrTable2 });
            this.Detail.EvenStyleName = "xrControlStyle1";
            this.Detail.HeightF = 15F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            //
            // xrTable2
            //
            this.xrTable2.AnchorHorizontal = HorizontalAnchorStyles.Both;
            this.xrTable2.AnchorVertical = VerticalAnchorStyles.Top;
            this.xrTable2.EvenStyleName = "xrControlStyle1";
            this.xrTable2.Font = RegularFont();
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new XRTableRow[] { this.xrTableRow4 });
            this.xrTable2.SizeF = new SizeF(1092F, 15F);
            this.xrTable2.StylePriority.UseFont = false;
            //
            // xrTableRow4
            //
            this.xrTableRow4.Cells.AddRange(new XRTableCell[] {
                this.xrTableCell30,
                this.xrTableCell8,
                this.xrTableCell10,
                this.xrTableCell12,
                this.xrTableCell14,
                this.xrTableCell16,
                this.xrTableCell18,
                this.xrTableCell22,
                this.xrTableCell28});
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.Weight = 1D;
            //
            // data cells
            //
            SetupDataCell(this.xrTableCell30, "xrTableCell30", "[Filial]", true, false, false, 11.725271249125928D);
            SetupDataCell(this.xrTableCell8, "xrTableCell8", "[Data]", false, false, true, 17.36990929416167D);
            this.xrTableCell8.TextFormatString = "{0:dd/MM/yyyy}";
            SetupDataCell(this.xrTableCell10, "xrTableCell10", "[Hora]", false, false, true, 14.917339172656064D);
            SetupDataCell(this.xrTableCell12, "xrTableCell12", "[Funcionario]", false, false, true, 11.575229752053803D);
            SetupDataCell(this.xrTableCell14, "xrTableCell14", "[Tipo]", false, false, true, 14.430014104076129D);
            SetupDataCell(this.xrTableCell16, "xrTableCell16", "[Tela]", true, false, true, 29.663673769975354D);
            SetupDataCell(this.xrTableCell18, "xrTableCell18", "[Descricao]", true, true, true, 68.99007259149931D);
            SetupDataCell(this.xrTableCell22, "xrTableCell22", "[Computador]", false, true, true, 19.3159445386612D);
            SetupDataCell(this.xrTableCell28, "xrTableCell28", "[Versao]", false, false, true, 10.2467195467363D);
            this.xrTableCell28.Text = "xrTableCell28";
            //
            // TopMargin
            //
            this.TopMargin.HeightF = 24F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // BottomMargin
            //
            this.BottomMargin.HeightF = 30F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // objectDataSource1
            //
            this.objectDataSource1.DataSource = typeof(Entity.Log);
            this.objectDataSource1.Name = "objectDataSource1";
            //
            // pageHeaderBand1
            //
            this.pageHeaderBand1.Controls.AddRange(new XRControl[] {
                this.xrPageInfo1,
                this.xrLine3,
                this.xrLabel9,
                this.xrLabel8,
                this.xrLabel7,
                this.xrLabel6,
                this.xrLabel5,
                this.xrLabel4,
                this.xrLabel3,
                this.xrLabel2,
                this.xrLabel1});
            this.pageHeaderBand1.HeightF = 86.41669F;
            this.pageHeaderBand1.Name = "pageHeaderBand1";
            //
            // xrPageInfo1
            //
            this.xrPageInfo1.Font = new Font("Segoe UI Light", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(887.5729F, 20F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new SizeF(204.427F, 20F);
            this.xrPageInfo1.StyleName = "PageInfo";
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UsePadding = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = TextAlignment.MiddleRight;
            this.xrPageInfo1.TextFormatString = "{0:d\' de \'MMMM\' de \'yyyy HH:mm:ss}";
            //
            // xrLine3
            //
            this.xrLine3.BorderWidth = 1F;
            this.xrLine3.ForeColor = Color.CornflowerBlue;
            this.xrLine3.LineWidth = 2F;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new SizeF(1092F, 2.083334F);
            this.xrLine3.StylePriority.UseBorderWidth = false;
            this.xrLine3.StylePriority.UseForeColor = false;
            //
            // header labels
            //
            SetupHeaderValue(this.xrLabel9, "xrLabel9", "?Tela", 191.0039F, 44.24998F, 339.5834F, 19.54172F);
            this.xrLabel9.Text = "xrLabel9";
            SetupHeaderValue(this.xrLabel8, "xrLabel8", "?Tipo", 32.29165F, 43.79168F, 127.9831F, 20.00001F);
            this.xrLabel8.Text = "xrLabel8";
            SetupHeaderCaption(this.xrLabel7, "xrLabel7", "Tela:", 160.2748F, 43.79168F, 30.72916F);
            SetupHeaderCaption(this.xrLabel6, "xrLabel6", "Tipo:", 0F, 43.79168F, 32.29166F);
            SetupHeaderValue(this.xrLabel5, "xrLabel5", "?DataFN", 191.0039F, 64.24999F, 100F, 20.00001F);
            SetupHeaderCaption(this.xrLabel4, "xrLabel4", "até:", 160.2748F, 63.79169F, 30.72916F);
            SetupHeaderCaption(this.xrLabel3, "xrLabel3", "De:", 0F, 63.79169F, 32.29166F);
            SetupHeaderValue(this.xrLabel2, "xrLabel2", "?DataIN", 32.29165F, 63.79169F, 127.9831F, 20.00001F);
            this.xrLabel2.Text = "xrLabel2";
            //
            // xrLabel1
            //
            this.xrLabel1.Font = new Font("Segoe UI Light", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.ForeColor = Color.SteelBlue;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLabel1.SizeF = new SizeF(887.5729F, 40F);
            this.xrLabel1.StyleName = "Title";
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.Text = "Relatório Log";
            //
            // xrTableRow1
            //
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
                this.xrTableCell1,
                this.xrTableCell2,
                this.xrTableCell3});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1D;
            SetupPlainCell(this.xrTableCell1, "xrTableCell1");
            SetupPlainCell(this.xrTableCell2, "xrTableCell2");
            SetupPlainCell(this.xrTableCell3, "xrTableCell3");
            //
            // xrTableRow2
            //
            this.xrTableRow2.Cells.AddRange(new XRTableCell[] {
                this.xrTableCell4,
                this.xrTableCell5,
                this.xrTableCell6});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1D;
            SetupPlainCell(this.xrTableCell4, "xrTableCell4");
            SetupPlainCell(this.xrTableCell5, "xrTableCell5");
            SetupPlainCell(this.xrTableCell6, "xrTableCell6");
            //
            // pageFooterBand1
            //
            this.pageFooterBand1.Controls.AddRange(new XRControl[] {
                this.xrLabel10,
                this.xrPageInfo3});
            this.pageFooterBand1.HeightF = 20F;
            this.pageFooterBand1.Name = "pageFooterBand1";
            //
            // xrLabel10
            //
            this.xrLabel10.Font = RegularFont();
            this.xrLabel10.ForeColor = Color.Gray;
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(2, 2, 2, 2, 100F);
            this.xrLabel10.SizeF = new SizeF(140.62F, 20F);
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseForeColor = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "https://software-vendor.example";
            this.xrLabel10.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrPageInfo3
            //
            this.xrPageInfo3.Font = RegularFont();
            this.xrPageInfo3.ForeColor = Color.Gray;
            this.xrPageInfo3.LocationFloat = new DevExpress.Utils.PointFloat(968.58F, 0F);
            this.xrPageInfo3.Name = "xrPageInfo3";
            this.xrPageInfo3.Padding = new PaddingInfo(2, 2, 2, 2, 100F);
            this.xrPageInfo3.SizeF = new SizeF(123.42F, 20F);
            this.xrPageInfo3.StylePriority.UseFont = false;
            this.xrPageInfo3.StylePriority.UseForeColor = false;
            this.xrPageInfo3.StylePriority.UsePadding = false;
            this.xrPageInfo3.StylePriority.UseTextAlignment = false;
            this.xrPageInfo3.TextAlignment = TextAlignment.MiddleRight;
            this.xrPageInfo3.TextFormatString = "Página {0} de {1}";
            //
            // parameters
            //
            this.Tela.Name = "Tela";
            this.Tela.Visible = false;
            this.Tipo.Name = "Tipo";
            this.Tipo.Visible = false;
            this.DataFN.Name = "DataFN";
            this.DataFN.Visible = false;
            this.DataIN.Name = "DataIN";
            this.DataIN.Visible = false;
            //
            // styles
            //
            SetupStyle(this.Title, "Title", BorderSide.None, new Font("Tahoma", 24F, FontStyle.Bold), Color.Teal);
            SetupStyle(this.FieldCaption, "FieldCaption", BorderSide.Bottom, new Font("Arial", 10F, FontStyle.Bold), Color.Black);
            SetupStyle(this.PageInfo, "PageInfo", BorderSide.None, new Font("Arial", 9F), Color.Black);
            SetupStyle(this.DataField, "DataField", BorderSide.None, new Font("Arial", 10F), Color.Black);
            this.DataField.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            //
            // GroupHeader1
            //
            this.GroupHeader1.Controls.AddRange(new XRControl[] { this.xrTable3 });
            this.GroupHeader1.HeightF = 20F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            //
            // xrTable3
            //
            this.xrTable3.BackColor = Color.Gainsboro;
            this.xrTable3.Borders = BorderSide.Bottom;
            this.xrTable3.Font = BoldFont();
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new PaddingInfo(2, 2, 2, 2, 100F);
            this.xrTable3.Rows.AddRange(new XRTableRow[] { this.xrTableRow5 });
            this.xrTable3.SizeF = new SizeF(1092F, 20F);
            this.xrTable3.StylePriority.UseBackColor = false;
            this.xrTable3.StylePriority.UseBorders = false;
            this.xrTable3.StylePriority.UseFont = false;
            this.xrTable3.StylePriority.UsePadding = false;
            //
            // xrTableRow5
            //
            this.xrTableRow5.Cells.AddRange(new XRTableCell[] {
                this.xrTableCell20,
                this.xrTableCell23,
                this.xrTableCell24,
                this.xrTableCell25,
                this.xrTableCell26,
                this.xrTableCell27,
                this.xrTableCell31,
                this.xrTableCell32,
                this.xrTableCell33});
            this.xrTableRow5.Name = "xrTableRow5";
            this.xrTableRow5.Weight = 1D;
            SetupCaptionCell(this.xrTableCell20, "xrTableCell20", "Filial", 0.5908943939208986D);
            SetupCaptionCell(this.xrTableCell23, "xrTableCell23", "Data", 0.8753556823730468D);
            SetupCaptionCell(this.xrTableCell24, "xrTableCell24", "Hora", 0.751758499145508D);
            SetupCaptionCell(this.xrTableCell25, "xrTableCell25", "Func.", 0.84411865234375D);
            SetupCaptionCell(this.xrTableCell26, "xrTableCell26", "Tipo", 0.7948965454101559D);
            SetupCaptionCell(this.xrTableCell27, "xrTableCell27", "Tela", 1.6340650939941406D);
            SetupCaptionCell(this.xrTableCell31, "xrTableCell31", "Descrição", 3.80041259765625D);
            SetupCaptionCell(this.xrTableCell32, "xrTableCell32", "Computador", 1.064046630859375D);
            SetupCaptionCell(this.xrTableCell33, "xrTableCell33", "Versão", 0.5644519042968751D);
            //
            // xrControlStyle1
            //
            this.xrControlStyle1.BackColor = Color.FromArgb(247, 248, 250);
            this.xrControlStyle1.Name = "xrControlStyle1";
            this.xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            //
            // RelLog
            //
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin,
                this.pageHeaderBand1,
                this.pageFooterBand1,
                this.GroupHeader1});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { this.objectDataSource1 });
            this.DataSource = this.objectDataSource1;
            this.Landscape = true;
            this.Margins = new Margins(38, 39, 24, 30);
            this.PageHeight = 827;
            this.PageWidth = 1169;
            this.PaperKind = PaperKind.A4;
            this.Parameters.AddRange(new Parameter[] {
                this.DataIN,
                this.DataFN,
                this.Tipo,
                this.Tela});
            this.StyleSheet.AddRange(new XRControlStyle[] {
                this.Title,
                this.FieldCaption,
                this.PageInfo,
                this.DataField,
                this.xrControlStyle1});
            this.Version = "20.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
