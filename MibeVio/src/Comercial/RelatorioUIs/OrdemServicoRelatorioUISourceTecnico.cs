/*
 * Builds a DevExpress A4 report of service items grouped by technician. The constructor lays out
 * the bands and controls, passes the rows returned by RelOsServicoTecnicoBLL.list for the given
 * parameter to fillRelatorioFromList, and copies the date range, branch and date type into hidden
 * report parameters that the page header displays. Rows are grouped by TecnicoNome in ascending
 * order, and each detail row shows code, name, quantity, commission and value. Group and report
 * footers sum quantity, commission and value.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraPrinting;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using BLL.Reports;
using Entity;
using Entity.Parameters.Reports.Comercial;

namespace MibeVio.Comercial.RelatorioUIs
{
    public class OrdemServicoRelatorioUISourceTecnico : XtraReport
    {
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRControlStyle Title;
        private XRControlStyle FieldCaption;
        private XRControlStyle PageInfo;
        private XRControlStyle DataField;
        private Parameter DataFN;
        private Parameter DataIN;
        private Parameter Filial;
        private XRLabel xrMaster_Title;
        private Parameter Fornecedor;
        private XRPageInfo xrPageInfo1;
        private CalculatedField ValorServicos;
        private CalculatedField ValorProdutos;
        private XRLabel xrLabel19;
        private ObjectDataSource objectDataSource;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private XRLabel xrLabel32;
        private XRLabel xrLabel34;
        private XRLabel xrLabel2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel38;
        private XRLabel xrLabel3;
        private XRLabel xrLabel33;
        private Parameter TipoData;
        private GroupFooterBand GroupFooter1;
        private PageHeaderBand PageHeader;
        private XRLine xrLine3;
        private XRLabel xrLabel43;
        private XRLabel xrLabel1;
        private XRLabel xrLabel26;
        private XRLabel xrLabel17;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private XRTable xrTable1;
        private XRTableRow xrTableRow1;
        private XRTableCell xrTableCell4;
        private XRTableCell xrTableCell8;
        private XRTableCell xrTableCell10;
        private XRTableCell xrTableCell1;
        private XRTableCell xrTableCell2;
        private XRControlStyle xrControlStyle1;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel12;
        private XRPageInfo xrPageInfo2;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel7;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private IContainer components = null;

        public OrdemServicoRelatorioUISourceTecnico(RelOsServicoTecnicoParameter parameter)
        {
            // InitializeComponent must run first: it creates the objectDataSource and adds DataIN,
            // DataFN, Filial and TipoData to Parameters, so the indexer lookups below depend on
            // it.
            InitializeComponent();

            this.fillRelatorioFromList(RelOsServicoTecnicoBLL.list(parameter));

            Parameters["DataIN"].Value = parameter.ReportBase.DateRange.StartDate;
            Parameters["DataFN"].Value = parameter.ReportBase.DateRange.EndDate;
            // The branch is shown as code and name joined by " - ", so code 3 with name Centro
            // gives "3 - Centro".
            Parameters["Filial"].Value = $"{parameter.ReportBase.Filial.Codigo} - {parameter.ReportBase.Filial.Nome}";
            Parameters["TipoData"].Value = parameter.TipoData;
        }

        protected override void Dispose(bool disposing)
        {
            // The container also owns the objectDataSource created with it, so disposing it
            // releases that source together with the report.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The group footer sums use SummaryRunning.Group, so they restart for each technician. The
        /// report footer sums use SummaryRunning.Report, so they total every row in the report.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            Detail = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell4 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableCell1 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            DataFN = new Parameter();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            xrMaster_Title = new XRLabel();
            TipoData = new Parameter();
            Filial = new Parameter();
            DataIN = new Parameter();
            Fornecedor = new Parameter();
            xrPageInfo1 = new XRPageInfo();
            Title = new XRControlStyle();
            FieldCaption = new XRControlStyle();
            PageInfo = new XRControlStyle();
            DataField = new XRControlStyle();
            xrLabel19 = new XRLabel();
            ValorServicos = new CalculatedField();
            ValorProdutos = new CalculatedField();
            xrLabel3 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel2 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel42 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel41 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            objectDataSource = new ObjectDataSource(components);
            PageHeader = new PageHeaderBand();
            xrLabel43 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLine3 = new XRLine();
            xrControlStyle1 = new XRControlStyle();
            PageFooter = new PageFooterBand();
            xrLabel12 = new XRLabel();
            xrPageInfo2 = new XRPageInfo();
            ReportFooter = new ReportFooterBand();
            xrLabel7 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            ((ISupportInitialize)xrTable1).BeginInit();
            ((ISupportInitialize)objectDataSource).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrTable1 });
            Detail.EvenStyleName = "xrControlStyle1";
            Detail.HeightF = 15f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            Detail.StyleName = "DataField";
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            xrTable1.BackColor = Color.Transparent;
            xrTable1.BorderColor = Color.Transparent;
            xrTable1.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTable1.LocationFloat = new PointFloat(23.25114f, 0f);
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new SizeF(726.7488f, 15f);
            xrTable1.StylePriority.UseBackColor = false;
            xrTable1.StylePriority.UseBorderColor = false;
            xrTable1.StylePriority.UseFont = false;
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new XRTableCell[] { xrTableCell4, xrTableCell8, xrTableCell10, xrTableCell1, xrTableCell2 });
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1d;
            // 
            // xrTableCell4
            // 
            xrTableCell4.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[ProdutoCodigo]") });
            xrTableCell4.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UsePadding = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.TextAlignment = TextAlignment.TopLeft;
            xrTableCell4.Weight = 0.698625740526957;
            // 
            // xrTableCell8
            // 
            xrTableCell8.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[ProdutoNome]") });
            xrTableCell8.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell8.StylePriority.UseFont = false;
            xrTableCell8.StylePriority.UsePadding = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.TextAlignment = TextAlignment.TopLeft;
            xrTableCell8.Weight = 4.2031088929651865;
            // 
            // xrTableCell10
            // 
            xrTableCell10.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Qtde]") });
            xrTableCell10.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell10.StylePriority.UseFont = false;
            xrTableCell10.StylePriority.UsePadding = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            xrTableCell10.TextAlignment = TextAlignment.TopRight;
            xrTableCell10.TextFormatString = "{0:#,##0.00}";
            xrTableCell10.Weight = 0.5656337725630209;
            // 
            // xrTableCell1
            // 
            xrTableCell1.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Comissao]") });
            xrTableCell1.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTableCell1.Multiline = true;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell1.StylePriority.UseFont = false;
            xrTableCell1.StylePriority.UsePadding = false;
            xrTableCell1.StylePriority.UseTextAlignment = false;
            xrTableCell1.TextAlignment = TextAlignment.TopRight;
            xrTableCell1.TextFormatString = "{0:#,##0.00}";
            xrTableCell1.Weight = 0.8429677984136225;
            // 
            // xrTableCell2
            // 
            xrTableCell2.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[Valor]") });
            xrTableCell2.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrTableCell2.Multiline = true;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrTableCell2.StylePriority.UseFont = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            xrTableCell2.TextAlignment = TextAlignment.TopRight;
            xrTableCell2.TextFormatString = "{0:#,##0.00}";
            xrTableCell2.Weight = 1.0107279459870926;
            // 
            // DataFN
            // 
            DataFN.Description = "Parameter1";
            DataFN.Name = "DataFN";
            DataFN.Type = typeof(DateTime);
            DataFN.Visible = false;
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 24f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 30f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrMaster_Title
            // 
            xrMaster_Title.Font = new Font("Segoe UI Light", 20.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrMaster_Title.ForeColor = Color.SteelBlue;
            xrMaster_Title.LocationFloat = new PointFloat(0f, 0f);
            xrMaster_Title.Name = "xrMaster_Title";
            xrMaster_Title.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrMaster_Title.SizeF = new SizeF(541.45f, 40f);
            xrMaster_Title.StyleName = "Title";
            xrMaster_Title.StylePriority.UseFont = false;
            xrMaster_Title.StylePriority.UseForeColor = false;
            xrMaster_Title.StylePriority.UsePadding = false;
            xrMaster_Title.Text = "Relatório de serviços por técnico";
            // 
            // TipoData
            // 
            TipoData.Description = "Parameter1";
            TipoData.Name = "TipoData";
            TipoData.Type = typeof(int);
            TipoData.ValueInfo = "0";
            TipoData.Visible = false;
            // 
            // Filial
            // 
            Filial.Description = "Parameter1";
            Filial.Name = "Filial";
            Filial.Visible = false;
            // 
            // DataIN
            // 
            DataIN.Description = "Parameter1";
            DataIN.Name = "DataIN";
            DataIN.Type = typeof(DateTime);
            DataIN.Visible = false;
            // 
            // Fornecedor
            // 
            Fornecedor.Description = "Parameter1";
            Fornecedor.Name = "Fornecedor";
            Fornecedor.Visible = false;
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Font = new Font("Segoe UI Light", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrPageInfo1.ForeColor = Color.Gray;
            xrPageInfo1.LocationFloat = new PointFloat(541.4563f, 20f);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new SizeF(208.54f, 20f);
            xrPageInfo1.StyleName = "PageInfo";
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseForeColor = false;
            xrPageInfo1.StylePriority.UsePadding = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = TextAlignment.MiddleRight;
            xrPageInfo1.TextFormatString = "{0:d' de 'MMMM' de 'yyyy HH:mm:ss}";
            // 
            // Title
            // 
            Title.BackColor = Color.Transparent;
            Title.BorderColor = Color.Black;
            Title.Borders = BorderSide.None;
            Title.BorderWidth = 1f;
            Title.Font = new Font("Times New Roman", 21f);
            Title.ForeColor = Color.Black;
            Title.Name = "Title";
            // 
            // FieldCaption
            // 
            FieldCaption.BackColor = Color.Transparent;
            FieldCaption.BorderColor = Color.Black;
            FieldCaption.Borders = BorderSide.None;
            FieldCaption.BorderWidth = 1f;
            FieldCaption.Font = new Font("Times New Roman", 10f);
            FieldCaption.ForeColor = Color.Black;
            FieldCaption.Name = "FieldCaption";
            // 
            // PageInfo
            // 
            PageInfo.BackColor = Color.Transparent;
            PageInfo.BorderColor = Color.Black;
            PageInfo.Borders = BorderSide.None;
            PageInfo.BorderWidth = 1f;
            PageInfo.Font = new Font("Arial", 8f);
            PageInfo.ForeColor = Color.Black;
            PageInfo.Name = "PageInfo";
            // 
            // DataField
            // 
            DataField.BackColor = Color.Transparent;
            DataField.BorderColor = Color.Black;
            DataField.Borders = BorderSide.None;
            DataField.BorderWidth = 1f;
            DataField.Font = new Font("Arial", 9f);
            DataField.ForeColor = Color.Black;
            DataField.Name = "DataField";
            DataField.Padding = new PaddingInfo(2, 2, 0, 0, 100f);
            // 
            // xrLabel19
            // 
            xrLabel19.BackColor = Color.Gainsboro;
            xrLabel19.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Comissao])") });
            xrLabel19.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel19.LocationFloat = new PointFloat(565.9871f, 2.187506f);
            xrLabel19.Multiline = true;
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel19.SizeF = new SizeF(83.57935f, 19.99998f);
            xrLabel19.StylePriority.UseBackColor = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel19.Summary = xrSummary1;
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            xrLabel19.TextFormatString = "{0:#,##0.00}";
            // 
            // ValorServicos
            // 
            ValorServicos.DataMember = "Produtos";
            ValorServicos.Expression = "IIF([Produto].[Tipo] == 'R', [Produto].[SelectedPreco], ' ')";
            ValorServicos.Name = "ValorServicos";
            // 
            // ValorProdutos
            // 
            ValorProdutos.DataMember = "Produtos";
            ValorProdutos.Expression = "IIF([Produto].[Tipo] == 'N', 'N', ' ')";
            ValorProdutos.Name = "ValorProdutos";
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = Color.Gainsboro;
            xrLabel3.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Qtde])") });
            xrLabel3.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel3.LocationFloat = new PointFloat(509.737f, 2.187506f);
            xrLabel3.Multiline = true;
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel3.SizeF = new SizeF(56.24988f, 20f);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel3.Summary = xrSummary2;
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            xrLabel3.TextFormatString = "{0:#,##0.00}";
            // 
            // xrLabel33
            // 
            xrLabel33.BackColor = Color.Gainsboro;
            xrLabel33.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Valor])") });
            xrLabel33.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel33.LocationFloat = new PointFloat(649.5664f, 2.187506f);
            xrLabel33.Multiline = true;
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel33.SizeF = new SizeF(100.3294f, 19.99998f);
            xrLabel33.StylePriority.UseBackColor = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel33.Summary = xrSummary3;
            xrLabel33.TextAlignment = TextAlignment.TopRight;
            xrLabel33.TextFormatString = "{0:#,##0.00}";
            // 
            // xrLabel31
            // 
            xrLabel31.BackColor = SystemColors.GradientInactiveCaption;
            xrLabel31.Borders = BorderSide.Bottom;
            xrLabel31.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel31.LocationFloat = new PointFloat(23.25114f, 21.17379f);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel31.SizeF = new SizeF(69.35f, 20f);
            xrLabel31.StylePriority.UseBackColor = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UsePadding = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "Código";
            xrLabel31.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel30
            // 
            xrLabel30.BackColor = SystemColors.GradientInactiveCaption;
            xrLabel30.Borders = BorderSide.Bottom;
            xrLabel30.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel30.LocationFloat = new PointFloat(92.60245f, 21.17376f);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel30.SizeF = new SizeF(417.235f, 20.00002f);
            xrLabel30.StylePriority.UseBackColor = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "Nome";
            xrLabel30.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel32
            // 
            xrLabel32.BackColor = SystemColors.GradientInactiveCaption;
            xrLabel32.Borders = BorderSide.Bottom;
            xrLabel32.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel32.LocationFloat = new PointFloat(509.8375f, 21.17376f);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel32.SizeF = new SizeF(56.14944f, 20.00002f);
            xrLabel32.StylePriority.UseBackColor = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "Qtde";
            xrLabel32.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel34
            // 
            xrLabel34.BackColor = SystemColors.GradientInactiveCaption;
            xrLabel34.Borders = BorderSide.Bottom;
            xrLabel34.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel34.LocationFloat = new PointFloat(649.6669f, 21.17379f);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel34.SizeF = new SizeF(100.3295f, 20.00001f);
            xrLabel34.StylePriority.UseBackColor = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UsePadding = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "V. Total";
            xrLabel34.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.Gainsboro;
            xrLabel2.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new PointFloat(1.042191f, 0f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel2.SizeF = new SizeF(54.16667f, 20f);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.Text = "Técnico:";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel42, xrLabel31, xrLabel32, xrLabel34, xrLabel30, xrLabel38, xrLabel40, xrLabel41, xrLabel2 });
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("TecnicoNome", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 41.17381f;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.RepeatEveryPage = true;
            // 
            // xrLabel42
            // 
            xrLabel42.BackColor = SystemColors.GradientInactiveCaption;
            xrLabel42.Borders = BorderSide.Bottom;
            xrLabel42.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel42.LocationFloat = new PointFloat(565.987f, 21.17379f);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel42.SizeF = new SizeF(83.67981f, 20.00001f);
            xrLabel42.StylePriority.UseBackColor = false;
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UsePadding = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.Text = "Comissão";
            xrLabel42.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel38
            // 
            xrLabel38.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[TecnicoNome]") });
            xrLabel38.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel38.LocationFloat = new PointFloat(55.20886f, 0f);
            xrLabel38.Multiline = true;
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel38.SizeF = new SizeF(454.6286f, 20.00001f);
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UsePadding = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel40
            // 
            xrLabel40.BackColor = Color.Gainsboro;
            xrLabel40.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel40.LocationFloat = new PointFloat(509.8375f, 0f);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel40.SizeF = new SizeF(88.78778f, 20.00001f);
            xrLabel40.StylePriority.UseBackColor = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.Text = "Atendimento:";
            // 
            // xrLabel41
            // 
            xrLabel41.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "[TipoOs]") });
            xrLabel41.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel41.LocationFloat = new PointFloat(598.6252f, 0f);
            xrLabel41.Multiline = true;
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel41.SizeF = new SizeF(151.3711f, 20.00001f);
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel3, xrLabel33, xrLabel19 });
            GroupFooter1.HeightF = 24.44404f;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // objectDataSource
            // 
            objectDataSource.DataSource = typeof(Entity.Reports.RelOsServicoTecnico);
            objectDataSource.Name = "objectDataSource";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xrLabel43, xrLabel1, xrLabel26, xrLabel17, xrLabel22, xrLabel23, xrLabel24, xrLabel25, xrLine3, xrPageInfo1, xrMaster_Title });
            PageHeader.HeightF = 86.66667f;
            PageHeader.Name = "PageHeader";
            // 
            // xrLabel43
            // 
            xrLabel43.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "?TipoData") });
            xrLabel43.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel43.LocationFloat = new PointFloat(332.8091f, 64.04166f);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel43.SizeF = new SizeF(219.6856f, 20.00002f);
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UsePadding = false;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.Gainsboro;
            xrLabel1.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new PointFloat(298.9583f, 64.04168f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel1.SizeF = new SizeF(33.85086f, 20f);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "Data:";
            // 
            // xrLabel26
            // 
            xrLabel26.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "?DataFN") });
            xrLabel26.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel26.LocationFloat = new PointFloat(157.1825f, 64.04168f);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel26.SizeF = new SizeF(95.83334f, 20.00002f);
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.Text = "xrLabel26";
            xrLabel26.TextFormatString = "{0:dd/MM/yyyy}";
            // 
            // xrLabel17
            // 
            xrLabel17.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "?Filial") });
            xrLabel17.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel17.LocationFloat = new PointFloat(33.85083f, 44.04167f);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel17.SizeF = new SizeF(219.1648f, 20f);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UsePadding = false;
            xrLabel17.Text = "xrLabel17";
            // 
            // xrLabel22
            // 
            xrLabel22.BackColor = Color.Gainsboro;
            xrLabel22.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel22.LocationFloat = new PointFloat(0f, 44.04167f);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel22.SizeF = new SizeF(33.85083f, 20f);
            xrLabel22.StylePriority.UseBackColor = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.Text = "Filial:";
            // 
            // xrLabel23
            // 
            xrLabel23.BackColor = Color.Gainsboro;
            xrLabel23.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel23.LocationFloat = new PointFloat(0f, 64.04168f);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel23.SizeF = new SizeF(33.85083f, 20f);
            xrLabel23.StylePriority.UseBackColor = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.Text = "De:";
            // 
            // xrLabel24
            // 
            xrLabel24.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "?DataIN") });
            xrLabel24.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel24.LocationFloat = new PointFloat(33.85083f, 64.04168f);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel24.SizeF = new SizeF(92.08162f, 20.00002f);
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.Text = "xrLabel24";
            xrLabel24.TextFormatString = "{0:dd/MM/yyyy}";
            // 
            // xrLabel25
            // 
            xrLabel25.BackColor = Color.Gainsboro;
            xrLabel25.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel25.LocationFloat = new PointFloat(125.9324f, 64.04168f);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel25.SizeF = new SizeF(31.25f, 20.00002f);
            xrLabel25.StylePriority.UseBackColor = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.Text = "até:";
            // 
            // xrLine3
            // 
            xrLine3.BorderWidth = 1f;
            xrLine3.ForeColor = Color.CornflowerBlue;
            xrLine3.LineWidth = 2f;
            xrLine3.LocationFloat = new PointFloat(0f, 39.99999f);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(749.9999f, 2.083332f);
            xrLine3.StylePriority.UseBorderWidth = false;
            xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.BackColor = Color.FromArgb(247, 248, 250);
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new PaddingInfo(0, 0, 0, 0, 100f);
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] { xrLabel12, xrPageInfo2 });
            PageFooter.HeightF = 20.00001f;
            PageFooter.Name = "PageFooter";
            // 
            // xrLabel12
            // 
            xrLabel12.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel12.ForeColor = Color.Gray;
            xrLabel12.LocationFloat = new PointFloat(0f, 0f);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel12.SizeF = new SizeF(140.62f, 20f);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseForeColor = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "https://software-house.example";
            xrLabel12.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrPageInfo2
            // 
            xrPageInfo2.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrPageInfo2.ForeColor = Color.Gray;
            xrPageInfo2.LocationFloat = new PointFloat(626.5796f, 0f);
            xrPageInfo2.Name = "xrPageInfo2";
            xrPageInfo2.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrPageInfo2.SizeF = new SizeF(123.4167f, 20.00001f);
            xrPageInfo2.StylePriority.UseFont = false;
            xrPageInfo2.StylePriority.UseForeColor = false;
            xrPageInfo2.StylePriority.UsePadding = false;
            xrPageInfo2.StylePriority.UseTextAlignment = false;
            xrPageInfo2.TextAlignment = TextAlignment.MiddleRight;
            xrPageInfo2.TextFormatString = "Página {0} de {1}";
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel4, xrLabel5, xrLabel6 });
            ReportFooter.HeightF = 24.8613f;
            ReportFooter.Name = "ReportFooter";
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = Color.Gainsboro;
            xrLabel7.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel7.LocationFloat = new PointFloat(434.9764f, 2.187506f);
            xrLabel7.Multiline = true;
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel7.SizeF = new SizeF(74.86111f, 19.99999f);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.Text = "Total geral:";
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = Color.Gainsboro;
            xrLabel4.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Comissao])") });
            xrLabel4.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new PointFloat(565.9871f, 2.187506f);
            xrLabel4.Multiline = true;
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel4.SizeF = new SizeF(83.67975f, 20.00001f);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel4.Summary = xrSummary4;
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            xrLabel4.TextFormatString = "{0:#,##0.00}";
            // 
            // xrLabel5
            // 
            xrLabel5.BackColor = Color.Gainsboro;
            xrLabel5.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Valor])") });
            xrLabel5.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new PointFloat(649.6669f, 2.187506f);
            xrLabel5.Multiline = true;
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel5.SizeF = new SizeF(100.3331f, 20.00001f);
            xrLabel5.StylePriority.UseBackColor = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrSummary5.Running = SummaryRunning.Report;
            xrLabel5.Summary = xrSummary5;
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            xrLabel5.TextFormatString = "{0:#,##0.00}";
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = Color.Gainsboro;
            xrLabel6.ExpressionBindings.AddRange(new ExpressionBinding[] { new ExpressionBinding("BeforePrint", "Text", "sumSum([Qtde])") });
            xrLabel6.Font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel6.LocationFloat = new PointFloat(509.8375f, 2.187506f);
            xrLabel6.Multiline = true;
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 2, 2, 100f);
            xrLabel6.SizeF = new SizeF(56.14944f, 20.00001f);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrSummary6.Running = SummaryRunning.Report;
            xrLabel6.Summary = xrSummary6;
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            xrLabel6.TextFormatString = "{0:#,##0.00}";
            // 
            // OrdemServicoRelatorioUISourceTecnico
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, GroupFooter1, PageHeader, PageFooter, ReportFooter });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource });
            DataSource = objectDataSource;
            Margins = new System.Drawing.Printing.Margins(38, 39, 24, 30);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            Parameters.AddRange(new Parameter[] { DataIN, DataFN, Filial, TipoData });
            StyleSheet.AddRange(new XRControlStyle[] { Title, FieldCaption, PageInfo, DataField, xrControlStyle1 });
            Version = "20.1";
            ((ISupportInitialize)xrTable1).EndInit();
            ((ISupportInitialize)objectDataSource).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
