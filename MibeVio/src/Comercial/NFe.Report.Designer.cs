#pragma warning disable 1591

namespace MibeVio.Comercial {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using DevExpress.XtraReports;
    using DevExpress.XtraReports.UI;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraPrinting;
    
    public partial class NFe_Report : DevExpress.XtraReports.UI.XtraReport {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.pageHeaderBand1 = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrPanel24 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblHora_Saida = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel19 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Bairro = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel18 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblData_Saida = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel16 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Endereco = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel13 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Nome = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel12 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEmitente__CNPJ = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEmitente_IE_ST = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEmitente__IE = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblProtocolo_Autorizacao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel8 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblOperacao__Nome = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.barCode = new DevExpress.XtraReports.UI.XRBarCode();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblChave_Acesso = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblNFe_Serie2 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblNFe_Numero = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTipo_NF = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.imgLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.lblEmitente__Nome = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEmitente__Endereco = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblRecebemos = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblNFe_Num = new DevExpress.XtraReports.UI.XRLabel();
            this.lblNFe_Serie = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel61 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel62 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrPanel14 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__CNPJ = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel15 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblData_Emissao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel17 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__CEP = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel20 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Cidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel21 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel22 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Fone = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel22 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__UF = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel23 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__IE = new DevExpress.XtraReports.UI.XRLabel();
            this.Emitente__Nome = new DevExpress.XtraReports.Parameters.Parameter();
            this.NFe_Num__Header = new DevExpress.XtraReports.Parameters.Parameter();
            this.NFe_Serie__Header = new DevExpress.XtraReports.Parameters.Parameter();
            this.pageFooterBand1 = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPanel54 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblInfoFisco = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel60 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel53 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel56 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblInfo_Comp = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel54 = new DevExpress.XtraReports.UI.XRLabel();
            this.reportHeaderBand1 = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FieldCaption = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageInfo = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataField = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Emitente__IE = new DevExpress.XtraReports.Parameters.Parameter();
            this.Emitente__CNPJ = new DevExpress.XtraReports.Parameters.Parameter();
            this.NFe_Num = new DevExpress.XtraReports.Parameters.Parameter();
            this.NFe_Serie = new DevExpress.XtraReports.Parameters.Parameter();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrPanel52 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel63 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Peso_Liq = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel48 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Especie = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel46 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_IE = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel45 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_UF = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel41 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel44 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblPlaca_UF = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel39 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCodigo_ANTT = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel36 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel40 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_Total_Nota = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel35 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_IPI = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel33 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel34 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_Desconto = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel32 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_Seguro = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel29 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_ICMS_ST = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel28 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblBase_ICMS_ST = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel25 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblFatura = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel26 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblBase_ICMS = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel27 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_ICMS = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel30 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotal_Produtos = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel31 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_Frete = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel34 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel36 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValor_Desp_Acessoriais = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel38 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel37 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel41 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Razao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel38 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblFrete_Tipo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel40 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblPlaca_Veiculo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel42 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel46 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_CNPJ = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel43 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Endereco = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel44 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Cidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel47 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel48 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Qtde = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel49 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel55 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Marca = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel50 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel57 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Numeracao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel51 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel59 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTransp_Peso_Bruto = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel50 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.ghdEntrega = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.panelEnderecoEntrega = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel57 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel65 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblRecebedorFone = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel56 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel58 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEntregaUf = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel58 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel67 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEntregaCidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel59 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel69 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEntregaCep = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel60 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel71 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblInscricaoEstadual = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel61 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel73 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblRecebedorCnpj = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel75 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel62 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel76 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblRecebedorNome = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel63 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel78 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEntregaLogradouro = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel65 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel82 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEntregaBairro = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {this.xrTable1});
            this.Detail.HeightF = 19.79166F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SortFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("Linha", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("ID", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.Detail.StyleName = "DataField";
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTable1.Font = new System.Drawing.Font("Times New Roman", 7F);
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0.51F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow1});
            this.xrTable1.SizeF = new System.Drawing.SizeF(747.4854F, 19.79166F);
            this.xrTable1.StylePriority.UseBorders = false;
            this.xrTable1.StylePriority.UseFont = false;
            this.xrTable1.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.xrTable1_BeforePrint);
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell2,
            this.xrTableCell3,
            this.xrTableCell4,
            this.xrTableCell5,
            this.xrTableCell6,
            this.xrTableCell13,
            this.xrTableCell14,
            this.xrTableCell15,
            this.xrTableCell16,
            this.xrTableCell25,
            this.xrTableCell26,
            this.xrTableCell27,
            this.xrTableCell28});
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 1;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Produto.getCodigo_PadraoFilial]")});
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Weight = 0.762123188365182D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Produto.getNomeNota]")});
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Weight = 2.4634159360407666D;
            // 
            // xrTableCell3
            // 
            this.xrTableCell3.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Produto.NCM]")});
            this.xrTableCell3.Name = "xrTableCell3";
            this.xrTableCell3.StylePriority.UseTextAlignment = false;
            this.xrTableCell3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrTableCell3.Weight = 0.6947534024704627D;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getCSOorCST]")});
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrTableCell4.Weight = 0.4696422997804293D;
            // 
            // xrTableCell5
            // 
            this.xrTableCell5.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[CFOP]")});
            this.xrTableCell5.Name = "xrTableCell5";
            this.xrTableCell5.StylePriority.UseTextAlignment = false;
            this.xrTableCell5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrTableCell5.Weight = 0.3736308012109101D;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Produto.Unidade.Unidade]")});
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            this.xrTableCell6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrTableCell6.Weight = 0.463807835487797D;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getQtde_str]")});
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell13.Weight = 0.5474047519657491D;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getValorUnitToStringMask]")});
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell14.Weight = 0.7997269867420842D;
            // 
            // xrTableCell15
            // 
            this.xrTableCell15.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[Valor_Total]")});
            this.xrTableCell15.Name = "xrTableCell15";
            this.xrTableCell15.StylePriority.UseTextAlignment = false;
            this.xrTableCell15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell15.TextFormatString = "{0:#,##0.00}";
            this.xrTableCell15.Weight = 0.9063657891420889D;
            // 
            // xrTableCell16
            // 
            this.xrTableCell16.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getBase_ICMS]")});
            this.xrTableCell16.Name = "xrTableCell16";
            this.xrTableCell16.StylePriority.UseTextAlignment = false;
            this.xrTableCell16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell16.Weight = 0.6683395076677965D;
            // 
            // xrTableCell25
            // 
            this.xrTableCell25.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getValor_ICMS]")});
            this.xrTableCell25.Name = "xrTableCell25";
            this.xrTableCell25.StylePriority.UseTextAlignment = false;
            this.xrTableCell25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell25.Weight = 0.7911390254702235D;
            // 
            // xrTableCell26
            // 
            this.xrTableCell26.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getValor_IPI]")});
            this.xrTableCell26.Name = "xrTableCell26";
            this.xrTableCell26.StylePriority.UseTextAlignment = false;
            this.xrTableCell26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell26.Weight = 0.47362282835429176D;
            // 
            // xrTableCell27
            // 
            this.xrTableCell27.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getIcmsPercentual]")});
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell27.StylePriority.UseTextAlignment = false;
            this.xrTableCell27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell27.Weight = 0.455455718276855D;
            // 
            // xrTableCell28
            // 
            this.xrTableCell28.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "[getIpiPercentual]")});
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.StylePriority.UseTextAlignment = false;
            this.xrTableCell28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrTableCell28.Weight = 0.455455718276855D;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 30F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 30F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // pageHeaderBand1
            // 
            this.pageHeaderBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel24,
            this.xrPanel19,
            this.xrPanel18,
            this.xrPanel16,
            this.xrPanel13,
            this.xrLabel13,
            this.xrPanel12,
            this.xrPanel11,
            this.xrPanel10,
            this.xrPanel9,
            this.xrPanel8,
            this.xrPanel6,
            this.lblNFe_Serie2,
            this.lblNFe_Numero,
            this.lblTipo_NF,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2,
            this.xrLine1,
            this.xrPanel5,
            this.xrPanel1,
            this.xrPanel2,
            this.xrPanel3,
            this.xrPanel4,
            this.xrPageInfo2,
            this.xrPanel14,
            this.xrPanel15,
            this.xrPanel17,
            this.xrPanel20,
            this.xrPanel21,
            this.xrPanel22,
            this.xrPanel23});
            this.pageHeaderBand1.HeightF = 351.3298F;
            this.pageHeaderBand1.Name = "pageHeaderBand1";
            // 
            // xrPanel24
            // 
            this.xrPanel24.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel24.CanGrow = false;
            this.xrPanel24.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel25,
            this.lblHora_Saida});
            this.xrPanel24.LocationFloat = new DevExpress.Utils.PointFloat(634.8309F, 322.2934F);
            this.xrPanel24.Name = "xrPanel24";
            this.xrPanel24.SizeF = new System.Drawing.SizeF(113.1693F, 27.5F);
            this.xrPanel24.StylePriority.UseBorders = false;
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel25.CanGrow = false;
            this.xrLabel25.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 0.710144F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(100.0001F, 8.419983F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.Text = "HORA DE ENTRADA/SAÍDA";
            // 
            // lblHora_Saida
            // 
            this.lblHora_Saida.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblHora_Saida.CanGrow = false;
            this.lblHora_Saida.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblHora_Saida.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10.41995F);
            this.lblHora_Saida.Name = "lblHora_Saida";
            this.lblHora_Saida.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblHora_Saida.SizeF = new System.Drawing.SizeF(103.1694F, 15.79001F);
            this.lblHora_Saida.StylePriority.UseBorders = false;
            this.lblHora_Saida.StylePriority.UseFont = false;
            // 
            // xrPanel19
            // 
            this.xrPanel19.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel19.CanGrow = false;
            this.xrPanel19.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel20,
            this.lblCliente__Bairro});
            this.xrPanel19.LocationFloat = new DevExpress.Utils.PointFloat(311.7083F, 294.7934F);
            this.xrPanel19.Name = "xrPanel19";
            this.xrPanel19.SizeF = new System.Drawing.SizeF(205.3719F, 27.50003F);
            this.xrPanel19.StylePriority.UseBorders = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel20.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.Text = "BAIRRO/DISTRITO";
            // 
            // lblCliente__Bairro
            // 
            this.lblCliente__Bairro.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Bairro.CanGrow = false;
            this.lblCliente__Bairro.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__Bairro.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 10F);
            this.lblCliente__Bairro.Name = "lblCliente__Bairro";
            this.lblCliente__Bairro.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Bairro.SizeF = new System.Drawing.SizeF(199F, 14.9201F);
            this.lblCliente__Bairro.StylePriority.UseBorders = false;
            this.lblCliente__Bairro.StylePriority.UseFont = false;
            this.lblCliente__Bairro.WordWrap = false;
            // 
            // xrPanel18
            // 
            this.xrPanel18.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel18.CanGrow = false;
            this.xrPanel18.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel19,
            this.lblData_Saida});
            this.xrPanel18.LocationFloat = new DevExpress.Utils.PointFloat(634.8309F, 294.7934F);
            this.xrPanel18.Name = "xrPanel18";
            this.xrPanel18.SizeF = new System.Drawing.SizeF(113.1693F, 27.5F);
            this.xrPanel18.StylePriority.UseBorders = false;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel19.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 0F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(100.0001F, 8.419983F);
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.Text = "DATA DE ENTRADA/SAÍDA";
            // 
            // lblData_Saida
            // 
            this.lblData_Saida.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblData_Saida.CanGrow = false;
            this.lblData_Saida.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblData_Saida.LocationFloat = new DevExpress.Utils.PointFloat(2F, 9.999998F);
            this.lblData_Saida.Name = "lblData_Saida";
            this.lblData_Saida.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblData_Saida.SizeF = new System.Drawing.SizeF(103.1694F, 15.79001F);
            this.lblData_Saida.StylePriority.UseBorders = false;
            this.lblData_Saida.StylePriority.UseFont = false;
            // 
            // xrPanel16
            // 
            this.xrPanel16.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel16.CanGrow = false;
            this.xrPanel16.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel17,
            this.lblCliente__Endereco});
            this.xrPanel16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 293.5034F);
            this.xrPanel16.Name = "xrPanel16";
            this.xrPanel16.SizeF = new System.Drawing.SizeF(311.7083F, 28.78992F);
            this.xrPanel16.StylePriority.UseBorders = false;
            // 
            // xrLabel17
            // 
            this.xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel17.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 1.289948F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.Text = "ENDEREÇO";
            // 
            // lblCliente__Endereco
            // 
            this.lblCliente__Endereco.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Endereco.CanGrow = false;
            this.lblCliente__Endereco.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__Endereco.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 11.28995F);
            this.lblCliente__Endereco.Name = "lblCliente__Endereco";
            this.lblCliente__Endereco.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Endereco.SizeF = new System.Drawing.SizeF(299.7083F, 15.79004F);
            this.lblCliente__Endereco.StylePriority.UseBorders = false;
            this.lblCliente__Endereco.StylePriority.UseFont = false;
            this.lblCliente__Endereco.WordWrap = false;
            // 
            // xrPanel13
            // 
            this.xrPanel13.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel13.CanGrow = false;
            this.xrPanel13.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel14,
            this.lblCliente__Nome});
            this.xrPanel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 267.2934F);
            this.xrPanel13.Name = "xrPanel13";
            this.xrPanel13.SizeF = new System.Drawing.SizeF(497.8164F, 27.5F);
            this.xrPanel13.StylePriority.UseBorders = false;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel14.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.Text = "NOME/RAZÃO SOCIAL";
            // 
            // lblCliente__Nome
            // 
            this.lblCliente__Nome.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Nome.CanGrow = false;
            this.lblCliente__Nome.CanShrink = true;
            this.lblCliente__Nome.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__Nome.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 10.42004F);
            this.lblCliente__Nome.Name = "lblCliente__Nome";
            this.lblCliente__Nome.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Nome.SizeF = new System.Drawing.SizeF(485.8164F, 15.79001F);
            this.lblCliente__Nome.StylePriority.UseBorders = false;
            this.lblCliente__Nome.StylePriority.UseFont = false;
            this.lblCliente__Nome.WordWrap = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel13.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 256.5F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(167.3128F, 10.79337F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "DESTINATÁRIO/REMETENTE";
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel12
            // 
            this.xrPanel12.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel12.CanGrow = false;
            this.xrPanel12.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel12,
            this.lblEmitente__CNPJ});
            this.xrPanel12.LocationFloat = new DevExpress.Utils.PointFloat(405.8007F, 228.5F);
            this.xrPanel12.Name = "xrPanel12";
            this.xrPanel12.SizeF = new System.Drawing.SizeF(342.1995F, 27.99998F);
            this.xrPanel12.StylePriority.UseBorders = false;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel12.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(2F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(36.19931F, 8.419998F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.Text = "CNPJ";
            // 
            // lblEmitente__CNPJ
            // 
            this.lblEmitente__CNPJ.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__CNPJ.CanGrow = false;
            this.lblEmitente__CNPJ.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEmitente__CNPJ.LocationFloat = new DevExpress.Utils.PointFloat(2F, 8.71001F);
            this.lblEmitente__CNPJ.Name = "lblEmitente__CNPJ";
            this.lblEmitente__CNPJ.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente__CNPJ.SizeF = new System.Drawing.SizeF(227.0301F, 15.78999F);
            this.lblEmitente__CNPJ.StylePriority.UseBorders = false;
            this.lblEmitente__CNPJ.StylePriority.UseFont = false;
            this.lblEmitente__CNPJ.Text = "lblEmitente__CNPJ";
            // 
            // xrPanel11
            // 
            this.xrPanel11.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel11.CanGrow = false;
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel11,
            this.lblEmitente_IE_ST});
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(231.1836F, 228.5F);
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.SizeF = new System.Drawing.SizeF(175.62F, 27.99995F);
            this.xrPanel11.StylePriority.UseBorders = false;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel11.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(2F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(145.2599F, 8.419998F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.Text = "INSCRIÇÃO ESTADUAL DO SUBST. TRIB";
            // 
            // lblEmitente_IE_ST
            // 
            this.lblEmitente_IE_ST.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente_IE_ST.CanGrow = false;
            this.lblEmitente_IE_ST.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEmitente_IE_ST.LocationFloat = new DevExpress.Utils.PointFloat(2.000015F, 8.71001F);
            this.lblEmitente_IE_ST.Name = "lblEmitente_IE_ST";
            this.lblEmitente_IE_ST.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente_IE_ST.SizeF = new System.Drawing.SizeF(166.5079F, 15.78999F);
            this.lblEmitente_IE_ST.StylePriority.UseBorders = false;
            this.lblEmitente_IE_ST.StylePriority.UseFont = false;
            // 
            // xrPanel10
            // 
            this.xrPanel10.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel10.CanGrow = false;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10,
            this.lblEmitente__IE});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 228.5F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(231.1836F, 28F);
            this.xrPanel10.StylePriority.UseBorders = false;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel10.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(2.00006F, 1.289993F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.Text = "INSCRIÇÃO ESTADUAL";
            // 
            // lblEmitente__IE
            // 
            this.lblEmitente__IE.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__IE.CanGrow = false;
            this.lblEmitente__IE.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEmitente__IE.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10F);
            this.lblEmitente__IE.Name = "lblEmitente__IE";
            this.lblEmitente__IE.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
#pragma warning restore 1591
