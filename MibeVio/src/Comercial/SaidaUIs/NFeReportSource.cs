/*
 * Builds the printable list of issued fiscal documents for the period and branch in a
 * RelNfeEmitidaParameter. The constructor first runs InitializeComponent, which lays out the
 * bands, registers the hidden parameters and calculated fields, and binds the report to
 * objectDataSource1. It then supplies the row list, fills the parameters that the header labels
 * display, and toggles the per-status totals panel and the footer warning. Detail rows read
 * Movimento and Dados_NFe members directly. The footer figures are report-wide summaries over
 * those same rows and over the calculated fields.
 */
using BLL;
using DevExpress.XtraReports.UI;
using Entity;
using Entity.Parameters.Reports.Comercial;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Util.Extensions;

namespace MibeVio.Comercial.SaidaUIs
{
    /// <summary>
    /// Lists invoices (Movimento rows) with one detail row each. The report footer holds a grand
    /// total, plus a sum and a count per status letter A, C, I, T and P. Each per-status figure is
    /// built from calculated fields that return Total_Final or 1 when the status matches and 0
    /// otherwise. For example, three rows A 100, C 50 and A 20 give TotalAutorizada 120 and
    /// QuantAutorizada 2. A status row's count label is hidden when its sum is at most 0. A status
    /// whose invoices all total zero therefore shows no count even if such invoices exist.
    /// </summary>
    public class NFeReportSource : XtraReport
    {
        /// <summary>
        /// Owns objectDataSource1, which is created with this container, so Dispose(true) releases
        /// both together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds only xrTable1; at 15 units high, each Movimento in the data source prints as one
        /// table row.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed to Entity.Movimento so that binding paths such as Dados_NFe.NFe_Situacao resolve
        /// at design time. When SkipValidacao is set, the constructor replaces it as DataSource
        /// with the actual list.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.PageHeaderBand pageHeaderBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.PageFooterBand pageFooterBand1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.ReportFooterBand reportFooterBand1;
        /// <summary>
        /// Grand total: a report-wide Sum of Total_Final over every detail row, formatted #,##0.00.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle FieldCaption;
        private DevExpress.XtraReports.UI.XRControlStyle PageInfo;
        private DevExpress.XtraReports.UI.XRControlStyle DataField;
        /// <summary>
        /// Filial, DataIN, DataFN, Modelo, Tipo and TipoData are all set Visible = false, so none
        /// is prompted for. They only carry constructor values into the header labels bound to
        /// them.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter Filial;
        /// <summary>
        /// Typed DateTime so that xrLabel24 and xrLabel26 can format the range ends with
        /// dd/MM/yyyy.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter DataIN;
        private DevExpress.XtraReports.Parameters.Parameter DataFN;
        private DevExpress.XtraReports.Parameters.Parameter Modelo;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.CalculatedField TotalAutorizada;
        private DevExpress.XtraReports.UI.CalculatedField TotalCancelada;
        private DevExpress.XtraReports.UI.XRLabel xrLabel31;
        private DevExpress.XtraReports.Parameters.Parameter Tipo;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        /// <summary>
        /// Prints the current date and time when the report renders, as the day, month name and
        /// year followed by HH:mm:ss.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        /// <summary>
        /// Its expression comes from the resource file, and no control binds to it.
        /// </summary>
        private DevExpress.XtraReports.UI.CalculatedField Protcolo;
        private DevExpress.XtraReports.UI.CalculatedField TotalInutilizada;
        private DevExpress.XtraReports.UI.CalculatedField TotalContingencia;
        /// <summary>
        /// Sums the Total_Final of status P rows, which the footer captions as Total Pendente.
        /// </summary>
        private DevExpress.XtraReports.UI.CalculatedField TotalEnviada;
        /// <summary>
        /// Dates whose year is 1900 are treated as "not authorised" and shown as an empty string
        /// rather than the date.
        /// </summary>
        private DevExpress.XtraReports.UI.CalculatedField DataAutorizacao;
        /// <summary>
        /// Gives 1 for an authorised row, so its sum is the authorised count. xrLabel45 binds the
        /// same field but applies Count instead of Sum.
        /// </summary>
        private DevExpress.XtraReports.UI.CalculatedField QuantAutorizada;
        private DevExpress.XtraReports.UI.CalculatedField QuantCancelada;
        private DevExpress.XtraReports.UI.CalculatedField QuantInutilizada;
        private DevExpress.XtraReports.UI.CalculatedField QuantEnviada;
        private DevExpress.XtraReports.UI.CalculatedField QuantContingencia;
        /// <summary>
        /// Shows the overall note count. Count tallies bound values, and QuantAutorizada yields 0
        /// or 1 for every row, never empty. So rows A, C, A give 3, not the 2 authorised ones.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel45;
        private DevExpress.XtraReports.UI.XRLabel xrLabel44;
        private DevExpress.XtraReports.UI.XRLabel xrLabel43;
        private DevExpress.XtraReports.UI.XRLabel xrLabel42;
        private DevExpress.XtraReports.UI.XRLabel xrLabel41;
        private DevExpress.XtraReports.UI.XRLabel xrLabel40;
        private DevExpress.XtraReports.UI.XRLabel xrLabel39;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel xrLabel36;
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        private DevExpress.XtraReports.UI.XRLabel xrLabel38;
        /// <summary>
        /// Holds five rows, one per status, spaced 20 units apart. Each row has a caption, a
        /// report-wide sum of the matching Total field, and a count label that sums the matching
        /// Quant field. Hiding the panel hides all five at once.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPanel xrTotaisPorSituacao;
        /// <summary>
        /// Pending rows use the fields named Enviada. This rule and the Total Pendente row test
        /// TotalEnviada and QuantEnviada, which match status P.
        /// </summary>
        private DevExpress.XtraReports.UI.FormattingRule formattingPendente;
        private DevExpress.XtraReports.UI.FormattingRule formattingContingencia;
        private DevExpress.XtraReports.UI.FormattingRule formattingInutilizadas;
        private DevExpress.XtraReports.UI.FormattingRule formattingCanceladas;
        private DevExpress.XtraReports.UI.FormattingRule formattingAutorizadas;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        /// <summary>
        /// Its text is read from the resource file, and only the constructor decides whether it
        /// prints.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lblAviso;
        /// <summary>
        /// Shown by xrLabel47 beside the Filtro de data caption.
        /// </summary>
        private DevExpress.XtraReports.Parameters.Parameter TipoData;
        private DevExpress.XtraReports.UI.XRLabel xrLabel46;
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        /// <summary>
        /// The seven cell weights sum to 7.5 across 750 units, so each weight unit is 100 units
        /// wide. The first cell's 0.8362 gives 83.62, the width of the Data venda caption. The last
        /// cell's 0.2755 gives 27.55, matching the Sit caption at 722.45.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        /// <summary>
        /// Carries the column captions. RepeatEveryPage reprints them above the detail rows on each
        /// page, so their positions must follow the table's cell widths.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        /// <summary>
        /// Set as EvenStyleName on Detail, the table and all seven cells, so even rows get a light
        /// background and odd rows stay plain.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        /// <summary>
        /// Prints the page number and total page count as Página n de m.
        /// </summary>
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;

        /// <summary>
        /// Parameter values are written after InitializeComponent, because the designer code
        /// creates the report parameters and would otherwise overwrite them.
        /// </summary>
        public NFeReportSource(RelNfeEmitidaParameter parameter)
        {
            InitializeComponent();
            // With SkipValidacao the list is bound unchanged. Otherwise it goes through
            // fillRelatorioFromList. In both paths, a null Source means the list is loaded through
            // MovimentoBLL.listNFeBySituacao using the same parameter.
            if (parameter.SkipValidacao)
                DataSource = parameter.Source == null ? MovimentoBLL.listNFeBySituacao(parameter) : parameter.Source.ToList();
            else
                this.fillRelatorioFromList(parameter.Source == null ? MovimentoBLL.listNFeBySituacao(parameter) : parameter.Source.ToList());
            // The range ends are stored unformatted; the header labels apply dd/MM/yyyy when
            // printing.
            Parameters["DataIN"].Value = parameter.ReportBase.DateRange.StartDate;
            Parameters["DataFN"].Value = parameter.ReportBase.DateRange.EndDate;
            // Joined as code, space, dash, space, name: code 3 and name Centro give 3 - Centro.
            Parameters["Filial"].Value = $"{parameter.ReportBase.Filial.Codigo} - {parameter.ReportBase.Filial.Nome}";
            // The enum is turned into its description text for display. The same TipoData value
            // also decides whether lblAviso prints, below.
            Parameters["TipoData"].Value = parameter.TipoData.toStringDescription();


            // If ModeloDfe matches none of the four models, Modelo keeps its designer value and
            // the header shows no model name.
            if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFe))
                Parameters["Modelo"].Value = "NF-e";
            else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFCe))
                Parameters["Modelo"].Value = "NFC-e";
            else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.CFe))
                Parameters["Modelo"].Value = "CF-e";
            else if (parameter.ModeloDfe.Equals(Movimento_NFe.MODELO.NFSe))
                Parameters["Modelo"].Value = "NFS-e";

            // Only SAIDA and ENTRADA set Tipo; any other movement type leaves the header label
            // without a value.
            if (parameter.TipoMovimento == Movimento.TIPO_MOVIMENTO.SAIDA)
                Parameters["Tipo"].Value = "Saídas";
            else if (parameter.TipoMovimento == Movimento.TIPO_MOVIMENTO.ENTRADA)
                Parameters["Tipo"].Value = "Entradas";

            // The per-status totals panel is shown only when Status is 0. With a single status
            // filtered, the grand total already gives the same figure.
            if (parameter.Status == 0)
                xrTotaisPorSituacao.Visible = true;
            else
                xrTotaisPorSituacao.Visible = false;

            // The footer warning appears only when the date filter is by authorisation date.
            lblAviso.Visible = parameter.TipoData.Equals(Movimento_NFe.TIPO_DATA_RELATORIO.AUTORIZACAO);
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose(), not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in both paths, so the base report releases its own resources even when only the
            // finalizer calls this.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer-generated layout is A4 with widths in hundredths of an inch. The printable
        /// width is 827 - 38 - 39 = 750, which matches the table and line widths. Columns are sized
        /// by the relative Weight values of the cells.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NFeReportSource));
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary7 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary8 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary9 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary10 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary11 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary12 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary13 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary14 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary16 = new DevExpress.XtraReports.UI.XRSummary();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            pageHeaderBand1 = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            TipoData = new DevExpress.XtraReports.Parameters.Parameter();
            xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            Tipo = new DevExpress.XtraReports.Parameters.Parameter();
            xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            Modelo = new DevExpress.XtraReports.Parameters.Parameter();
            xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            Filial = new DevExpress.XtraReports.Parameters.Parameter();
            xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            DataIN = new DevExpress.XtraReports.Parameters.Parameter();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            DataFN = new DevExpress.XtraReports.Parameters.Parameter();
            xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            pageFooterBand1 = new DevExpress.XtraReports.UI.PageFooterBand();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            lblAviso = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            reportFooterBand1 = new DevExpress.XtraReports.UI.ReportFooterBand();
            xrTotaisPorSituacao = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel44 = new DevExpress.XtraReports.UI.XRLabel();
            formattingPendente = new DevExpress.XtraReports.UI.FormattingRule();
            xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            formattingContingencia = new DevExpress.XtraReports.UI.FormattingRule();
            xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            formattingInutilizadas = new DevExpress.XtraReports.UI.FormattingRule();
            xrLabel41 = new DevExpress.XtraReports.UI.XRLabel();
            formattingCanceladas = new DevExpress.XtraReports.UI.FormattingRule();
            xrLabel40 = new DevExpress.XtraReports.UI.XRLabel();
            formattingAutorizadas = new DevExpress.XtraReports.UI.FormattingRule();
            xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            Title = new DevExpress.XtraReports.UI.XRControlStyle();
            FieldCaption = new DevExpress.XtraReports.UI.XRControlStyle();
            PageInfo = new DevExpress.XtraReports.UI.XRControlStyle();
            DataField = new DevExpress.XtraReports.UI.XRControlStyle();
            TotalAutorizada = new DevExpress.XtraReports.UI.CalculatedField();
            TotalCancelada = new DevExpress.XtraReports.UI.CalculatedField();
            Protcolo = new DevExpress.XtraReports.UI.CalculatedField();
            TotalInutilizada = new DevExpress.XtraReports.UI.CalculatedField();
            TotalContingencia = new DevExpress.XtraReports.UI.CalculatedField();
            TotalEnviada = new DevExpress.XtraReports.UI.CalculatedField();
            DataAutorizacao = new DevExpress.XtraReports.UI.CalculatedField();
            QuantAutorizada = new DevExpress.XtraReports.UI.CalculatedField();
            QuantCancelada = new DevExpress.XtraReports.UI.CalculatedField();
            QuantInutilizada = new DevExpress.XtraReports.UI.CalculatedField();
            QuantEnviada = new DevExpress.XtraReports.UI.CalculatedField();
            QuantContingencia = new DevExpress.XtraReports.UI.CalculatedField();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable1 });
            Detail.EvenStyleName = "xrControlStyle1";
            Detail.HeightF = 15F;
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            xrTable1.EvenStyleName = "xrControlStyle1";
            xrTable1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrTable1.Name = "xrTable1";
            xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
            xrTable1.SizeF = new System.Drawing.SizeF(750F, 15F);
            xrTable1.StylePriority.UseFont = false;
            xrTable1.StylePriority.UsePadding = false;

            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1, xrTableCell2, xrTableCell3, xrTableCell4, xrTableCell5, xrTableCell6, xrTableCell7 });
            xrTableRow1.Name = "xrTableRow1";
            xrTableRow1.Weight = 1D;
            // 
            // xrTableCell1
            // 
            xrTableCell1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Data") });
            xrTableCell1.EvenStyleName = "xrControlStyle1";
            xrTableCell1.Multiline = true;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.TextFormatString = "{0:dd/MM/yyyy}";
            xrTableCell1.Weight = 0.83619710128576856D;
            // 
            // xrTableCell2
            // 
            xrTableCell2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataAutorizacao") });
            xrTableCell2.EvenStyleName = "xrControlStyle1";
            xrTableCell2.Multiline = true;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.TextFormatString = "{0:dd/MM/yyyy}";
            xrTableCell2.Weight = 0.80133193161343888D;
            // 
            // xrTableCell3
            // 
            xrTableCell3.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Sequencia") });
            xrTableCell3.EvenStyleName = "xrControlStyle1";
            xrTableCell3.Multiline = true;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.Weight = 0.40859197117479673D;
            // 
            // xrTableCell4
            // 
            xrTableCell4.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Dados_NFe.getChaveAcesso") });
            xrTableCell4.EvenStyleName = "xrControlStyle1";
            xrTableCell4.Multiline = true;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.Weight = 3.5232945843049017D;
            // 
            // xrTableCell5
            // 
            xrTableCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Dados_NFe.getNumeroNotaWithSerie") });
            xrTableCell5.EvenStyleName = "xrControlStyle1";
            xrTableCell5.Multiline = true;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.Weight = 0.7230712890625D;
            // 
            // xrTableCell6
            // 
            xrTableCell6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total_Final") });
            xrTableCell6.EvenStyleName = "xrControlStyle1";
            xrTableCell6.Multiline = true;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.StylePriority.UseTextAlignment = false;
            xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrTableCell6.TextFormatString = "{0:#,##0.00}";
            xrTableCell6.Weight = 0.9319671630859375D;
            // 
            // xrTableCell7
            // 
            xrTableCell7.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Dados_NFe.NFe_Situacao") });
            xrTableCell7.EvenStyleName = "xrControlStyle1";
            xrTableCell7.Multiline = true;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrTableCell7.Weight = 0.2755438232421875D;
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 24F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 30F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // pageHeaderBand1
            // 
            pageHeaderBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPageInfo1, xrLabel47, xrLabel46, xrLabel9, xrLabel31, xrLabel30, xrLabel13, xrLabel12, xrLabel22, xrLabel17, xrLabel23, xrLabel24, xrLabel25, xrLabel26, xrLine3 });
            pageHeaderBand1.HeightF = 87.32805F;
            pageHeaderBand1.Name = "pageHeaderBand1";
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Font = new System.Drawing.Font("Segoe UI Light", 8.25F);
            xrPageInfo1.ForeColor = System.Drawing.Color.Gray;
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(527.7868F, 19.99999F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(221.5616F, 20F);
            xrPageInfo1.StyleName = "PageInfo";
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseForeColor = false;
            xrPageInfo1.StylePriority.UsePadding = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrPageInfo1.TextFormatString = "{0:d\' de \'MMMM\' de \'yyyy HH:mm:ss}";
            // 
            // xrLabel47
            // 
            xrLabel47.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding(TipoData, "Text", "") });
            xrLabel47.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(612.5804F, 43.7239F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel47.SizeF = new System.Drawing.SizeF(137.4195F, 20.52081F);
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UsePadding = false;

            // 
            // TipoData
            // 
            TipoData.Name = "TipoData";
            TipoData.Visible = false;
            // 
            // xrLabel46
            // 
            xrLabel46.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel46.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(521.4376F, 43.7239F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel46.SizeF = new System.Drawing.SizeF(91.14276F, 20.52081F);
            xrLabel46.StylePriority.UseBackColor = false;
            xrLabel46.StylePriority.UseFont = false;
            xrLabel46.StylePriority.UsePadding = false;
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.Text = "Filtro de data:";
            xrLabel46.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.Font = new System.Drawing.Font("Segoe UI Light", 20.25F);
            xrLabel9.ForeColor = System.Drawing.Color.SteelBlue;
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            xrLabel9.SizeF = new System.Drawing.SizeF(527.7868F, 40F);
            xrLabel9.StyleName = "Title";
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseForeColor = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Notas fiscais emitidas";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel31
            // 
            xrLabel31.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding(Tipo, "Text", "") });
            xrLabel31.Font = new System.Drawing.Font("Arial", 9F);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(350.4886F, 44.24474F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel31.SizeF = new System.Drawing.SizeF(142.0572F, 19.99998F);
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.Text = "xrLabel31";
            // 
            // Tipo
            // 
            Tipo.Description = "Parameter1";
            Tipo.Name = "Tipo";
            Tipo.Visible = false;
            // 
            // xrLabel30
            // 
            xrLabel30.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel30.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(300.4544F, 44.24477F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel30.SizeF = new System.Drawing.SizeF(50.03424F, 19.99998F);
            xrLabel30.StylePriority.UseBackColor = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "Tipo:";
            xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding(Modelo, "Text", "") });
            xrLabel13.Font = new System.Drawing.Font("Times New Roman", 9F);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(350.4886F, 64.24471F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel13.SizeF = new System.Drawing.SizeF(142.0572F, 20.00002F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.Text = "xrLabel13";
            // 
            // Modelo
            // 
            Modelo.Name = "Modelo";
            Modelo.Visible = false;
            // 
            // xrLabel12
            // 
            xrLabel12.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel12.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(300.4544F, 64.24474F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel12.SizeF = new System.Drawing.SizeF(50.03424F, 20.00004F);
            xrLabel12.StylePriority.UseBackColor = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Modelo:";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel22
            // 
            xrLabel22.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel22.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0.2885977F, 44.24474F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel22.SizeF = new System.Drawing.SizeF(35.64308F, 20F);
            xrLabel22.StylePriority.UseBackColor = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.Text = "Filial:";
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding(Filial, "Text", "") });
            xrLabel17.Font = new System.Drawing.Font("Arial", 9F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(35.93168F, 44.24477F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel17.SizeF = new System.Drawing.SizeF(242.9253F, 19.99998F);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.Text = "xrLabel17";
            // 
            // Filial
            // 
            Filial.Name = "Filial";
            Filial.Visible = false;
            // 
            // xrLabel23
            // 
            xrLabel23.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel23.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0F, 64.24474F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel23.SizeF = new System.Drawing.SizeF(35.93168F, 20F);
            xrLabel23.StylePriority.UseBackColor = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.Text = "De:";
            // 
            // xrLabel24
            // 
            xrLabel24.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding(DataIN, "Text", "{0:dd/MM/yyyy}") });
            xrLabel24.Font = new System.Drawing.Font("Arial", 9F);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(35.93168F, 64.24474F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel24.SizeF = new System.Drawing.SizeF(101.7453F, 20.00002F);
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.Text = "xrLabel24";
            // 
            // DataIN
            // 
            DataIN.Name = "DataIN";
            DataIN.Type = typeof(System.DateTime);
            DataIN.Visible = false;
            // 
            // xrLabel25
            // 
            xrLabel25.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel25.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(137.677F, 64.24474F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel25.SizeF = new System.Drawing.SizeF(26.0759F, 20.00002F);
            xrLabel25.StylePriority.UseBackColor = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.Text = "até:";
            // 
            // xrLabel26
            // 
            xrLabel26.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding(DataFN, "Text", "{0:dd/MM/yyyy}") });
            xrLabel26.Font = new System.Drawing.Font("Arial", 9F);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(163.7529F, 64.24471F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel26.SizeF = new System.Drawing.SizeF(115.1041F, 20.00002F);
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.Text = "xrLabel26";
            // 
            // DataFN
            // 
            DataFN.Name = "DataFN";
            DataFN.Type = typeof(System.DateTime);
            DataFN.Visible = false;
            // 
            // xrLine3
            // 
            xrLine3.BorderWidth = 1F;
            xrLine3.ForeColor = System.Drawing.Color.CornflowerBlue;
            xrLine3.LineWidth = 2F;
            xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 39.99999F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new System.Drawing.SizeF(749.9999F, 2.232143F);
            xrLine3.StylePriority.UseBorderWidth = false;
            xrLine3.StylePriority.UseForeColor = false;
            // 
            // xrLabel15
            // 
            xrLabel15.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel15.BorderWidth = 1F;
            xrLabel15.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel15.ForeColor = System.Drawing.Color.Black;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(83.61971F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel15.SizeF = new System.Drawing.SizeF(79.56878F, 22.08334F);
            xrLabel15.StyleName = "FieldCaption";
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseBorderWidth = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseForeColor = false;
            xrLabel15.StylePriority.UsePadding = false;
            xrLabel15.Text = "Autorização";
            // 
            // xrLabel18
            // 
            xrLabel18.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel18.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel18.ForeColor = System.Drawing.Color.Black;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(204.6121F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel18.SizeF = new System.Drawing.SizeF(353.9761F, 22.08335F);
            xrLabel18.StyleName = "FieldCaption";
            xrLabel18.StylePriority.UseBackColor = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseForeColor = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.Text = "Chave acesso";
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel16.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel16.ForeColor = System.Drawing.Color.Black;
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(163.1885F, 3.532127E-05F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel16.SizeF = new System.Drawing.SizeF(41.4236F, 22.08331F);
            xrLabel16.StyleName = "FieldCaption";
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseForeColor = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.Text = "Seq.";
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel6.ForeColor = System.Drawing.Color.Black;
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(722.4454F, 3.532127E-05F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel6.SizeF = new System.Drawing.SizeF(27.55438F, 22.08331F);
            xrLabel6.StyleName = "FieldCaption";
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseForeColor = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Sit";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel1.ForeColor = System.Drawing.Color.Black;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(558.5882F, 3.532127E-05F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel1.SizeF = new System.Drawing.SizeF(70.66046F, 22.08334F);
            xrLabel1.StyleName = "FieldCaption";
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseForeColor = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "Num. NF";
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel2.BorderWidth = 1F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel2.ForeColor = System.Drawing.Color.Black;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel2.SizeF = new System.Drawing.SizeF(83.61971F, 22.08334F);
            xrLabel2.StyleName = "FieldCaption";
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseBorderWidth = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseForeColor = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.Text = "Data venda";
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel3.ForeColor = System.Drawing.Color.Black;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(629.2487F, 3.532127E-05F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel3.SizeF = new System.Drawing.SizeF(93.19659F, 22.08333F);
            xrLabel3.StyleName = "FieldCaption";
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseForeColor = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Total Final";
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // pageFooterBand1
            // 
            pageFooterBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel4, xrPageInfo2, lblAviso, xrLabel33 });
            pageFooterBand1.HeightF = 96.56471F;
            pageFooterBand1.Name = "pageFooterBand1";
            // 
            // xrLabel4
            // 
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel4.ForeColor = System.Drawing.Color.Gray;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 76.56471F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel4.SizeF = new System.Drawing.SizeF(140.625F, 19.99999F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseForeColor = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "https://www.erp-vendor.example";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrPageInfo2
            // 
            xrPageInfo2.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrPageInfo2.ForeColor = System.Drawing.Color.Gray;
            xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(626.7263F, 76.56471F);
            xrPageInfo2.Name = "xrPageInfo2";
            xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrPageInfo2.SizeF = new System.Drawing.SizeF(123.2737F, 20F);
            xrPageInfo2.StylePriority.UseFont = false;
            xrPageInfo2.StylePriority.UseForeColor = false;
            xrPageInfo2.StylePriority.UsePadding = false;
            xrPageInfo2.StylePriority.UseTextAlignment = false;
            xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            xrPageInfo2.TextFormatString = "Página {0} de {1}";
            // 
            // lblAviso
            // 
            lblAviso.BorderColor = System.Drawing.Color.Transparent;
            lblAviso.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            lblAviso.LocationFloat = new DevExpress.Utils.PointFloat(0.2886101F, 22.95822F);
            lblAviso.Name = "lblAviso";
            lblAviso.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            lblAviso.SizeF = new System.Drawing.SizeF(749.0598F, 51.29166F);
            lblAviso.StylePriority.UseBorderColor = false;
            lblAviso.StylePriority.UseFont = false;
            lblAviso.StylePriority.UseTextAlignment = false;
            lblAviso.Text = resources.GetString("lblAviso.Text");
            lblAviso.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopJustify;
            // 
            // xrLabel33
            // 
            xrLabel33.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(0F, 3.518493F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel33.SizeF = new System.Drawing.SizeF(705.2083F, 18.99999F);
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.Text = "Legenda da situação: A - Autorizada | P - Pendente | I - Inutilizada | C - Cance" +
    "lada | T - Contingência";
            // 
            // reportFooterBand1
            // 
            reportFooterBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTotaisPorSituacao, xrLabel45, xrLabel10, xrLabel11 });
            reportFooterBand1.HeightF = 129.1401F;
            reportFooterBand1.Name = "reportFooterBand1";
            // 
            // xrTotaisPorSituacao
            // 
            xrTotaisPorSituacao.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel44, xrLabel43, xrLabel42, xrLabel41, xrLabel40, xrLabel39, xrLabel38, xrLabel21, xrLabel28, xrLabel29, xrLabel35, xrLabel14, xrLabel36, xrLabel37, xrLabel27 });
            xrTotaisPorSituacao.LocationFloat = new DevExpress.Utils.PointFloat(263.9176F, 25.80097F);
            xrTotaisPorSituacao.Name = "xrTotaisPorSituacao";
            xrTotaisPorSituacao.SizeF = new System.Drawing.SizeF(458.5277F, 101.2876F);
            // 
            // xrLabel44
            // 
            xrLabel44.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantEnviada") });
            xrLabel44.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel44.ForeColor = System.Drawing.Color.Black;
            xrLabel44.FormattingRules.Add(formattingPendente);
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(240.453F, 80.58335F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel44.SizeF = new System.Drawing.SizeF(126.0354F, 19.99999F);
            xrLabel44.StyleName = "FieldCaption";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel44.Summary = xrSummary1;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UseForeColor = false;
            xrLabel44.StylePriority.UsePadding = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel44.TextFormatString = "({0} Notas)";
            // 
            // formattingPendente
            // 
            formattingPendente.Condition = "Sum([TotalEnviada]) <= 0";
            formattingPendente.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            formattingPendente.Name = "formattingPendente";
            // 
            // xrLabel43
            // 
            xrLabel43.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantContingencia") });
            xrLabel43.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel43.ForeColor = System.Drawing.Color.Black;
            xrLabel43.FormattingRules.Add(formattingContingencia);
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(240.453F, 60.58336F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel43.SizeF = new System.Drawing.SizeF(126.0354F, 19.99999F);
            xrLabel43.StyleName = "FieldCaption";
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel43.Summary = xrSummary4;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UseForeColor = false;
            xrLabel43.StylePriority.UsePadding = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel43.TextFormatString = "({0} Notas)";
            // 
            // formattingContingencia
            // 
            formattingContingencia.Condition = "SUM([TotalContingencia]) <= 0";
            formattingContingencia.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            formattingContingencia.Name = "formattingContingencia";
            // 
            // xrLabel42
            // 
            xrLabel42.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantInutilizada") });
            xrLabel42.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel42.ForeColor = System.Drawing.Color.Black;
            xrLabel42.FormattingRules.Add(formattingInutilizadas);
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(240.453F, 40.58336F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel42.SizeF = new System.Drawing.SizeF(126.0354F, 20F);
            xrLabel42.StyleName = "FieldCaption";
            xrSummary5.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel42.Summary = xrSummary5;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseForeColor = false;
            xrLabel42.StylePriority.UsePadding = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel42.TextFormatString = "({0} Notas)";
            // 
            // formattingInutilizadas
            // 
            formattingInutilizadas.Condition = "SUM([TotalInutilizada]) <= 0";
            formattingInutilizadas.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            formattingInutilizadas.Name = "formattingInutilizadas";
            // 
            // xrLabel41
            // 
            xrLabel41.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantCancelada") });
            xrLabel41.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel41.ForeColor = System.Drawing.Color.Black;
            xrLabel41.FormattingRules.Add(formattingCanceladas);
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(240.0376F, 20.58336F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel41.SizeF = new System.Drawing.SizeF(126.4508F, 20F);
            xrLabel41.StyleName = "FieldCaption";
            xrSummary6.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel41.Summary = xrSummary6;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UseForeColor = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel41.TextFormatString = "({0} Notas)";
            // 
            // formattingCanceladas
            // 
            formattingCanceladas.Condition = "SUM([TotalCancelada]) <= 0";
            formattingCanceladas.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            formattingCanceladas.Name = "formattingCanceladas";
            // 
            // xrLabel40
            // 
            xrLabel40.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantAutorizada") });
            xrLabel40.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel40.ForeColor = System.Drawing.Color.Black;
            xrLabel40.FormattingRules.Add(formattingAutorizadas);
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(240.4531F, 0.5833664F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel40.SizeF = new System.Drawing.SizeF(126.0353F, 20F);
            xrLabel40.StyleName = "FieldCaption";
            xrSummary7.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel40.Summary = xrSummary7;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseForeColor = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel40.TextFormatString = "({0} Notas)";
            // 
            // formattingAutorizadas
            // 
            formattingAutorizadas.Condition = "SUM([TotalAutorizada]) <= 0";
            formattingAutorizadas.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            formattingAutorizadas.Name = "formattingAutorizadas";
            // 
            // xrLabel39
            // 
            xrLabel39.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalEnviada") });
            xrLabel39.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel39.ForeColor = System.Drawing.Color.Black;
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(366.899F, 80.58336F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel39.SizeF = new System.Drawing.SizeF(91.62372F, 20.00001F);
            xrLabel39.StyleName = "FieldCaption";
            xrSummary8.FormatString = "{0:#,##0.00}";
            xrSummary8.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel39.Summary = xrSummary8;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseForeColor = false;
            xrLabel39.StylePriority.UsePadding = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel38
            // 
            xrLabel38.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel38.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel38.ForeColor = System.Drawing.Color.Black;
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(124.9933F, 80.58335F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel38.SizeF = new System.Drawing.SizeF(115.0443F, 20.00001F);
            xrLabel38.StyleName = "FieldCaption";
            xrLabel38.StylePriority.UseBackColor = false;
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseForeColor = false;
            xrLabel38.StylePriority.UsePadding = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Total Pendente:";
            xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            xrLabel21.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalAutorizada") });
            xrLabel21.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel21.ForeColor = System.Drawing.Color.Black;
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(366.8991F, 0.5833473F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel21.SizeF = new System.Drawing.SizeF(91.6286F, 19.99999F);
            xrLabel21.StyleName = "FieldCaption";
            xrSummary9.FormatString = "{0:#,##0.00}";
            xrSummary9.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel21.Summary = xrSummary9;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseForeColor = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel28
            // 
            xrLabel28.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel28.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel28.ForeColor = System.Drawing.Color.Black;
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(125.0029F, 20.58336F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel28.SizeF = new System.Drawing.SizeF(115.0347F, 20F);
            xrLabel28.StyleName = "FieldCaption";
            xrLabel28.StylePriority.UseBackColor = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseForeColor = false;
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "Total Canceladas:";
            xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            xrLabel29.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalCancelada") });
            xrLabel29.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel29.ForeColor = System.Drawing.Color.Black;
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(366.8991F, 20.58337F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel29.SizeF = new System.Drawing.SizeF(91.62384F, 20F);
            xrLabel29.StyleName = "FieldCaption";
            xrSummary10.FormatString = "{0:#,##0.00}";
            xrSummary10.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel29.Summary = xrSummary10;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseForeColor = false;
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel35
            // 
            xrLabel35.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalInutilizada") });
            xrLabel35.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel35.ForeColor = System.Drawing.Color.Black;
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(366.899F, 40.58335F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel35.SizeF = new System.Drawing.SizeF(91.6239F, 20F);
            xrLabel35.StyleName = "FieldCaption";
            xrSummary11.FormatString = "{0:#,##0.00}";
            xrSummary11.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel35.Summary = xrSummary11;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UseForeColor = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            xrLabel14.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel14.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel14.ForeColor = System.Drawing.Color.Black;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(125.0028F, 40.58336F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel14.SizeF = new System.Drawing.SizeF(115.03F, 20F);
            xrLabel14.StyleName = "FieldCaption";
            xrLabel14.StylePriority.UseBackColor = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseForeColor = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Total Inutilizadas:";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel36
            // 
            xrLabel36.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel36.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel36.ForeColor = System.Drawing.Color.Black;
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(124.9981F, 60.58336F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel36.SizeF = new System.Drawing.SizeF(115.03F, 20F);
            xrLabel36.StyleName = "FieldCaption";
            xrLabel36.StylePriority.UseBackColor = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseForeColor = false;
            xrLabel36.StylePriority.UsePadding = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Total Contingências:";
            xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel37
            // 
            xrLabel37.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "TotalContingencia") });
            xrLabel37.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            xrLabel37.ForeColor = System.Drawing.Color.Black;
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(366.899F, 60.58337F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel37.SizeF = new System.Drawing.SizeF(91.6239F, 19.99999F);
            xrLabel37.StyleName = "FieldCaption";
            xrSummary12.FormatString = "{0:#,##0.00}";
            xrSummary12.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel37.Summary = xrSummary12;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseForeColor = false;
            xrLabel37.StylePriority.UsePadding = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel27
            // 
            xrLabel27.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel27.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel27.ForeColor = System.Drawing.Color.Black;
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(125.0076F, 0.5833664F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel27.SizeF = new System.Drawing.SizeF(115.03F, 20F);
            xrLabel27.StyleName = "FieldCaption";
            xrLabel27.StylePriority.UseBackColor = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseForeColor = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Total Autorizadas:";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel45
            // 
            xrLabel45.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel45.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantAutorizada") });
            xrLabel45.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel45.ForeColor = System.Drawing.Color.Black;
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(503.96F, 3.171285F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel45.SizeF = new System.Drawing.SizeF(125.2887F, 20F);
            xrLabel45.StylePriority.UseBackColor = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UseForeColor = false;
            xrLabel45.StylePriority.UsePadding = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrSummary13.Func = DevExpress.XtraReports.UI.SummaryFunc.Count;
            xrSummary13.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel45.Summary = xrSummary13;
            xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            xrLabel45.TextFormatString = "({0} Notas)";
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel10.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] { new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total_Final") });
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel10.ForeColor = System.Drawing.Color.Black;
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(629.2487F, 3.171285F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel10.SizeF = new System.Drawing.SizeF(93.19653F, 20F);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseForeColor = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrSummary14.FormatString = "{0:#,##0.00}";
            xrSummary14.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel10.Summary = xrSummary14;
            xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            xrLabel11.BackColor = System.Drawing.Color.Gainsboro;
            xrLabel11.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            xrLabel11.ForeColor = System.Drawing.Color.Black;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(437.6404F, 3.171285F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xrLabel11.SizeF = new System.Drawing.SizeF(66.30533F, 20F);
            xrLabel11.StylePriority.UseBackColor = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseForeColor = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrSummary16.Func = DevExpress.XtraReports.UI.SummaryFunc.Count;
            xrLabel11.Summary = xrSummary16;
            xrLabel11.Text = "Total Geral:";
            xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // Title
            // 
            Title.BackColor = System.Drawing.Color.Transparent;
            Title.BorderColor = System.Drawing.Color.Black;
            Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            Title.BorderWidth = 1F;
            Title.Font = new System.Drawing.Font("Times New Roman", 20F, System.Drawing.FontStyle.Bold);
            Title.ForeColor = System.Drawing.Color.Maroon;
            Title.Name = "Title";
            // 
            // FieldCaption
            // 
            FieldCaption.BackColor = System.Drawing.Color.Transparent;
            FieldCaption.BorderColor = System.Drawing.Color.Black;
            FieldCaption.Borders = DevExpress.XtraPrinting.BorderSide.None;
            FieldCaption.BorderWidth = 1F;
            FieldCaption.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            FieldCaption.ForeColor = System.Drawing.Color.Maroon;
            FieldCaption.Name = "FieldCaption";
            // 
            // PageInfo
            // 
            PageInfo.BackColor = System.Drawing.Color.Transparent;
            PageInfo.BorderColor = System.Drawing.Color.Black;
            PageInfo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            PageInfo.BorderWidth = 1F;
            PageInfo.Font = new System.Drawing.Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold);
            PageInfo.ForeColor = System.Drawing.Color.Black;
            PageInfo.Name = "PageInfo";
            // 
            // DataField
            // 
            DataField.BackColor = System.Drawing.Color.Transparent;
            DataField.BorderColor = System.Drawing.Color.Black;
            DataField.Borders = DevExpress.XtraPrinting.BorderSide.None;
            DataField.BorderWidth = 1F;
            DataField.Font = new System.Drawing.Font("Times New Roman", 10F);
            DataField.ForeColor = System.Drawing.Color.Black;
            DataField.Name = "DataField";
            DataField.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // TotalAutorizada
            // 
            TotalAutorizada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'A\', [Total_Final], 0)";
            TotalAutorizada.Name = "TotalAutorizada";
            // 
            // TotalCancelada
            // 
            TotalCancelada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'C\', [Total_Final], 0)";
            TotalCancelada.Name = "TotalCancelada";
            // 
            // Protcolo
            // 
            Protcolo.Expression = resources.GetString("Protcolo.Expression");
            Protcolo.Name = "Protcolo";
            // 
            // TotalInutilizada
            // 
            TotalInutilizada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'I\', [Total_Final], 0)";
            TotalInutilizada.Name = "TotalInutilizada";
            // 
            // TotalContingencia
            // 
            TotalContingencia.Expression = "iif([Dados_NFe.NFe_Situacao] == \'T\', [Total_Final], 0)";
            TotalContingencia.Name = "TotalContingencia";
            // 
            // TotalEnviada
            // 
            TotalEnviada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'P\', [Total_Final], 0)";
            TotalEnviada.Name = "TotalEnviada";
            // 
            // DataAutorizacao
            // 
            DataAutorizacao.Expression = "Iif(GetYear([Dados_NFe.Data_Autorizacao]) == 1900 , \'\'  , [Dados_NFe.Data_Autorizac" +
    "ao])";
            DataAutorizacao.Name = "DataAutorizacao";
            // 
            // QuantAutorizada
            // 
            QuantAutorizada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'A\', 1, 0)";
            QuantAutorizada.Name = "QuantAutorizada";
            // 
            // QuantCancelada
            // 
            QuantCancelada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'C\', 1, 0)";
            QuantCancelada.Name = "QuantCancelada";
            // 
            // QuantInutilizada
            // 
            QuantInutilizada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'I\', 1, 0)";
            QuantInutilizada.Name = "QuantInutilizada";
            // 
            // QuantEnviada
            // 
            QuantEnviada.Expression = "iif([Dados_NFe.NFe_Situacao] == \'P\', 1, 0)";
            QuantEnviada.Name = "QuantEnviada";
            // 
            // QuantContingencia
            // 
            QuantContingencia.Expression = "iif([Dados_NFe.NFe_Situacao] == \'T\', 1, 0)";
            QuantContingencia.Name = "QuantContingencia";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel15, xrLabel3, xrLabel18, xrLabel16, xrLabel6, xrLabel1, xrLabel2 });
            GroupHeader1.HeightF = 22.08338F;
            GroupHeader1.Name = "GroupHeader1";
            GroupHeader1.RepeatEveryPage = true;
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(248)))), ((int)(((byte)(250)))));
            xrControlStyle1.Name = "xrControlStyle1";
            xrControlStyle1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(Entity.Movimento);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(Entity.Movimento);
            objectDataSource1.Name = "objectDataSource1";


            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, TopMargin, BottomMargin, pageHeaderBand1, pageFooterBand1, reportFooterBand1, GroupHeader1 });
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] { TotalAutorizada, TotalCancelada, Protcolo, TotalInutilizada, TotalContingencia, TotalEnviada, DataAutorizacao, QuantAutorizada, QuantCancelada, QuantInutilizada, QuantEnviada, QuantContingencia });
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            this.DataSource = objectDataSource1;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] { formattingAutorizadas, formattingCanceladas, formattingInutilizadas, formattingContingencia, formattingPendente });
            this.Margins = new System.Drawing.Printing.Margins(38, 39, 24, 30);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] { Filial, DataIN, DataFN, Modelo, Tipo, TipoData });
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { Title, FieldCaption, PageInfo, DataField, xrControlStyle1 });
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
