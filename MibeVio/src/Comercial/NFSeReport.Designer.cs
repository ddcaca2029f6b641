#region Using Directives

using DevExpress.XtraPrinting;
using Entity;
using System;
using System.Drawing;
using System.Drawing.Printing;
using Util;

#endregion Using Directives

namespace MibeVio.Comercial
{
    public partial class NFSeReport : DevExpress.XtraReports.UI.XtraReport
    {
        #region Inicialização

        /// <summary>
        /// Panels span 748 units: 827 page width minus 48 and 31 side margins.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.pageHeaderBand1 = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.xrPanel22 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel54 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblLocal = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel26 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel10 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel21 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel70 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Email = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel20 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel68 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Fone = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel19 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel66 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Cidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel11 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__CEP = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel17 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel21 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Complemento = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel12 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__NumEnd = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel13 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Bairro = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel14 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Endereco = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel15 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente_RazaoSocial = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel16 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente_InscricaoMunicipal = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel18 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel23 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCliente__Cnpj = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel55 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel64 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel9 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel61 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSerieRPS = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel7 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDataRPS = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel6 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblNumeroRPS = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel4 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCodigoAutenticidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel3 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDataEmissao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblNFSe__Numero = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel8 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblOperacao__Nome = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel5 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblEmitente__Cnpj = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEmitente__Fantasia = new DevExpress.XtraReports.UI.XRLabel();
            this.imgLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.lblEmitente__Nome = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEmitente__Endereco = new DevExpress.XtraReports.UI.XRLabel();
            this.pageFooterBand1 = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPanel41 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel51 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblInformacoesComplementares = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel95 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel39 = new DevExpress.XtraReports.UI.XRPanel();
            this.lblValorLiquido = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel60 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel35 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel38 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel57 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblIssqn = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel37 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel55 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblOutrasRetencoes = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel36 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCsll = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel40 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel72 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblIr = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel44 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel80 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblInss = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel45 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel82 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCofins = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel46 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel84 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblPis = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel86 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel23 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel34 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDescontoCondicionado = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel33 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotalISSQN = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel32 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel47 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblBaseCalculo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel30 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel42 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDescontoIncondicionado = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel24 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCodAtividadeEconomica = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel25 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDedBaseCalculo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel26 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblRetido = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel27 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblValorTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel28 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel37 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblItemLC = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel29 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAliquota = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel31 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrLabel43 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAtividade__Município = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel45 = new DevExpress.XtraReports.UI.XRLabel();
            this.Title = new DevExpress.XtraReports.UI.XRControlStyle();
            this.FieldCaption = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageInfo = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DataField = new DevExpress.XtraReports.UI.XRControlStyle();
            this.formattingRule1 = new DevExpress.XtraReports.UI.FormattingRule();
            this.formattingRule2 = new DevExpress.XtraReports.UI.FormattingRule();
            this.Retido = new DevExpress.XtraReports.UI.CalculatedField();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.BackColor = System.Drawing.Color.Transparent;
            this.Detail.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Double;
            this.Detail.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel4});
            this.Detail.FillEmptySpace = true;
            this.Detail.HeightF = 16.40266F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.StyleName = "DataField";
            this.Detail.StylePriority.UseBackColor = false;
            this.Detail.StylePriority.UseBorderDashStyle = false;
            this.Detail.StylePriority.UseBorders = false;
            this.Detail.StylePriority.UsePadding = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel4.ExpressionBindings.AddRange(new DevExpress.XtraReports.UI.ExpressionBinding[] {
            new DevExpress.XtraReports.UI.ExpressionBinding("BeforePrint", "Text", "Replace([getStrDescricaoServico], \'|\', NewLine())")});
            this.xrLabel4.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(748F, 16.40266F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 31F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 28F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // pageHeaderBand1
            // 
            this.pageHeaderBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel22,
            this.xrPanel54,
            this.xrPanel10,
            this.xrPanel1,
            this.xrPanel5});
            this.pageHeaderBand1.HeightF = 340.024F;
            this.pageHeaderBand1.Name = "pageHeaderBand1";
            this.pageHeaderBand1.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPanel22
            // 
            this.xrPanel22.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel22.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel29});
            this.xrPanel22.LocationFloat = new DevExpress.Utils.PointFloat(0F, 323.1715F);
            this.xrPanel22.Name = "xrPanel22";
            this.xrPanel22.SizeF = new System.Drawing.SizeF(747.6779F, 14.44736F);
            this.xrPanel22.StylePriority.UseBorders = false;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel29.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(0.3481886F, 0F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel29.SizeF = new System.Drawing.SizeF(746.5652F, 14.50757F);
            this.xrLabel29.StylePriority.UseBorders = false;
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "Descrição dos Serviços";
            this.xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel54
            // 
            this.xrPanel54.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel54.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblLocal,
            this.xrLabel26});
            this.xrPanel54.LocationFloat = new DevExpress.Utils.PointFloat(0F, 293.23F);
            this.xrPanel54.Name = "xrPanel54";
            this.xrPanel54.SizeF = new System.Drawing.SizeF(747.4323F, 28.0097F);
            this.xrPanel54.StylePriority.UseBorders = false;
            // 
            // lblLocal
            // 
            this.lblLocal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblLocal.CanGrow = false;
            this.lblLocal.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblLocal.LocationFloat = new DevExpress.Utils.PointFloat(0F, 13.92883F);
            this.lblLocal.Name = "lblLocal";
            this.lblLocal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblLocal.SizeF = new System.Drawing.SizeF(746.8567F, 14.08087F);
            this.lblLocal.StylePriority.UseBorders = false;
            this.lblLocal.StylePriority.UseFont = false;
            this.lblLocal.StylePriority.UseTextAlignment = false;
            this.lblLocal.Text = "lblLocal";
            this.lblLocal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblLocal.WordWrap = false;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel26.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(0.5099949F, 6.103516E-05F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(746.8615F, 14.50748F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "Local dos Serviços";
            this.xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel10
            // 
            this.xrPanel10.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel10.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel21,
            this.xrPanel20,
            this.xrPanel19,
            this.xrPanel11,
            this.xrPanel17,
            this.xrPanel12,
            this.xrPanel13,
            this.xrPanel14,
            this.xrPanel15,
            this.xrPanel16,
            this.xrPanel18,
            this.xrLabel25});
            this.xrPanel10.LocationFloat = new DevExpress.Utils.PointFloat(0.2723207F, 175.0475F);
            this.xrPanel10.Name = "xrPanel10";
            this.xrPanel10.SizeF = new System.Drawing.SizeF(747.0991F, 116.5373F);
            this.xrPanel10.StylePriority.UseBorders = false;
            // 
            // xrPanel21
            // 
            this.xrPanel21.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel21.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel70,
            this.lblCliente__Email});
            this.xrPanel21.LocationFloat = new DevExpress.Utils.PointFloat(524.1553F, 83.21889F);
            this.xrPanel21.Name = "xrPanel21";
            this.xrPanel21.SizeF = new System.Drawing.SizeF(222.1793F, 33.67444F);
            this.xrPanel21.StylePriority.UseBorders = false;
            // 
            // xrLabel70
            // 
            this.xrLabel70.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel70.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel70.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 2F);
            this.xrLabel70.Name = "xrLabel70";
            this.xrLabel70.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel70.SizeF = new System.Drawing.SizeF(99.89343F, 13.70834F);
            this.xrLabel70.StylePriority.UseBorders = false;
            this.xrLabel70.StylePriority.UseFont = false;
            this.xrLabel70.StylePriority.UseTextAlignment = false;
            this.xrLabel70.Text = "e-mail";
            this.xrLabel70.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__Email
            // 
            this.lblCliente__Email.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Email.CanGrow = false;
            this.lblCliente__Email.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__Email.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 15.70834F);
            this.lblCliente__Email.Name = "lblCliente__Email";
            this.lblCliente__Email.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Email.SizeF = new System.Drawing.SizeF(220.4641F, 16.22119F);
            this.lblCliente__Email.StylePriority.UseBorders = false;
            this.lblCliente__Email.StylePriority.UseFont = false;
            this.lblCliente__Email.StylePriority.UseTextAlignment = false;
            this.lblCliente__Email.Text = "lblCliente__Email";
            this.lblCliente__Email.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__Email.WordWrap = false;
            // 
            // xrPanel20
            // 
            this.xrPanel20.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel20.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel68,
            this.lblCliente__Fone});
            this.xrPanel20.LocationFloat = new DevExpress.Utils.PointFloat(356.6459F, 83.21889F);
            this.xrPanel20.Name = "xrPanel20";
            this.xrPanel20.SizeF = new System.Drawing.SizeF(167.5094F, 33.67444F);
            this.xrPanel20.StylePriority.UseBorders = false;
            // 
            // xrLabel68
            // 
            this.xrLabel68.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel68.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel68.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 2F);
            this.xrLabel68.Name = "xrLabel68";
            this.xrLabel68.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel68.SizeF = new System.Drawing.SizeF(99.8934F, 13.70828F);
            this.xrLabel68.StylePriority.UseBorders = false;
            this.xrLabel68.StylePriority.UseFont = false;
            this.xrLabel68.StylePriority.UseTextAlignment = false;
            this.xrLabel68.Text = "Telefone";
            this.xrLabel68.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__Fone
            // 
            this.lblCliente__Fone.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Fone.CanGrow = false;
            this.lblCliente__Fone.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__Fone.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 15.70834F);
            this.lblCliente__Fone.Name = "lblCliente__Fone";
            this.lblCliente__Fone.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Fone.SizeF = new System.Drawing.SizeF(164.15F, 16.22119F);
            this.lblCliente__Fone.StylePriority.UseBorders = false;
            this.lblCliente__Fone.StylePriority.UseFont = false;
            this.lblCliente__Fone.StylePriority.UseTextAlignment = false;
            this.lblCliente__Fone.Text = "lblCliente__Fone";
            this.lblCliente__Fone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__Fone.WordWrap = false;
            // 
            // xrPanel19
            // 
            this.xrPanel19.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel19.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel66,
            this.lblCliente__Cidade});
            this.xrPanel19.LocationFloat = new DevExpress.Utils.PointFloat(150.7314F, 83.21883F);
            this.xrPanel19.Name = "xrPanel19";
            this.xrPanel19.SizeF = new System.Drawing.SizeF(205.9145F, 33.6745F);
            this.xrPanel19.StylePriority.UseBorders = false;
            // 
            // xrLabel66
            // 
            this.xrLabel66.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel66.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel66.LocationFloat = new DevExpress.Utils.PointFloat(2.000006F, 2.000015F);
            this.xrLabel66.Name = "xrLabel66";
            this.xrLabel66.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel66.SizeF = new System.Drawing.SizeF(100F, 13.70833F);
            this.xrLabel66.StylePriority.UseBorders = false;
            this.xrLabel66.StylePriority.UseFont = false;
            this.xrLabel66.StylePriority.UseTextAlignment = false;
            this.xrLabel66.Text = "Cidade/UF";
            this.xrLabel66.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__Cidade
            // 
            this.lblCliente__Cidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Cidade.CanGrow = false;
            this.lblCliente__Cidade.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__Cidade.LocationFloat = new DevExpress.Utils.PointFloat(2.000015F, 15.70834F);
            this.lblCliente__Cidade.Name = "lblCliente__Cidade";
            this.lblCliente__Cidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Cidade.SizeF = new System.Drawing.SizeF(202.0619F, 16.22125F);
            this.lblCliente__Cidade.StylePriority.UseBorders = false;
            this.lblCliente__Cidade.StylePriority.UseFont = false;
            this.lblCliente__Cidade.StylePriority.UseTextAlignment = false;
            this.lblCliente__Cidade.Text = "lblCliente__Cidade";
            this.lblCliente__Cidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__Cidade.WordWrap = false;
            // 
            // xrPanel11
            // 
            this.xrPanel11.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel11.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10,
            this.lblCliente__CEP});
            this.xrPanel11.LocationFloat = new DevExpress.Utils.PointFloat(0.920225F, 83.21889F);
            this.xrPanel11.Name = "xrPanel11";
            this.xrPanel11.SizeF = new System.Drawing.SizeF(149.8111F, 33.67447F);
            this.xrPanel11.StylePriority.UseBorders = false;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel10.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(2.000006F, 2.000015F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(100F, 13.70833F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "CEP";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__CEP
            // 
            this.lblCliente__CEP.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__CEP.CanGrow = false;
            this.lblCliente__CEP.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__CEP.LocationFloat = new DevExpress.Utils.PointFloat(2F, 15.70834F);
            this.lblCliente__CEP.Name = "lblCliente__CEP";
            this.lblCliente__CEP.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__CEP.SizeF = new System.Drawing.SizeF(146.3211F, 16.22119F);
            this.lblCliente__CEP.StylePriority.UseBorders = false;
            this.lblCliente__CEP.StylePriority.UseFont = false;
            this.lblCliente__CEP.StylePriority.UseTextAlignment = false;
            this.lblCliente__CEP.Text = "lblCliente__CEP";
            this.lblCliente__CEP.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__CEP.WordWrap = false;
            // 
            // xrPanel17
            // 
            this.xrPanel17.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel17.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel21,
            this.lblCliente__Complemento});
            this.xrPanel17.LocationFloat = new DevExpress.Utils.PointFloat(356.6459F, 49.72032F);
            this.xrPanel17.Name = "xrPanel17";
            this.xrPanel17.SizeF = new System.Drawing.SizeF(167.5094F, 33.49854F);
            this.xrPanel17.StylePriority.UseBorders = false;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel21.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 0F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(99.8934F, 13.70834F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "Complemento";
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__Complemento
            // 
            this.lblCliente__Complemento.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Complemento.CanGrow = false;
            this.lblCliente__Complemento.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__Complemento.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 13.70839F);
            this.lblCliente__Complemento.Name = "lblCliente__Complemento";
            this.lblCliente__Complemento.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Complemento.SizeF = new System.Drawing.SizeF(166.2333F, 18.40114F);
            this.lblCliente__Complemento.StylePriority.UseBorders = false;
            this.lblCliente__Complemento.StylePriority.UseFont = false;
            this.lblCliente__Complemento.StylePriority.UseTextAlignment = false;
            this.lblCliente__Complemento.Text = "lblCliente__Complemento";
            this.lblCliente__Complemento.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__Complemento.WordWrap = false;
            // 
            // xrPanel12
            // 
            this.xrPanel12.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel12.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel11,
            this.lblCliente__NumEnd});
            this.xrPanel12.LocationFloat = new DevExpress.Utils.PointFloat(318.7361F, 49.7204F);
            this.xrPanel12.Name = "xrPanel12";
            this.xrPanel12.SizeF = new System.Drawing.SizeF(37.90982F, 33.49832F);
            this.xrPanel12.StylePriority.UseBorders = false;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel11.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000031F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(34.05722F, 13.70831F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "Num";
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__NumEnd
            // 
            this.lblCliente__NumEnd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__NumEnd.CanGrow = false;
            this.lblCliente__NumEnd.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__NumEnd.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 15.70831F);
            this.lblCliente__NumEnd.Name = "lblCliente__NumEnd";
            this.lblCliente__NumEnd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__NumEnd.SizeF = new System.Drawing.SizeF(34.05722F, 16.40114F);
            this.lblCliente__NumEnd.StylePriority.UseBorders = false;
            this.lblCliente__NumEnd.StylePriority.UseFont = false;
            this.lblCliente__NumEnd.StylePriority.UseTextAlignment = false;
            this.lblCliente__NumEnd.Text = "lblCliente__NumEnd";
            this.lblCliente__NumEnd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__NumEnd.WordWrap = false;
            // 
            // xrPanel13
            // 
            this.xrPanel13.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel13.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel13,
            this.lblCliente__Bairro});
            this.xrPanel13.LocationFloat = new DevExpress.Utils.PointFloat(524.1554F, 49.72032F);
            this.xrPanel13.Name = "xrPanel13";
            this.xrPanel13.SizeF = new System.Drawing.SizeF(222.1793F, 33.49841F);
            this.xrPanel13.StylePriority.UseBorders = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel13.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(99.8934F, 13.70834F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "Bairro";
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__Bairro
            // 
            this.lblCliente__Bairro.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Bairro.CanGrow = false;
            this.lblCliente__Bairro.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__Bairro.LocationFloat = new DevExpress.Utils.PointFloat(1.275818F, 13.70839F);
            this.lblCliente__Bairro.Name = "lblCliente__Bairro";
            this.lblCliente__Bairro.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Bairro.SizeF = new System.Drawing.SizeF(220.4641F, 18.40114F);
            this.lblCliente__Bairro.StylePriority.UseBorders = false;
            this.lblCliente__Bairro.StylePriority.UseFont = false;
            this.lblCliente__Bairro.StylePriority.UseTextAlignment = false;
            this.lblCliente__Bairro.Text = "lblCliente__Bairro";
            this.lblCliente__Bairro.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__Bairro.WordWrap = false;
            // 
            // xrPanel14
            // 
            this.xrPanel14.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel14.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel15,
            this.lblCliente__Endereco});
            this.xrPanel14.LocationFloat = new DevExpress.Utils.PointFloat(0.9154301F, 49.72043F);
            this.xrPanel14.Name = "xrPanel14";
            this.xrPanel14.SizeF = new System.Drawing.SizeF(317.8159F, 33.49832F);
            this.xrPanel14.StylePriority.UseBorders = false;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel15.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(2.000014F, 2.000031F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(71.67294F, 11.70825F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Endereço";
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__Endereco
            // 
            this.lblCliente__Endereco.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Endereco.CanGrow = false;
            this.lblCliente__Endereco.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__Endereco.LocationFloat = new DevExpress.Utils.PointFloat(2.000005F, 15.70837F);
            this.lblCliente__Endereco.Name = "lblCliente__Endereco";
            this.lblCliente__Endereco.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Endereco.SizeF = new System.Drawing.SizeF(315.8158F, 16.40105F);
            this.lblCliente__Endereco.StylePriority.UseBorders = false;
            this.lblCliente__Endereco.StylePriority.UseFont = false;
            this.lblCliente__Endereco.StylePriority.UseTextAlignment = false;
            this.lblCliente__Endereco.Text = "lblCliente__Endereco";
            this.lblCliente__Endereco.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__Endereco.WordWrap = false;
            // 
            // xrPanel15
            // 
            this.xrPanel15.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel15.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel17,
            this.lblCliente_RazaoSocial});
            this.xrPanel15.LocationFloat = new DevExpress.Utils.PointFloat(262.3488F, 15.51379F);
            this.xrPanel15.Name = "xrPanel15";
            this.xrPanel15.SizeF = new System.Drawing.SizeF(483.9856F, 34.20663F);
            this.xrPanel15.StylePriority.UseBorders = false;
            // 
            // xrLabel17
            // 
            this.xrLabel17.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel17.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000015F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(161.6677F, 13.70833F);
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "Razão Social";
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente_RazaoSocial
            // 
            this.lblCliente_RazaoSocial.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente_RazaoSocial.CanGrow = false;
            this.lblCliente_RazaoSocial.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente_RazaoSocial.LocationFloat = new DevExpress.Utils.PointFloat(2F, 15.70834F);
            this.lblCliente_RazaoSocial.Name = "lblCliente_RazaoSocial";
            this.lblCliente_RazaoSocial.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente_RazaoSocial.SizeF = new System.Drawing.SizeF(481.5467F, 17.10941F);
            this.lblCliente_RazaoSocial.StylePriority.UseBorders = false;
            this.lblCliente_RazaoSocial.StylePriority.UseFont = false;
            this.lblCliente_RazaoSocial.StylePriority.UseTextAlignment = false;
            this.lblCliente_RazaoSocial.Text = "lblCliente_RazaoSocial";
            this.lblCliente_RazaoSocial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente_RazaoSocial.WordWrap = false;
            // 
            // xrPanel16
            // 
            this.xrPanel16.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel16.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel19,
            this.lblCliente_InscricaoMunicipal});
            this.xrPanel16.LocationFloat = new DevExpress.Utils.PointFloat(150.7314F, 15.51379F);
            this.xrPanel16.Name = "xrPanel16";
            this.xrPanel16.SizeF = new System.Drawing.SizeF(111.6175F, 34.20663F);
            this.xrPanel16.StylePriority.UseBorders = false;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel19.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000031F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(86.68845F, 13.70831F);
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.Text = "Inscrição Municipal";
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente_InscricaoMunicipal
            // 
            this.lblCliente_InscricaoMunicipal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente_InscricaoMunicipal.CanGrow = false;
            this.lblCliente_InscricaoMunicipal.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente_InscricaoMunicipal.LocationFloat = new DevExpress.Utils.PointFloat(2.000015F, 15.70834F);
            this.lblCliente_InscricaoMunicipal.Name = "lblCliente_InscricaoMunicipal";
            this.lblCliente_InscricaoMunicipal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente_InscricaoMunicipal.SizeF = new System.Drawing.SizeF(109.6175F, 17.10941F);
            this.lblCliente_InscricaoMunicipal.StylePriority.UseBorders = false;
            this.lblCliente_InscricaoMunicipal.StylePriority.UseFont = false;
            this.lblCliente_InscricaoMunicipal.StylePriority.UseTextAlignment = false;
            this.lblCliente_InscricaoMunicipal.Text = "lblCliente_InscricaoMunicipal";
            this.lblCliente_InscricaoMunicipal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente_InscricaoMunicipal.WordWrap = false;
            // 
            // xrPanel18
            // 
            this.xrPanel18.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel18.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel23,
            this.lblCliente__Cnpj});
            this.xrPanel18.LocationFloat = new DevExpress.Utils.PointFloat(0.9154301F, 15.51379F);
            this.xrPanel18.Name = "xrPanel18";
            this.xrPanel18.SizeF = new System.Drawing.SizeF(149.816F, 34.20663F);
            this.xrPanel18.StylePriority.UseBorders = false;
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel23.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(2.000006F, 2.000015F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(100F, 13.70833F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "CNPJ/CPF";
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCliente__Cnpj
            // 
            this.lblCliente__Cnpj.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Cnpj.CanGrow = false;
            this.lblCliente__Cnpj.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCliente__Cnpj.LocationFloat = new DevExpress.Utils.PointFloat(2.000005F, 15.70834F);
            this.lblCliente__Cnpj.Name = "lblCliente__Cnpj";
            this.lblCliente__Cnpj.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Cnpj.SizeF = new System.Drawing.SizeF(146.3259F, 17.10941F);
            this.lblCliente__Cnpj.StylePriority.UseBorders = false;
            this.lblCliente__Cnpj.StylePriority.UseFont = false;
            this.lblCliente__Cnpj.StylePriority.UseTextAlignment = false;
            this.lblCliente__Cnpj.Text = "lblCliente__Cnpj";
            this.lblCliente__Cnpj.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCliente__Cnpj.WordWrap = false;
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel25.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1.999996F, 1.041687F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(743.9291F, 14.47212F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "Dados do Tomador de Serviços";
            this.xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel1
            // 
            this.xrPanel1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel55,
            this.xrPanel9,
            this.xrPanel7,
            this.xrPanel6,
            this.xrPanel4,
            this.xrPanel3,
            this.xrPanel2,
            this.xrPanel8,
            this.xrLabel1});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0.3063725F, 74.33139F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(747.1259F, 99.42257F);
            this.xrPanel1.StylePriority.UseBorders = false;
            // 
            // xrPanel55
            // 
            this.xrPanel55.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel55.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel64});
            this.xrPanel55.LocationFloat = new DevExpress.Utils.PointFloat(0.5147895F, 82.39722F);
            this.xrPanel55.Name = "xrPanel55";
            this.xrPanel55.SizeF = new System.Drawing.SizeF(611.2721F, 16.70999F);
            this.xrPanel55.StylePriority.UseBorders = false;
            // 
            // xrLabel64
            // 
            this.xrLabel64.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel64.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Bold);
            this.xrLabel64.LocationFloat = new DevExpress.Utils.PointFloat(0F, 4.077332F);
            this.xrLabel64.Name = "xrLabel64";
            this.xrLabel64.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel64.SizeF = new System.Drawing.SizeF(608.9855F, 10.2361F);
            this.xrLabel64.StylePriority.UseBorders = false;
            this.xrLabel64.StylePriority.UseFont = false;
            this.xrLabel64.StylePriority.UseTextAlignment = false;
            this.xrLabel64.Text = "Consulte a autenticidade deste documento acessando o site: http://www.issnetonline" +
    ".com.br/voltaredonda/online";
            this.xrLabel64.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrPanel9
            // 
            this.xrPanel9.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel61,
            this.lblSerieRPS});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(98.27094F, 48.89886F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(389.3928F, 33.49839F);
            this.xrPanel9.StylePriority.UseBorders = false;
            // 
            // xrLabel61
            // 
            this.xrLabel61.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel61.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel61.LocationFloat = new DevExpress.Utils.PointFloat(2.000006F, 2.000015F);
            this.xrLabel61.Name = "xrLabel61";
            this.xrLabel61.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel61.SizeF = new System.Drawing.SizeF(71.67294F, 13.70833F);
            this.xrLabel61.StylePriority.UseBorders = false;
            this.xrLabel61.StylePriority.UseFont = false;
            this.xrLabel61.StylePriority.UseTextAlignment = false;
            this.xrLabel61.Text = "Série do RPS";
            this.xrLabel61.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblSerieRPS
            // 
            this.lblSerieRPS.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblSerieRPS.CanGrow = false;
            this.lblSerieRPS.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblSerieRPS.LocationFloat = new DevExpress.Utils.PointFloat(2.000008F, 15.70834F);
            this.lblSerieRPS.Name = "lblSerieRPS";
            this.lblSerieRPS.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblSerieRPS.SizeF = new System.Drawing.SizeF(387.3928F, 17.0956F);
            this.lblSerieRPS.StylePriority.UseBorders = false;
            this.lblSerieRPS.StylePriority.UseFont = false;
            this.lblSerieRPS.StylePriority.UseTextAlignment = false;
            this.lblSerieRPS.Text = "lblSerieRPS";
            this.lblSerieRPS.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblSerieRPS.WordWrap = false;
            // 
            // xrPanel7
            // 
            this.xrPanel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel31,
            this.lblDataRPS});
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(487.6638F, 48.89886F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(123.8427F, 33.49834F);
            this.xrPanel7.StylePriority.UseBorders = false;
            // 
            // xrLabel31
            // 
            this.xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel31.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(1.275879F, 2.000015F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel31.SizeF = new System.Drawing.SizeF(99.89337F, 13.70837F);
            this.xrLabel31.StylePriority.UseBorders = false;
            this.xrLabel31.StylePriority.UseFont = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.Text = "Data de Emissão do RPS";
            this.xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDataRPS
            // 
            this.lblDataRPS.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblDataRPS.CanGrow = false;
            this.lblDataRPS.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblDataRPS.LocationFloat = new DevExpress.Utils.PointFloat(1.275818F, 15.70834F);
            this.lblDataRPS.Name = "lblDataRPS";
            this.lblDataRPS.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDataRPS.SizeF = new System.Drawing.SizeF(122.5669F, 17.0956F);
            this.lblDataRPS.StylePriority.UseBorders = false;
            this.lblDataRPS.StylePriority.UseFont = false;
            this.lblDataRPS.StylePriority.UseTextAlignment = false;
            this.lblDataRPS.Text = "lblDataRPS";
            this.lblDataRPS.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblDataRPS.WordWrap = false;
            // 
            // xrPanel6
            // 
            this.xrPanel6.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel7,
            this.lblNumeroRPS});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(1.030842F, 48.89883F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new System.Drawing.SizeF(96.7193F, 33.4984F);
            this.xrPanel6.StylePriority.UseBorders = false;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel7.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(2.000006F, 2.000015F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(71.67294F, 13.70833F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Número do RPS";
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblNumeroRPS
            // 
            this.lblNumeroRPS.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblNumeroRPS.CanGrow = false;
            this.lblNumeroRPS.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblNumeroRPS.LocationFloat = new DevExpress.Utils.PointFloat(1.999988F, 15.70836F);
            this.lblNumeroRPS.Name = "lblNumeroRPS";
            this.lblNumeroRPS.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblNumeroRPS.SizeF = new System.Drawing.SizeF(94.71931F, 17.09561F);
            this.lblNumeroRPS.StylePriority.UseBorders = false;
            this.lblNumeroRPS.StylePriority.UseFont = false;
            this.lblNumeroRPS.StylePriority.UseTextAlignment = false;
            this.lblNumeroRPS.Text = "lblNumeroRPS";
            this.lblNumeroRPS.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblNumeroRPS.WordWrap = false;
            // 
            // xrPanel4
            // 
            this.xrPanel4.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel5,
            this.lblCodigoAutenticidade});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(389.6548F, 14.6922F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(222.132F, 34.20666F);
            this.xrPanel4.StylePriority.UseBorders = false;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel5.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000015F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(161.6677F, 13.70833F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Código de Verificação de Autenticidade";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCodigoAutenticidade
            // 
            this.lblCodigoAutenticidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCodigoAutenticidade.CanGrow = false;
            this.lblCodigoAutenticidade.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCodigoAutenticidade.LocationFloat = new DevExpress.Utils.PointFloat(2F, 15.70834F);
            this.lblCodigoAutenticidade.Name = "lblCodigoAutenticidade";
            this.lblCodigoAutenticidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCodigoAutenticidade.SizeF = new System.Drawing.SizeF(217.8454F, 17.1094F);
            this.lblCodigoAutenticidade.StylePriority.UseBorders = false;
            this.lblCodigoAutenticidade.StylePriority.UseFont = false;
            this.lblCodigoAutenticidade.StylePriority.UseTextAlignment = false;
            this.lblCodigoAutenticidade.Text = "lblCodigoAutenticidade";
            this.lblCodigoAutenticidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCodigoAutenticidade.WordWrap = false;
            // 
            // xrPanel3
            // 
            this.xrPanel3.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.lblDataEmissao});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(197.7797F, 14.6922F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(193.8752F, 34.20666F);
            this.xrPanel3.StylePriority.UseBorders = false;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel2.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000015F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(111.4583F, 13.70833F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Data de Emissão da NFS-e";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDataEmissao
            // 
            this.lblDataEmissao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblDataEmissao.CanGrow = false;
            this.lblDataEmissao.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblDataEmissao.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 15.70834F);
            this.lblDataEmissao.Name = "lblDataEmissao";
            this.lblDataEmissao.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDataEmissao.SizeF = new System.Drawing.SizeF(189.8751F, 17.1094F);
            this.lblDataEmissao.StylePriority.UseBorders = false;
            this.lblDataEmissao.StylePriority.UseFont = false;
            this.lblDataEmissao.StylePriority.UseTextAlignment = false;
            this.lblDataEmissao.Text = "lblDataEmissao";
            this.lblDataEmissao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblDataEmissao.WordWrap = false;
            // 
            // xrPanel2
            // 
            this.xrPanel2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblNFSe__Numero,
            this.xrLabel3});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(611.5065F, 14.6922F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(135.865F, 86.02393F);
            this.xrPanel2.StylePriority.UseBorders = false;
            // 
            // lblNFSe__Numero
            // 
            this.lblNFSe__Numero.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblNFSe__Numero.CanGrow = false;
            this.lblNFSe__Numero.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblNFSe__Numero.LocationFloat = new DevExpress.Utils.PointFloat(1.322083F, 45.24835F);
            this.lblNFSe__Numero.Name = "lblNFSe__Numero";
            this.lblNFSe__Numero.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblNFSe__Numero.SizeF = new System.Drawing.SizeF(133.0329F, 17.79166F);
            this.lblNFSe__Numero.StylePriority.UseBorders = false;
            this.lblNFSe__Numero.StylePriority.UseFont = false;
            this.lblNFSe__Numero.StylePriority.UseTextAlignment = false;
            this.lblNFSe__Numero.Text = "lblNFSe__Numero";
            this.lblNFSe__Numero.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.lblNFSe__Numero.WordWrap = false;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel3.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(1.322021F, 24.83168F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(133.7785F, 16.74998F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Número da Nota Fiscal";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrPanel8
            // 
            this.xrPanel8.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel9,
            this.lblOperacao__Nome});
            this.xrPanel8.LocationFloat = new DevExpress.Utils.PointFloat(1.035628F, 14.6922F);
            this.xrPanel8.Name = "xrPanel8";
            this.xrPanel8.SizeF = new System.Drawing.SizeF(196.7441F, 34.20663F);
            this.xrPanel8.StylePriority.UseBorders = false;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel9.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(2.000006F, 2.000015F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(100F, 13.70833F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Natureza da Operação";
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblOperacao__Nome
            // 
            this.lblOperacao__Nome.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblOperacao__Nome.CanGrow = false;
            this.lblOperacao__Nome.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblOperacao__Nome.LocationFloat = new DevExpress.Utils.PointFloat(1.999992F, 15.70834F);
            this.lblOperacao__Nome.Name = "lblOperacao__Nome";
            this.lblOperacao__Nome.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblOperacao__Nome.SizeF = new System.Drawing.SizeF(194.744F, 17.10941F);
            this.lblOperacao__Nome.StylePriority.UseBorders = false;
            this.lblOperacao__Nome.StylePriority.UseFont = false;
            this.lblOperacao__Nome.StylePriority.UseTextAlignment = false;
            this.lblOperacao__Nome.Text = "lblOperacao__Nome";
            this.lblOperacao__Nome.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblOperacao__Nome.WordWrap = false;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1.999996F, 1.041664F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(743.9291F, 13.65053F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Identificação da Nota Fiscal Eletrônica";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel5
            // 
            this.xrPanel5.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblEmitente__Cnpj,
            this.lblEmitente__Fantasia,
            this.imgLogo,
            this.lblEmitente__Nome,
            this.lblEmitente__Endereco});
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new System.Drawing.SizeF(748F, 73.41664F);
            this.xrPanel5.StylePriority.UseBorders = false;
            // 
            // lblEmitente__Cnpj
            // 
            this.lblEmitente__Cnpj.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__Cnpj.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblEmitente__Cnpj.LocationFloat = new DevExpress.Utils.PointFloat(90.16183F, 56.32668F);
            this.lblEmitente__Cnpj.Name = "lblEmitente__Cnpj";
            this.lblEmitente__Cnpj.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente__Cnpj.SizeF = new System.Drawing.SizeF(647.8383F, 13.93061F);
            this.lblEmitente__Cnpj.StylePriority.UseBorders = false;
            this.lblEmitente__Cnpj.StylePriority.UseFont = false;
            this.lblEmitente__Cnpj.StylePriority.UseTextAlignment = false;
            this.lblEmitente__Cnpj.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblEmitente__Fantasia
            // 
            this.lblEmitente__Fantasia.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__Fantasia.Font = new System.Drawing.Font("Segoe UI Semibold", 6.75F, System.Drawing.FontStyle.Bold);
            this.lblEmitente__Fantasia.LocationFloat = new DevExpress.Utils.PointFloat(89.58308F, 20.96097F);
            this.lblEmitente__Fantasia.Name = "lblEmitente__Fantasia";
            this.lblEmitente__Fantasia.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente__Fantasia.SizeF = new System.Drawing.SizeF(648.4169F, 17.65741F);
            this.lblEmitente__Fantasia.StylePriority.UseBorders = false;
            this.lblEmitente__Fantasia.StylePriority.UseFont = false;
            this.lblEmitente__Fantasia.StylePriority.UseTextAlignment = false;
            this.lblEmitente__Fantasia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // imgLogo
            // 
            this.imgLogo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.imgLogo.LocationFloat = new DevExpress.Utils.PointFloat(2.000049F, 3.303572F);
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.SizeF = new System.Drawing.SizeF(82.63884F, 66.95372F);
            this.imgLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            this.imgLogo.StylePriority.UseBorders = false;
            // 
            // lblEmitente__Nome
            // 
            this.lblEmitente__Nome.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__Nome.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblEmitente__Nome.LocationFloat = new DevExpress.Utils.PointFloat(89.58315F, 3.30356F);
            this.lblEmitente__Nome.Name = "lblEmitente__Nome";
            this.lblEmitente__Nome.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente__Nome.SizeF = new System.Drawing.SizeF(648.4169F, 17.65741F);
            this.lblEmitente__Nome.StylePriority.UseBorders = false;
            this.lblEmitente__Nome.StylePriority.UseFont = false;
            this.lblEmitente__Nome.StylePriority.UseTextAlignment = false;
            this.lblEmitente__Nome.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblEmitente__Endereco
            // 
            this.lblEmitente__Endereco.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__Endereco.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.lblEmitente__Endereco.LocationFloat = new DevExpress.Utils.PointFloat(90.16183F, 42.39607F);
            this.lblEmitente__Endereco.Name = "lblEmitente__Endereco";
            this.lblEmitente__Endereco.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente__Endereco.SizeF = new System.Drawing.SizeF(647.8383F, 13.93061F);
            this.lblEmitente__Endereco.StylePriority.UseBorders = false;
            this.lblEmitente__Endereco.StylePriority.UseFont = false;
            this.lblEmitente__Endereco.StylePriority.UseTextAlignment = false;
            this.lblEmitente__Endereco.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // pageFooterBand1
            // 
            this.pageFooterBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel41,
            this.xrPanel39,
            this.xrPanel35,
            this.xrPanel23});
            this.pageFooterBand1.HeightF = 201.5314F;
            this.pageFooterBand1.Name = "pageFooterBand1";
            this.pageFooterBand1.SnapLinePadding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPanel41
            // 
            this.xrPanel41.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel41.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel51,
            this.xrLabel95});
            this.xrPanel41.LocationFloat = new DevExpress.Utils.PointFloat(0F, 148.8587F);
            this.xrPanel41.Name = "xrPanel41";
            this.xrPanel41.SizeF = new System.Drawing.SizeF(748F, 39.30083F);
            this.xrPanel41.StylePriority.UseBorders = false;
            // 
            // xrPanel51
            // 
            this.xrPanel51.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel51.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblInformacoesComplementares});
            this.xrPanel51.LocationFloat = new DevExpress.Utils.PointFloat(0.5147986F, 14.19614F);
            this.xrPanel51.Name = "xrPanel51";
            this.xrPanel51.SizeF = new System.Drawing.SizeF(747.1631F, 24.8269F);
            this.xrPanel51.StylePriority.UseBorders = false;
            // 
            // lblInformacoesComplementares
            // 
            this.lblInformacoesComplementares.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblInformacoesComplementares.CanGrow = false;
            this.lblInformacoesComplementares.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblInformacoesComplementares.LocationFloat = new DevExpress.Utils.PointFloat(0.8272046F, 3.051758E-05F);
            this.lblInformacoesComplementares.Name = "lblInformacoesComplementares";
            this.lblInformacoesComplementares.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblInformacoesComplementares.SizeF = new System.Drawing.SizeF(746.0903F, 24.20659F);
            this.lblInformacoesComplementares.StylePriority.UseBorders = false;
            this.lblInformacoesComplementares.StylePriority.UseFont = false;
            this.lblInformacoesComplementares.StylePriority.UseTextAlignment = false;
            this.lblInformacoesComplementares.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.lblInformacoesComplementares.WordWrap = false;
            // 
            // xrLabel95
            // 
            this.xrLabel95.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel95.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel95.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.041672F);
            this.xrLabel95.Name = "xrLabel95";
            this.xrLabel95.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel95.SizeF = new System.Drawing.SizeF(747.3715F, 13.1545F);
            this.xrLabel95.StylePriority.UseBorders = false;
            this.xrLabel95.StylePriority.UseFont = false;
            this.xrLabel95.StylePriority.UseTextAlignment = false;
            this.xrLabel95.Text = "Informações Complementares";
            this.xrLabel95.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel39
            // 
            this.xrPanel39.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel39.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblValorLiquido,
            this.xrLabel60});
            this.xrPanel39.LocationFloat = new DevExpress.Utils.PointFloat(0F, 133.0186F);
            this.xrPanel39.Name = "xrPanel39";
            this.xrPanel39.SizeF = new System.Drawing.SizeF(747.6779F, 14.44736F);
            this.xrPanel39.StylePriority.UseBorders = false;
            // 
            // lblValorLiquido
            // 
            this.lblValorLiquido.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValorLiquido.CanGrow = false;
            this.lblValorLiquido.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblValorLiquido.LocationFloat = new DevExpress.Utils.PointFloat(626.0311F, 0.2314758F);
            this.lblValorLiquido.Name = "lblValorLiquido";
            this.lblValorLiquido.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValorLiquido.SizeF = new System.Drawing.SizeF(121.9689F, 13.17424F);
            this.lblValorLiquido.StylePriority.UseBorders = false;
            this.lblValorLiquido.StylePriority.UseFont = false;
            this.lblValorLiquido.StylePriority.UseTextAlignment = false;
            this.lblValorLiquido.Text = "lblValorLiquido";
            this.lblValorLiquido.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblValorLiquido.WordWrap = false;
            // 
            // xrLabel60
            // 
            this.xrLabel60.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            this.xrLabel60.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel60.LocationFloat = new DevExpress.Utils.PointFloat(0.348197F, 0F);
            this.xrLabel60.Name = "xrLabel60";
            this.xrLabel60.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel60.SizeF = new System.Drawing.SizeF(625.6829F, 14.50757F);
            this.xrLabel60.StylePriority.UseBorders = false;
            this.xrLabel60.StylePriority.UseFont = false;
            this.xrLabel60.StylePriority.UseTextAlignment = false;
            this.xrLabel60.Text = "Valor Líquido da Nota Fiscal";
            this.xrLabel60.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel35
            // 
            this.xrPanel35.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel35.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel38,
            this.xrPanel37,
            this.xrPanel36,
            this.xrPanel40,
            this.xrPanel44,
            this.xrPanel45,
            this.xrPanel46,
            this.xrLabel86});
            this.xrPanel35.LocationFloat = new DevExpress.Utils.PointFloat(0F, 82.51399F);
            this.xrPanel35.Name = "xrPanel35";
            this.xrPanel35.SizeF = new System.Drawing.SizeF(748F, 49.02306F);
            this.xrPanel35.StylePriority.UseBorders = false;
            // 
            // xrPanel38
            // 
            this.xrPanel38.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel38.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel57,
            this.lblIssqn});
            this.xrPanel38.LocationFloat = new DevExpress.Utils.PointFloat(625.5969F, 14.19605F);
            this.xrPanel38.Name = "xrPanel38";
            this.xrPanel38.SizeF = new System.Drawing.SizeF(121.1781F, 34.20667F);
            this.xrPanel38.StylePriority.UseBorders = false;
            // 
            // xrLabel57
            // 
            this.xrLabel57.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel57.Font = new System.Drawing.Font("Times New Roman", 6.5F);
            this.xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 2.000015F);
            this.xrLabel57.Name = "xrLabel57";
            this.xrLabel57.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel57.SizeF = new System.Drawing.SizeF(70.85947F, 13.70833F);
            this.xrLabel57.StylePriority.UseBorders = false;
            this.xrLabel57.StylePriority.UseFont = false;
            this.xrLabel57.StylePriority.UseTextAlignment = false;
            this.xrLabel57.Text = "ISSQN";
            this.xrLabel57.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblIssqn
            // 
            this.lblIssqn.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblIssqn.CanGrow = false;
            this.lblIssqn.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblIssqn.LocationFloat = new DevExpress.Utils.PointFloat(1.999878F, 15.70834F);
            this.lblIssqn.Name = "lblIssqn";
            this.lblIssqn.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblIssqn.SizeF = new System.Drawing.SizeF(118.571F, 17.87337F);
            this.lblIssqn.StylePriority.UseBorders = false;
            this.lblIssqn.StylePriority.UseFont = false;
            this.lblIssqn.StylePriority.UseTextAlignment = false;
            this.lblIssqn.Text = "lblIssqn";
            this.lblIssqn.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblIssqn.WordWrap = false;
            // 
            // xrPanel37
            // 
            this.xrPanel37.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel37.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel55,
            this.lblOutrasRetencoes});
            this.xrPanel37.LocationFloat = new DevExpress.Utils.PointFloat(500.1228F, 14.19605F);
            this.xrPanel37.Name = "xrPanel37";
            this.xrPanel37.SizeF = new System.Drawing.SizeF(125.4742F, 34.20667F);
            this.xrPanel37.StylePriority.UseBorders = false;
            // 
            // xrLabel55
            // 
            this.xrLabel55.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel55.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 2.000015F);
            this.xrLabel55.Name = "xrLabel55";
            this.xrLabel55.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel55.SizeF = new System.Drawing.SizeF(70.85947F, 13.70833F);
            this.xrLabel55.StylePriority.UseBorders = false;
            this.xrLabel55.StylePriority.UseFont = false;
            this.xrLabel55.StylePriority.UseTextAlignment = false;
            this.xrLabel55.Text = "Outras Retenções";
            this.xrLabel55.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblOutrasRetencoes
            // 
            this.lblOutrasRetencoes.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblOutrasRetencoes.CanGrow = false;
            this.lblOutrasRetencoes.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblOutrasRetencoes.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 15.70834F);
            this.lblOutrasRetencoes.Name = "lblOutrasRetencoes";
            this.lblOutrasRetencoes.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblOutrasRetencoes.SizeF = new System.Drawing.SizeF(123.4742F, 17.87338F);
            this.lblOutrasRetencoes.StylePriority.UseBorders = false;
            this.lblOutrasRetencoes.StylePriority.UseFont = false;
            this.lblOutrasRetencoes.StylePriority.UseTextAlignment = false;
            this.lblOutrasRetencoes.Text = "lblOutrasRetencoes";
            this.lblOutrasRetencoes.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblOutrasRetencoes.WordWrap = false;
            // 
            // xrPanel36
            // 
            this.xrPanel36.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel36.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel53,
            this.lblCsll});
            this.xrPanel36.LocationFloat = new DevExpress.Utils.PointFloat(403.1805F, 14.19608F);
            this.xrPanel36.Name = "xrPanel36";
            this.xrPanel36.SizeF = new System.Drawing.SizeF(96.94226F, 34.20667F);
            this.xrPanel36.StylePriority.UseBorders = false;
            // 
            // xrLabel53
            // 
            this.xrLabel53.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel53.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 2.000023F);
            this.xrLabel53.Name = "xrLabel53";
            this.xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel53.SizeF = new System.Drawing.SizeF(27.41513F, 13.70833F);
            this.xrLabel53.StylePriority.UseBorders = false;
            this.xrLabel53.StylePriority.UseFont = false;
            this.xrLabel53.StylePriority.UseTextAlignment = false;
            this.xrLabel53.Text = "CSLL";
            this.xrLabel53.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCsll
            // 
            this.lblCsll.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCsll.CanGrow = false;
            this.lblCsll.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCsll.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 15.70835F);
            this.lblCsll.Name = "lblCsll";
            this.lblCsll.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCsll.SizeF = new System.Drawing.SizeF(94.94232F, 17.87334F);
            this.lblCsll.StylePriority.UseBorders = false;
            this.lblCsll.StylePriority.UseFont = false;
            this.lblCsll.StylePriority.UseTextAlignment = false;
            this.lblCsll.Text = "lblCsll";
            this.lblCsll.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblCsll.WordWrap = false;
            // 
            // xrPanel40
            // 
            this.xrPanel40.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel40.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel72,
            this.lblIr});
            this.xrPanel40.LocationFloat = new DevExpress.Utils.PointFloat(311.5444F, 14.19613F);
            this.xrPanel40.Name = "xrPanel40";
            this.xrPanel40.SizeF = new System.Drawing.SizeF(91.63611F, 34.20667F);
            this.xrPanel40.StylePriority.UseBorders = false;
            // 
            // xrLabel72
            // 
            this.xrLabel72.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel72.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel72.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 2.000023F);
            this.xrLabel72.Name = "xrLabel72";
            this.xrLabel72.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel72.SizeF = new System.Drawing.SizeF(27.41513F, 13.70833F);
            this.xrLabel72.StylePriority.UseBorders = false;
            this.xrLabel72.StylePriority.UseFont = false;
            this.xrLabel72.StylePriority.UseTextAlignment = false;
            this.xrLabel72.Text = "IRRF";
            this.xrLabel72.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblIr
            // 
            this.lblIr.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblIr.CanGrow = false;
            this.lblIr.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblIr.LocationFloat = new DevExpress.Utils.PointFloat(1.999908F, 15.70831F);
            this.lblIr.Name = "lblIr";
            this.lblIr.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblIr.SizeF = new System.Drawing.SizeF(89.6362F, 17.87334F);
            this.lblIr.StylePriority.UseBorders = false;
            this.lblIr.StylePriority.UseFont = false;
            this.lblIr.StylePriority.UseTextAlignment = false;
            this.lblIr.Text = "lblIr";
            this.lblIr.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblIr.WordWrap = false;
            // 
            // xrPanel44
            // 
            this.xrPanel44.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel44.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel80,
            this.lblInss});
            this.xrPanel44.LocationFloat = new DevExpress.Utils.PointFloat(210.4625F, 14.19613F);
            this.xrPanel44.Name = "xrPanel44";
            this.xrPanel44.SizeF = new System.Drawing.SizeF(101.0819F, 34.20667F);
            this.xrPanel44.StylePriority.UseBorders = false;
            // 
            // xrLabel80
            // 
            this.xrLabel80.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel80.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel80.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000023F);
            this.xrLabel80.Name = "xrLabel80";
            this.xrLabel80.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel80.SizeF = new System.Drawing.SizeF(27.22966F, 13.70833F);
            this.xrLabel80.StylePriority.UseBorders = false;
            this.xrLabel80.StylePriority.UseFont = false;
            this.xrLabel80.StylePriority.UseTextAlignment = false;
            this.xrLabel80.Text = "INSS";
            this.xrLabel80.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblInss
            // 
            this.lblInss.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblInss.CanGrow = false;
            this.lblInss.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblInss.LocationFloat = new DevExpress.Utils.PointFloat(1.999985F, 15.70844F);
            this.lblInss.Name = "lblInss";
            this.lblInss.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblInss.SizeF = new System.Drawing.SizeF(99.08189F, 17.87319F);
            this.lblInss.StylePriority.UseBorders = false;
            this.lblInss.StylePriority.UseFont = false;
            this.lblInss.StylePriority.UseTextAlignment = false;
            this.lblInss.Text = "lblInss";
            this.lblInss.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblInss.WordWrap = false;
            // 
            // xrPanel45
            // 
            this.xrPanel45.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel45.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel82,
            this.lblCofins});
            this.xrPanel45.LocationFloat = new DevExpress.Utils.PointFloat(116.0592F, 14.19621F);
            this.xrPanel45.Name = "xrPanel45";
            this.xrPanel45.SizeF = new System.Drawing.SizeF(94.40327F, 34.20665F);
            this.xrPanel45.StylePriority.UseBorders = false;
            // 
            // xrLabel82
            // 
            this.xrLabel82.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel82.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel82.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000015F);
            this.xrLabel82.Name = "xrLabel82";
            this.xrLabel82.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel82.SizeF = new System.Drawing.SizeF(39.27838F, 13.70832F);
            this.xrLabel82.StylePriority.UseBorders = false;
            this.xrLabel82.StylePriority.UseFont = false;
            this.xrLabel82.StylePriority.UseTextAlignment = false;
            this.xrLabel82.Text = "COFINS";
            this.xrLabel82.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCofins
            // 
            this.lblCofins.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCofins.CanGrow = false;
            this.lblCofins.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCofins.LocationFloat = new DevExpress.Utils.PointFloat(2.000008F, 15.70835F);
            this.lblCofins.Name = "lblCofins";
            this.lblCofins.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCofins.SizeF = new System.Drawing.SizeF(92.40327F, 17.87321F);
            this.lblCofins.StylePriority.UseBorders = false;
            this.lblCofins.StylePriority.UseFont = false;
            this.lblCofins.StylePriority.UseTextAlignment = false;
            this.lblCofins.Text = "lblCofins";
            this.lblCofins.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblCofins.WordWrap = false;
            // 
            // xrPanel46
            // 
            this.xrPanel46.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrPanel46.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel84,
            this.lblPis});
            this.xrPanel46.LocationFloat = new DevExpress.Utils.PointFloat(0.5147877F, 14.19613F);
            this.xrPanel46.Name = "xrPanel46";
            this.xrPanel46.SizeF = new System.Drawing.SizeF(115.5444F, 34.20662F);
            this.xrPanel46.StylePriority.UseBorders = false;
            // 
            // xrLabel84
            // 
            this.xrLabel84.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel84.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel84.LocationFloat = new DevExpress.Utils.PointFloat(2.000007F, 2.000008F);
            this.xrLabel84.Name = "xrLabel84";
            this.xrLabel84.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel84.SizeF = new System.Drawing.SizeF(110.1103F, 13.70833F);
            this.xrLabel84.StylePriority.UseBorders = false;
            this.xrLabel84.StylePriority.UseFont = false;
            this.xrLabel84.StylePriority.UseTextAlignment = false;
            this.xrLabel84.Text = "PIS";
            this.xrLabel84.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblPis
            // 
            this.lblPis.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblPis.CanGrow = false;
            this.lblPis.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblPis.LocationFloat = new DevExpress.Utils.PointFloat(2.000009F, 15.70831F);
            this.lblPis.Name = "lblPis";
            this.lblPis.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblPis.SizeF = new System.Drawing.SizeF(112.8676F, 17.87332F);
            this.lblPis.StylePriority.UseBorders = false;
            this.lblPis.StylePriority.UseFont = false;
            this.lblPis.StylePriority.UseTextAlignment = false;
            this.lblPis.Text = "lblPis";
            this.lblPis.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblPis.WordWrap = false;
            // 
            // xrLabel86
            // 
            this.xrLabel86.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel86.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel86.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.041659F);
            this.xrLabel86.Name = "xrLabel86";
            this.xrLabel86.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel86.SizeF = new System.Drawing.SizeF(746.9134F, 13.15449F);
            this.xrLabel86.StylePriority.UseBorders = false;
            this.xrLabel86.StylePriority.UseFont = false;
            this.xrLabel86.StylePriority.UseTextAlignment = false;
            this.xrLabel86.Text = "Retenções de Imposto";
            this.xrLabel86.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel23
            // 
            this.xrPanel23.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel23.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel34,
            this.xrPanel33,
            this.xrPanel32,
            this.xrPanel30,
            this.xrPanel24,
            this.xrPanel25,
            this.xrPanel26,
            this.xrPanel27,
            this.xrPanel28,
            this.xrPanel29,
            this.xrPanel31,
            this.xrLabel45});
            this.xrPanel23.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel23.Name = "xrPanel23";
            this.xrPanel23.SizeF = new System.Drawing.SizeF(747.6779F, 81.19218F);
            this.xrPanel23.StylePriority.UseBorders = false;
            // 
            // xrPanel34
            // 
            this.xrPanel34.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel34.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel51,
            this.lblDescontoCondicionado});
            this.xrPanel34.LocationFloat = new DevExpress.Utils.PointFloat(616.3907F, 48.40278F);
            this.xrPanel34.Name = "xrPanel34";
            this.xrPanel34.SizeF = new System.Drawing.SizeF(130.5028F, 33.49841F);
            this.xrPanel34.StylePriority.UseBorders = false;
            // 
            // xrLabel51
            // 
            this.xrLabel51.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel51.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 1.999981F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel51.SizeF = new System.Drawing.SizeF(96.83008F, 13.70834F);
            this.xrLabel51.StylePriority.UseBorders = false;
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.StylePriority.UseTextAlignment = false;
            this.xrLabel51.Text = "Desconto Condicionado";
            this.xrLabel51.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDescontoCondicionado
            // 
            this.lblDescontoCondicionado.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblDescontoCondicionado.CanGrow = false;
            this.lblDescontoCondicionado.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblDescontoCondicionado.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 15.70823F);
            this.lblDescontoCondicionado.Name = "lblDescontoCondicionado";
            this.lblDescontoCondicionado.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDescontoCondicionado.SizeF = new System.Drawing.SizeF(128.5028F, 15.78994F);
            this.lblDescontoCondicionado.StylePriority.UseBorders = false;
            this.lblDescontoCondicionado.StylePriority.UseFont = false;
            this.lblDescontoCondicionado.StylePriority.UseTextAlignment = false;
            this.lblDescontoCondicionado.Text = "lblDescontoCondicionado";
            this.lblDescontoCondicionado.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblDescontoCondicionado.WordWrap = false;
            // 
            // xrPanel33
            // 
            this.xrPanel33.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel33.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel49,
            this.lblTotalISSQN});
            this.xrPanel33.LocationFloat = new DevExpress.Utils.PointFloat(435.3399F, 48.40282F);
            this.xrPanel33.Name = "xrPanel33";
            this.xrPanel33.SizeF = new System.Drawing.SizeF(114.1301F, 32.06602F);
            this.xrPanel33.StylePriority.UseBorders = false;
            // 
            // xrLabel49
            // 
            this.xrLabel49.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel49.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 2.000046F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel49.SizeF = new System.Drawing.SizeF(99.8934F, 13.70834F);
            this.xrLabel49.StylePriority.UseBorders = false;
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.StylePriority.UseTextAlignment = false;
            this.xrLabel49.Text = "Total do ISSQN";
            this.xrLabel49.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblTotalISSQN
            // 
            this.lblTotalISSQN.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTotalISSQN.CanGrow = false;
            this.lblTotalISSQN.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblTotalISSQN.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 15.70845F);
            this.lblTotalISSQN.Name = "lblTotalISSQN";
            this.lblTotalISSQN.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTotalISSQN.SizeF = new System.Drawing.SizeF(112.1301F, 15.78993F);
            this.lblTotalISSQN.StylePriority.UseBorders = false;
            this.lblTotalISSQN.StylePriority.UseFont = false;
            this.lblTotalISSQN.StylePriority.UseTextAlignment = false;
            this.lblTotalISSQN.Text = "lblTotalISSQN";
            this.lblTotalISSQN.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblTotalISSQN.WordWrap = false;
            // 
            // xrPanel32
            // 
            this.xrPanel32.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel32.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel47,
            this.lblBaseCalculo});
            this.xrPanel32.LocationFloat = new DevExpress.Utils.PointFloat(359.0378F, 48.40279F);
            this.xrPanel32.Name = "xrPanel32";
            this.xrPanel32.SizeF = new System.Drawing.SizeF(76.30206F, 32.58691F);
            this.xrPanel32.StylePriority.UseBorders = false;
            // 
            // xrLabel47
            // 
            this.xrLabel47.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel47.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(1.796753F, 2.000011F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel47.SizeF = new System.Drawing.SizeF(63.43759F, 13.70834F);
            this.xrLabel47.StylePriority.UseBorders = false;
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.Text = "Base de Cálculo";
            this.xrLabel47.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblBaseCalculo
            // 
            this.lblBaseCalculo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblBaseCalculo.CanGrow = false;
            this.lblBaseCalculo.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblBaseCalculo.LocationFloat = new DevExpress.Utils.PointFloat(1.796753F, 15.70835F);
            this.lblBaseCalculo.Name = "lblBaseCalculo";
            this.lblBaseCalculo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblBaseCalculo.SizeF = new System.Drawing.SizeF(74.37506F, 15.78999F);
            this.lblBaseCalculo.StylePriority.UseBorders = false;
            this.lblBaseCalculo.StylePriority.UseFont = false;
            this.lblBaseCalculo.StylePriority.UseTextAlignment = false;
            this.lblBaseCalculo.Text = "lblBaseCalculo";
            this.lblBaseCalculo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblBaseCalculo.WordWrap = false;
            // 
            // xrPanel30
            // 
            this.xrPanel30.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel30.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel42,
            this.lblDescontoIncondicionado});
            this.xrPanel30.LocationFloat = new DevExpress.Utils.PointFloat(161.3265F, 48.40282F);
            this.xrPanel30.Name = "xrPanel30";
            this.xrPanel30.SizeF = new System.Drawing.SizeF(99.79471F, 32.45672F);
            this.xrPanel30.StylePriority.UseBorders = false;
            // 
            // xrLabel42
            // 
            this.xrLabel42.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel42.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(2F, 1.999985F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel42.SizeF = new System.Drawing.SizeF(96.59665F, 13.70833F);
            this.xrLabel42.StylePriority.UseBorders = false;
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.StylePriority.UseTextAlignment = false;
            this.xrLabel42.Text = "Desconto Incond";
            this.xrLabel42.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDescontoIncondicionado
            // 
            this.lblDescontoIncondicionado.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblDescontoIncondicionado.CanGrow = false;
            this.lblDescontoIncondicionado.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblDescontoIncondicionado.LocationFloat = new DevExpress.Utils.PointFloat(2F, 15.70835F);
            this.lblDescontoIncondicionado.Name = "lblDescontoIncondicionado";
            this.lblDescontoIncondicionado.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDescontoIncondicionado.SizeF = new System.Drawing.SizeF(97.11746F, 15.78999F);
            this.lblDescontoIncondicionado.StylePriority.UseBorders = false;
            this.lblDescontoIncondicionado.StylePriority.UseFont = false;
            this.lblDescontoIncondicionado.StylePriority.UseTextAlignment = false;
            this.lblDescontoIncondicionado.Text = "lblDescontoIncondicionado";
            this.lblDescontoIncondicionado.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblDescontoIncondicionado.WordWrap = false;
            // 
            // xrPanel24
            // 
            this.xrPanel24.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel24.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel28,
            this.lblCodAtividadeEconomica});
            this.xrPanel24.LocationFloat = new DevExpress.Utils.PointFloat(549.4698F, 14.19615F);
            this.xrPanel24.Name = "xrPanel24";
            this.xrPanel24.SizeF = new System.Drawing.SizeF(197.8245F, 34.20666F);
            this.xrPanel24.StylePriority.UseBorders = false;
            // 
            // xrLabel28
            // 
            this.xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel28.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 2.000013F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(163.7509F, 13.70833F);
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.StylePriority.UseTextAlignment = false;
            this.xrLabel28.Text = "Cód. Nacional Atividade Econômica ";
            this.xrLabel28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCodAtividadeEconomica
            // 
            this.lblCodAtividadeEconomica.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCodAtividadeEconomica.CanGrow = false;
            this.lblCodAtividadeEconomica.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblCodAtividadeEconomica.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 15.70836F);
            this.lblCodAtividadeEconomica.Name = "lblCodAtividadeEconomica";
            this.lblCodAtividadeEconomica.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCodAtividadeEconomica.SizeF = new System.Drawing.SizeF(194.6979F, 17.02605F);
            this.lblCodAtividadeEconomica.StylePriority.UseBorders = false;
            this.lblCodAtividadeEconomica.StylePriority.UseFont = false;
            this.lblCodAtividadeEconomica.StylePriority.UseTextAlignment = false;
            this.lblCodAtividadeEconomica.Text = "lblCodAtividadeEconomica";
            this.lblCodAtividadeEconomica.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblCodAtividadeEconomica.WordWrap = false;
            // 
            // xrPanel25
            // 
            this.xrPanel25.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel25.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel30,
            this.lblDedBaseCalculo});
            this.xrPanel25.LocationFloat = new DevExpress.Utils.PointFloat(261.1211F, 48.40282F);
            this.xrPanel25.Name = "xrPanel25";
            this.xrPanel25.SizeF = new System.Drawing.SizeF(97.91666F, 32.1963F);
            this.xrPanel25.StylePriority.UseBorders = false;
            // 
            // xrLabel30
            // 
            this.xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel30.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(7.395721F, 2.000046F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(90.00009F, 13.70833F);
            this.xrLabel30.StylePriority.UseBorders = false;
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            this.xrLabel30.Text = "Deduções Base Cálculo";
            this.xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDedBaseCalculo
            // 
            this.lblDedBaseCalculo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblDedBaseCalculo.CanGrow = false;
            this.lblDedBaseCalculo.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblDedBaseCalculo.LocationFloat = new DevExpress.Utils.PointFloat(2.083405F, 15.70832F);
            this.lblDedBaseCalculo.Name = "lblDedBaseCalculo";
            this.lblDedBaseCalculo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblDedBaseCalculo.SizeF = new System.Drawing.SizeF(95.31241F, 15.78989F);
            this.lblDedBaseCalculo.StylePriority.UseBorders = false;
            this.lblDedBaseCalculo.StylePriority.UseFont = false;
            this.lblDedBaseCalculo.StylePriority.UseTextAlignment = false;
            this.lblDedBaseCalculo.Text = "lblDedBaseCalculo";
            this.lblDedBaseCalculo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblDedBaseCalculo.WordWrap = false;
            // 
            // xrPanel26
            // 
            this.xrPanel26.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrPanel26.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel33,
            this.lblRetido});
            this.xrPanel26.LocationFloat = new DevExpress.Utils.PointFloat(549.4698F, 48.40282F);
            this.xrPanel26.Name = "xrPanel26";
            this.xrPanel26.SizeF = new System.Drawing.SizeF(66.92096F, 33.49841F);
            this.xrPanel26.StylePriority.UseBorders = false;
            // 
            // xrLabel33
            // 
            this.xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel33.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 1.999985F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(59.39545F, 13.70834F);
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.Text = "ISSQN Retido";
            this.xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblRetido
            // 
            this.lblRetido.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblRetido.CanGrow = false;
            this.lblRetido.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblRetido.LocationFloat = new DevExpress.Utils.PointFloat(1.999939F, 15.70845F);
            this.lblRetido.Name = "lblRetido";
            this.lblRetido.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblRetido.SizeF = new System.Drawing.SizeF(64.92102F, 15.78993F);
            this.lblRetido.StylePriority.UseBorders = false;
            this.lblRetido.StylePriority.UseFont = false;
            this.lblRetido.StylePriority.UseTextAlignment = false;
            this.lblRetido.Text = "lblRetido";
            this.lblRetido.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblRetido.WordWrap = false;
            // 
            // xrPanel27
            // 
            this.xrPanel27.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPanel27.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel35,
            this.lblValorTotal});
            this.xrPanel27.LocationFloat = new DevExpress.Utils.PointFloat(0.926892F, 48.40282F);
            this.xrPanel27.Name = "xrPanel27";
            this.xrPanel27.SizeF = new System.Drawing.SizeF(160.5298F, 32.19632F);
            this.xrPanel27.StylePriority.UseBorders = false;
            // 
            // xrLabel35
            // 
            this.xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel35.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Bold);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(0.4103224F, 2.000057F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel35.SizeF = new System.Drawing.SizeF(159.7473F, 13.70833F);
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.Text = "VALOR TOTAL DOS SERVIÇOS";
            this.xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblValorTotal
            // 
            this.lblValorTotal.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValorTotal.CanGrow = false;
            this.lblValorTotal.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Bold);
            this.lblValorTotal.LocationFloat = new DevExpress.Utils.PointFloat(0.2608578F, 15.70822F);
            this.lblValorTotal.Name = "lblValorTotal";
            this.lblValorTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValorTotal.SizeF = new System.Drawing.SizeF(159.8968F, 15.78999F);
            this.lblValorTotal.StylePriority.UseBorders = false;
            this.lblValorTotal.StylePriority.UseFont = false;
            this.lblValorTotal.StylePriority.UseTextAlignment = false;
            this.lblValorTotal.Text = "lblValorTotal";
            this.lblValorTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblValorTotal.WordWrap = false;
            // 
            // xrPanel28
            // 
            this.xrPanel28.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel28.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel37,
            this.lblItemLC});
            this.xrPanel28.LocationFloat = new DevExpress.Utils.PointFloat(435.3399F, 14.19615F);
            this.xrPanel28.Name = "xrPanel28";
            this.xrPanel28.SizeF = new System.Drawing.SizeF(114.1301F, 34.20666F);
            this.xrPanel28.StylePriority.UseBorders = false;
            // 
            // xrLabel37
            // 
            this.xrLabel37.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel37.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000013F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel37.SizeF = new System.Drawing.SizeF(80.93854F, 13.70833F);
            this.xrLabel37.StylePriority.UseBorders = false;
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.StylePriority.UseTextAlignment = false;
            this.xrLabel37.Text = "Item da LC116/2003";
            this.xrLabel37.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblItemLC
            // 
            this.lblItemLC.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblItemLC.CanGrow = false;
            this.lblItemLC.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblItemLC.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 15.70836F);
            this.lblItemLC.Name = "lblItemLC";
            this.lblItemLC.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblItemLC.SizeF = new System.Drawing.SizeF(112.1298F, 17.02605F);
            this.lblItemLC.StylePriority.UseBorders = false;
            this.lblItemLC.StylePriority.UseFont = false;
            this.lblItemLC.StylePriority.UseTextAlignment = false;
            this.lblItemLC.Text = "lblItemLC";
            this.lblItemLC.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblItemLC.WordWrap = false;
            // 
            // xrPanel29
            // 
            this.xrPanel29.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel29.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel39,
            this.lblAliquota});
            this.xrPanel29.LocationFloat = new DevExpress.Utils.PointFloat(393.0198F, 14.19618F);
            this.xrPanel29.Name = "xrPanel29";
            this.xrPanel29.SizeF = new System.Drawing.SizeF(42.32004F, 34.20666F);
            this.xrPanel29.StylePriority.UseBorders = false;
            // 
            // xrLabel39
            // 
            this.xrLabel39.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel39.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000015F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel39.SizeF = new System.Drawing.SizeF(39.27838F, 13.70832F);
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.StylePriority.UseTextAlignment = false;
            this.xrLabel39.Text = "Alíquota";
            this.xrLabel39.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblAliquota
            // 
            this.lblAliquota.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblAliquota.CanGrow = false;
            this.lblAliquota.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblAliquota.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 15.70833F);
            this.lblAliquota.Name = "lblAliquota";
            this.lblAliquota.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblAliquota.SizeF = new System.Drawing.SizeF(40.32007F, 17.02605F);
            this.lblAliquota.StylePriority.UseBorders = false;
            this.lblAliquota.StylePriority.UseFont = false;
            this.lblAliquota.StylePriority.UseTextAlignment = false;
            this.lblAliquota.Text = "lblAliquota";
            this.lblAliquota.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblAliquota.WordWrap = false;
            // 
            // xrPanel31
            // 
            this.xrPanel31.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel31.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel43,
            this.lblAtividade__Município});
            this.xrPanel31.LocationFloat = new DevExpress.Utils.PointFloat(0.5147898F, 14.19615F);
            this.xrPanel31.Name = "xrPanel31";
            this.xrPanel31.SizeF = new System.Drawing.SizeF(392.5052F, 34.20663F);
            this.xrPanel31.StylePriority.UseBorders = false;
            // 
            // xrLabel43
            // 
            this.xrLabel43.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel43.Font = new System.Drawing.Font("Segoe UI", 6F);
            this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(2.000006F, 2.000015F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel43.SizeF = new System.Drawing.SizeF(100F, 13.70833F);
            this.xrLabel43.StylePriority.UseBorders = false;
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.StylePriority.UseTextAlignment = false;
            this.xrLabel43.Text = "Atividade do Município";
            this.xrLabel43.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblAtividade__Município
            // 
            this.lblAtividade__Município.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblAtividade__Município.CanGrow = false;
            this.lblAtividade__Município.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblAtividade__Município.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 15.70836F);
            this.lblAtividade__Município.Name = "lblAtividade__Município";
            this.lblAtividade__Município.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblAtividade__Município.SizeF = new System.Drawing.SizeF(389.4464F, 17.02605F);
            this.lblAtividade__Município.StylePriority.UseBorders = false;
            this.lblAtividade__Município.StylePriority.UseFont = false;
            this.lblAtividade__Município.StylePriority.UseTextAlignment = false;
            this.lblAtividade__Município.Text = "lblAtividade__Município";
            this.lblAtividade__Município.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.lblAtividade__Município.WordWrap = false;
            // 
            // xrLabel45
            // 
            this.xrLabel45.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel45.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(0F, 1.041659F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel45.SizeF = new System.Drawing.SizeF(746.9134F, 13.15449F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            this.xrLabel45.StylePriority.UseTextAlignment = false;
            this.xrLabel45.Text = "Imposto Sobre Serviço de Qualquer Natureza - ISSQN";
            this.xrLabel45.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // Title
            // 
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.BorderColor = System.Drawing.Color.Black;
            this.Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new System.Drawing.Font("Times New Roman", 24F);
            this.Title.ForeColor = System.Drawing.Color.Black;
            this.Title.Name = "Title";
            // 
            // FieldCaption
            // 
            this.FieldCaption.BackColor = System.Drawing.Color.Transparent;
            this.FieldCaption.BorderColor = System.Drawing.Color.Black;
            this.FieldCaption.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.FieldCaption.BorderWidth = 1F;
            this.FieldCaption.Font = new System.Drawing.Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold);
            this.FieldCaption.ForeColor = System.Drawing.Color.Black;
            this.FieldCaption.Name = "FieldCaption";
            // 
            // PageInfo
            // 
            this.PageInfo.BackColor = System.Drawing.Color.Transparent;
            this.PageInfo.BorderColor = System.Drawing.Color.Black;
            this.PageInfo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageInfo.BorderWidth = 1F;
            this.PageInfo.Font = new System.Drawing.Font("Times New Roman", 8F);
            this.PageInfo.ForeColor = System.Drawing.Color.Black;
            this.PageInfo.Name = "PageInfo";
            // 
            // DataField
            // 
            this.DataField.BackColor = System.Drawing.Color.Transparent;
            this.DataField.BorderColor = System.Drawing.Color.Black;
            this.DataField.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DataField.BorderWidth = 1F;
            this.DataField.Font = new System.Drawing.Font("Times New Roman", 8F);
            this.DataField.ForeColor = System.Drawing.Color.Black;
            this.DataField.Name = "DataField";
            this.DataField.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // formattingRule1
            // 
            this.formattingRule1.Formatting.BackColor = System.Drawing.Color.Yellow;
            this.formattingRule1.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.formattingRule1.Name = "formattingRule1";
            // 
            // formattingRule2
            // 
            this.formattingRule2.Formatting.BackColor = System.Drawing.Color.IndianRed;
            this.formattingRule2.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            this.formattingRule2.Name = "formattingRule2";
            // 
            // Retido
            // 
            this.Retido.Expression = "Iif([IssRetido], \'Sim\', \'Não\')";
            this.Retido.FieldType = DevExpress.XtraReports.UI.FieldType.String;
            this.Retido.Name = "Retido";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Entity.Movimento_Produto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // NFSeReport
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.pageHeaderBand1,
            this.pageFooterBand1});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.Retido});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(48, 31, 31, 28);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.Title,
            this.FieldCaption,
            this.PageInfo,
            this.DataField});
            this.Version = "20.1";
            this.AfterPrint += new System.EventHandler(this.NFe_Report_AfterPrint);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion Inicialização
    }

    
}
