/*
 * Builds a printable A4 commission report from a list of rows. The constructor calls
 * InitializeComponent to lay out the bands, then loads the rows for the given parameter, then
 * fills three hidden parameters that only the page header shows. The page header shows the title,
 * branch and period. Each detail row prints the date, sequence, value and commission. The page
 * footer shows "Página X de Y".
 */
using System;
using System.Drawing.Printing;
using System.Windows;
using Entity;
using Entity.Parameters.Reports.Comercial;
using Entity.Reports;
using BLL.Reports;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace MibeVio.Comercial.RelatorioUIs {
    /// <summary>
    /// Customer-grouped commission report. Rows are grouped on Cliente_Codigo, so each customer
    /// gets a header, its detail rows and a footer with group-running subtotals, and the report
    /// footer sums every row.
    /// </summary>
    public class ComissaoRelatorioUISourceCliente : XtraReport {

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRControlStyle Title;
        private XRControlStyle FieldCaption;
        private XRControlStyle PageInfo;
        private XRControlStyle DataField;
        /// <summary>
        /// Filial, DataIN and DataFN are hidden, so no parameter prompt appears. Their only values
        /// are the ones the constructor assigns.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter Filial;
        private DevExpress.XtraReports.Parameters.Parameter DataIN;
        private DevExpress.XtraReports.Parameters.Parameter DataFN;
        private XRTable xrTable2;
        private XRTableRow xrTableRow2;
        private XRTableCell xrTableCell5;
        private XRTableCell xrTableCell6;
        private XRTableCell xrTableCell9;
        private XRTableCell xrTableCell12;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel8;
        private XRLabel xrLabel1;
        private XRLabel xrLabel7;
        private XRPageInfo xrPageInfo1;
        /// <summary>
        /// This is the report's DataSource, and it has no DataSourceType set. It is created with
        /// the components container, so Dispose releases it.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private PageHeaderBand PageHeader;
        private XRLabel xrLabel12;
        private XRLine xrLine3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel11;
        private XRLabel xrLabel14;
        private XRLabel xrLabel15;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        /// <summary>
        /// Detail uses this as its EvenStyleName, so every second row gets the light grey-blue
        /// background.
        /// </summary>
        private XRControlStyle xrControlStyle1;
        private XRLabel xrLabel2;
        private XRPageInfo xrPageInfo2;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel9;
        private XRLabel xrLabel6;
        /// <summary>
        /// The subtotals here sum Valor_Final and Comissao_Final with Running=Group, so they
        /// restart for each customer. For example, customer rows of 100 and 50 give 150, and a next
        /// customer with 30 gives 30. The report footer uses Running=Report and shows 180.
        /// </summary>
        private GroupFooterBand GroupFooter1;
        /// <summary>
        /// Groups are sorted ascending by Cliente_Codigo. Rows with the same code form one block
        /// whatever their order in the list.
        /// </summary>
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel13;
        private XRLabel xrLabel10;
        private XRLabel xrLabel5;
        private XRLabel xrLabel3;
        private System.ComponentModel.IContainer components = null;

        public ComissaoRelatorioUISourceCliente(RelComissaoClienteParameter parameter) {
            InitializeComponent();
            // Rows are loaded before the parameters are set. Filial, DataIN and DataFN only feed
            // the page-header labels and never filter the data, so the list must already be
            // limited to the branch and period.
            this.fillRelatorioFromList<RelComissoesPorCliente>(RelComissoesPorClienteBLL.list(parameter));
            // The branch shows as "code - name" in the page header, so a missing Filial fails here
            // while the report is being built.
            Parameters["Filial"].Value = string.Format("{0} - {1}", parameter.ReportBase.Filial.Codigo, parameter.ReportBase.Filial.Nome);
            // DataIN and DataFN are typed DateTime and shown in dd/MM/yyyy format in the page
            // header.
            Parameters["DataIN"].Value = parameter.ReportBase.DateRange.StartDate;
            Parameters["DataFN"].Value = parameter.ReportBase.DateRange.EndDate;
        }

        protected override void Dispose(bool disposing) {
            // components is null only if InitializeComponent never ran, so this check avoids a
            // null dereference.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout totals 750 units wide, the 827 A4 width less the 38 and 39 side margins. Controls
        /// placed past that are cut off.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            Detail = new DetailBand();
            xrTable2 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell5 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            xrTableCell12 = new XRTableCell();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrLabel2 = new XRLabel();
            xrPageInfo2 = new XRPageInfo();
            xrPageInfo1 = new XRPageInfo();
            DataFN = new DevExpress.XtraReports.Parameters.Parameter();
            Filial = new DevExpress.XtraReports.Parameters.Parameter();
            DataIN = new DevExpress.XtraReports.Parameters.Parameter();
            Title = new XRControlStyle();
            FieldCaption = new XRControlStyle();
            PageInfo = new XRControlStyle();
            DataField = new XRControlStyle();
            ReportFooter = new ReportFooterBand();
            xrLabel1 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            PageHeader = new PageHeaderBand();
            xrLabel4 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLine3 = new XRLine();
            xrControlStyle1 = new XRControlStyle();
            PageFooter = new PageFooterBand();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            xrLabel9 = new XRLabel();
            xrLabel6 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel3 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrTable2 });
            Detail.EvenStyleName = "xrControlStyle1";
            Detail.HeightF = 15f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            Detail.StyleName = "DataField";
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable2
            // 
            xrTable2.Font = new System.Drawing.Font("Courier New", 10f);
            xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(20.41669f, 0f);
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new XRTableRow[] { xrTableRow2 });
            xrTable2.SizeF = new System.Drawing.SizeF(729.5833f, 15f);
            xrTable2.StylePriority.UseFont = false;
            xrTable2.StylePriority.UseTextAlignment = false;
            xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] { xrTableCell5, xrTableCell6, xrTableCell9, xrTableCell12 });
            xrTableRow2.Name = "xrTableRow2";
            xrTableRow2.Weight = 1d;
            // 
            // xrTableCell5
            // 
            xrTableCell5.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Data]") });
            xrTableCell5.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell5.StylePriority.UseFont = false;
            xrTableCell5.StylePriority.UsePadding = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableCell5.TextFormatString = "{0:dd/MM/yyyy}";
            xrTableCell5.Weight = 1.119436120317388;
            // 
            // xrTableCell6
            // 
            xrTableCell6.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Sequencia]") });
            xrTableCell6.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell6.StylePriority.UseFont = false;
            xrTableCell6.StylePriority.UsePadding = false;
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrTableCell6.Weight = 2.7241799484134903;
            // 
            // xrTableCell9
            // 
            xrTableCell9.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Valor_Final]") });
            xrTableCell9.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell9.StylePriority.UseFont = false;
            xrTableCell9.StylePriority.UsePadding = false;
            xrTableCell9.TextFormatString = "{0:#,##0.00}";
            xrTableCell9.Weight = 0.7470885571272091;
            // 
            // xrTableCell12
            // 
            xrTableCell12.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Comissao_Final]") });
            xrTableCell12.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UsePadding = false;
            xrTableCell12.TextFormatString = "{0:#,##0.00}";
            xrTableCell12.Weight = 0.7722089527988675;
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 24f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 30f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel2.ForeColor = System.Drawing.Color.Gray;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel2.SizeF = new System.Drawing.SizeF(140.625f, 19.99999f);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseForeColor = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "https://erp-vendor.example";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrPageInfo2
            // 
            xrPageInfo2.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrPageInfo2.ForeColor = System.Drawing.Color.Gray;
            xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(626.5833f, 0f);
            xrPageInfo2.Name = "xrPageInfo2";
            xrPageInfo2.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrPageInfo2.SizeF = new System.Drawing.SizeF(123.4167f, 19.99999f);
            xrPageInfo2.StylePriority.UseFont = false;
            xrPageInfo2.StylePriority.UseForeColor = false;
            xrPageInfo2.StylePriority.UsePadding = false;
            xrPageInfo2.StylePriority.UseTextAlignment = false;
            xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrPageInfo2.TextFormatString = "Página {0} de {1}";
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Font = new System.Drawing.Font("Segoe UI Light", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrPageInfo1.ForeColor = System.Drawing.Color.Gray;
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(552.71f, 20.00001f);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(197.29f, 19.99999f);
            xrPageInfo1.StyleName = "PageInfo";
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseForeColor = false;
            xrPageInfo1.StylePriority.UsePadding = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrPageInfo1.TextFormatString = "{0:d' de 'MMMM' de 'yyyy HH:mm:ss}";
            // 
            // DataFN
            // 
            DataFN.Name = "DataFN";
            DataFN.Type = typeof(DateTime);
            DataFN.Visible = false;
            // 
            // Filial
            // 
            Filial.Description = "Filial";
            Filial.Name = "Filial";
            Filial.Visible = false;
            // 
            // DataIN
            // 
            DataIN.Name = "DataIN";
            DataIN.Type = typeof(DateTime);
            DataIN.Visible = false;
            // 
            // Title
            // 
            Title.BackColor = System.Drawing.Color.Transparent;
            Title.BorderColor = System.Drawing.Color.Black;
            Title.Borders = BorderSide.None;
            Title.BorderWidth = 1f;
            Title.Font = new System.Drawing.Font("Tahoma", 24f, System.Drawing.FontStyle.Bold);
            Title.ForeColor = System.Drawing.Color.Teal;
            Title.Name = "Title";
            // 
            // FieldCaption
            // 
            FieldCaption.BackColor = System.Drawing.Color.Transparent;
            FieldCaption.BorderColor = System.Drawing.Color.Black;
            FieldCaption.Borders = BorderSide.None;
            FieldCaption.BorderWidth = 1f;
            FieldCaption.Font = new System.Drawing.Font("Arial", 10f, System.Drawing.FontStyle.Bold);
            FieldCaption.ForeColor = System.Drawing.Color.Black;
            FieldCaption.Name = "FieldCaption";
            // 
            // PageInfo
            // 
            PageInfo.BackColor = System.Drawing.Color.Transparent;
            PageInfo.BorderColor = System.Drawing.Color.Black;
            PageInfo.Borders = BorderSide.None;
            PageInfo.BorderWidth = 1f;
            PageInfo.Font = new System.Drawing.Font("Arial", 9f);
            PageInfo.ForeColor = System.Drawing.Color.Black;
            PageInfo.Name = "PageInfo";
            // 
            // DataField
            // 
            DataField.BackColor = System.Drawing.Color.Transparent;
            DataField.BorderColor = System.Drawing.Color.Black;
            DataField.Borders = BorderSide.None;
            DataField.BorderWidth = 1f;
            DataField.Font = new System.Drawing.Font("Arial", 10f);
            DataField.ForeColor = System.Drawing.Color.Black;
            DataField.Name = "DataField";
            DataField.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            // 
            // ReportFooter
            // 
            ReportFooter.BackColor = System.Drawing.Color.Gainsboro;
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel1, xrLabel7, xrLabel8 });
            ReportFooter.HeightF = 24.08088f;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseBackColor = false;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel1.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Comissao_Final])") });
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(647.0303f, 1.5625f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel1.SizeF = new System.Drawing.SizeF(102.9697f, 19.99999f);
            xrLabel1.StyleName = "FieldCaption";
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel1.Summary = xrSummary1;
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel1.TextFormatString = "{0:#,##0.00}";
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel7.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Valor_Final])") });
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(545.3945f, 1.5625f);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel7.SizeF = new System.Drawing.SizeF(101.6357f, 19.99999f);
            xrLabel7.StyleName = "FieldCaption";
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrSummary2.Running = SummaryRunning.Report;
            xrLabel7.Summary = xrSummary2;
            xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel7.TextFormatString = "{0:#,##0.00}";
            // 
            // xrLabel8
            // 
            xrLabel8.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(474.2813f, 1.5625f);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel8.SizeF = new System.Drawing.SizeF(71.11328f, 19.99999f);
            xrLabel8.StyleName = "FieldCaption";
            xrLabel8.StylePriority.UseBackColor = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Total geral:";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel11, xrLabel14, xrLabel15, xrLabel22, xrLabel23, xrPageInfo1, xrLabel12, xrLine3 });
            PageHeader.HeightF = 66.81968f;
            PageHeader.Name = "PageHeader";
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(288.5416f, 44.38218f);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel4.SizeF = new System.Drawing.SizeF(23.95834f, 19.99998f);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "De:";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(0f, 44.38216f);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel11.SizeF = new System.Drawing.SizeF(33.32833f, 20f);
            xrLabel11.StylePriority.UseBackColor = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Filial:";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "?DataFN") });
            xrLabel14.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(444.7916f, 44.38218f);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel14.SizeF = new System.Drawing.SizeF(107.9184f, 19.99998f);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel14.TextFormatString = "{0:dd/MM/yyyy}";
            // 
            // xrLabel15
            // 
            xrLabel15.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(419.2708f, 44.38208f);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel15.SizeF = new System.Drawing.SizeF(25.52084f, 20f);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UsePadding = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "até:";
            xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel22
            // 
            xrLabel22.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "?DataIN") });
            xrLabel22.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(312.5f, 44.3821f);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel22.SizeF = new System.Drawing.SizeF(106.7708f, 19.99998f);
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            xrLabel22.TextFormatString = "{0:dd/MM/yyyy}";
            // 
            // xrLabel23
            // 
            xrLabel23.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "?Filial") });
            xrLabel23.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(33.33333f, 44.3821f);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel23.SizeF = new System.Drawing.SizeF(241.1458f, 20.00005f);
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.Font = new System.Drawing.Font("Segoe UI Light", 20.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel12.ForeColor = System.Drawing.Color.SteelBlue;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrLabel12.SizeF = new System.Drawing.SizeF(552.71f, 40f);
            xrLabel12.StyleName = "Title";
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseForeColor = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.Text = "Relatório de comissões por cliente";
            // 
            // xrLine3
            // 
            xrLine3.BorderWidth = 1f;
            xrLine3.ForeColor = System.Drawing.Color.CornflowerBlue;
            xrLine3.LineWidth = 2f;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0f, 39.99999f);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new System.Drawing.SizeF(750f, 2.083332f);
            xrLine3.StylePriority.UseBorderWidth = false;
            xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.BackColor = System.Drawing.Color.FromArgb(247, 248, 250);
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrLabel2, xrPageInfo2 });
            PageFooter.HeightF = 19.99999f;
            PageFooter.Name = "PageFooter";
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSourceType = null;
            objectDataSource1.Name = "objectDataSource1";
            // 
            // xrLabel9
            // 
            xrLabel9.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel9.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Comissao_Final])") });
            xrLabel9.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(647.0302f, 2.083333f);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel9.SizeF = new System.Drawing.SizeF(102.9697f, 19.99999f);
            xrLabel9.StylePriority.UseBackColor = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel9.Summary = xrSummary3;
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel9.TextFormatString = "{0:#,##0.00}";
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel6.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Valor_Final])") });
            xrLabel6.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(545.3944f, 2.083333f);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel6.SizeF = new System.Drawing.SizeF(101.6357f, 19.99999f);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrSummary4.Running = SummaryRunning.Group;
            xrLabel6.Summary = xrSummary4;
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel6.TextFormatString = "{0:#,##0.00}";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel9 });
            GroupFooter1.HeightF = 24.25576f;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel18, xrLabel17, xrLabel16, xrLabel13, xrLabel10, xrLabel5, xrLabel3 });
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("Cliente_Codigo", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 42.00002f;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel18
            // 
            xrLabel18.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(647.0303f, 22f);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel18.SizeF = new System.Drawing.SizeF(102.9697f, 20f);
            xrLabel18.StylePriority.UseBackColor = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "Comissão";
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            xrLabel17.Borders = BorderSide.Bottom;
            xrLabel17.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(543.3112f, 22f);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel17.SizeF = new System.Drawing.SizeF(103.7191f, 20f);
            xrLabel17.StylePriority.UseBackColor = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UsePadding = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "Total";
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            xrLabel16.Borders = BorderSide.Bottom;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(172.7074f, 22f);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel16.SizeF = new System.Drawing.SizeF(370.6039f, 20f);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Sequência";
            xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel13
            // 
            xrLabel13.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            xrLabel13.Borders = BorderSide.Bottom;
            xrLabel13.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(20.4167f, 22.00001f);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel13.SizeF = new System.Drawing.SizeF(152.2907f, 20f);
            xrLabel13.StylePriority.UseBackColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UsePadding = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.Text = "Data";
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel10.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Cliente_Nome]") });
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(140.625f, 0f);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel10.SizeF = new System.Drawing.SizeF(609.375f, 20f);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Cliente:";
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel5
            // 
            xrLabel5.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel5.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Cliente_Codigo]") });
            xrLabel5.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(82.28667f, 0f);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel5.SizeF = new System.Drawing.SizeF(58.33829f, 20f);
            xrLabel5.StylePriority.UseBackColor = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Cliente:";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0f, 0f);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel3.SizeF = new System.Drawing.SizeF(82.28667f, 20f);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Cliente:";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ComissaoRelatorioUISourceCliente
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, ReportFooter, PageHeader, GroupFooter1, PageFooter, GroupHeader1 });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Margins = new Margins(38, 39, 24, 30);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = PaperKind.A4;
            Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] { Filial, DataIN, DataFN });
            StyleSheet.AddRange(new XRControlStyle[] { Title, FieldCaption, PageInfo, DataField, xrControlStyle1 });
            Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
