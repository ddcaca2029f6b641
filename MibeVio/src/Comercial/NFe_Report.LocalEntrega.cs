/*
 * Lays out the delivery-location fields, then finishes the report setup: bands, A4 page,
 * parameters and styles.
 */
using DevExpress.XtraPrinting.BarCode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace MibeVio.Comercial
{
    public partial class NFe_Report : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Finishes by calling EndInit on both tables, the data source and the report itself.
        /// </summary>
        private void InitializeComponentPart5()
        {
            // 
            // xrLabel58
            // 
            this.xrLabel58.StylePriority.UseFont = false;
            this.xrLabel58.Text = "UF";
            // 
            // lblEntregaUf
            // 
            this.lblEntregaUf.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEntregaUf.CanGrow = false;
            this.lblEntregaUf.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEntregaUf.LocationFloat = new DevExpress.Utils.PointFloat(1.999908F, 10.41998F);
            this.lblEntregaUf.Name = "lblEntregaUf";
            this.lblEntregaUf.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEntregaUf.SizeF = new System.Drawing.SizeF(39.19711F, 15.78998F);
            this.lblEntregaUf.StylePriority.UseBorders = false;
            this.lblEntregaUf.StylePriority.UseFont = false;
            // 
            // xrPanel58
            // 
            this.xrPanel58.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel58.CanGrow = false;
            this.xrPanel58.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel67,
            this.lblEntregaCidade});
            this.xrPanel58.LocationFloat = new DevExpress.Utils.PointFloat(0F, 64.08344F);
            this.xrPanel58.Name = "xrPanel58";
            this.xrPanel58.SizeF = new System.Drawing.SizeF(555.4853F, 29.20999F);
            this.xrPanel58.StylePriority.UseBorders = false;
            // 
            // xrLabel67
            // 
            this.xrLabel67.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel67.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel67.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0.7101746F);
            this.xrLabel67.Name = "xrLabel67";
            this.xrLabel67.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel67.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel67.StylePriority.UseBorders = false;
            this.xrLabel67.StylePriority.UseFont = false;
            this.xrLabel67.Text = "MUNÍCIPIO";
            // 
            // lblEntregaCidade
            // 
            this.lblEntregaCidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEntregaCidade.CanGrow = false;
            this.lblEntregaCidade.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEntregaCidade.LocationFloat = new DevExpress.Utils.PointFloat(1.999982F, 10.42001F);
            this.lblEntregaCidade.Name = "lblEntregaCidade";
            this.lblEntregaCidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEntregaCidade.SizeF = new System.Drawing.SizeF(539.0742F, 15.79004F);
            this.lblEntregaCidade.StylePriority.UseBorders = false;
            this.lblEntregaCidade.StylePriority.UseFont = false;
            this.lblEntregaCidade.WordWrap = false;
            // 
            // xrPanel59
            // 
            this.xrPanel59.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel59.CanGrow = false;
            this.xrPanel59.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel69,
            this.lblEntregaCep});
            this.xrPanel59.LocationFloat = new DevExpress.Utils.PointFloat(634.8307F, 38.2934F);
            this.xrPanel59.Name = "xrPanel59";
            this.xrPanel59.SizeF = new System.Drawing.SizeF(112.1401F, 27.50003F);
            this.xrPanel59.StylePriority.UseBorders = false;
            // 
            // xrLabel69
            // 
            this.xrLabel69.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel69.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel69.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0F);
            this.xrLabel69.Name = "xrLabel69";
            this.xrLabel69.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel69.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel69.StylePriority.UseBorders = false;
            this.xrLabel69.StylePriority.UseFont = false;
            this.xrLabel69.Text = "CEP";
            // 
            // lblEntregaCep
            // 
            this.lblEntregaCep.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEntregaCep.CanGrow = false;
            this.lblEntregaCep.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEntregaCep.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10F);
            this.lblEntregaCep.Name = "lblEntregaCep";
            this.lblEntregaCep.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEntregaCep.SizeF = new System.Drawing.SizeF(109.8951F, 15.79001F);
            this.lblEntregaCep.StylePriority.UseBorders = false;
            this.lblEntregaCep.StylePriority.UseFont = false;
            this.lblEntregaCep.WordWrap = false;
            // 
            // xrPanel60
            // 
            this.xrPanel60.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel60.CanGrow = false;
            this.xrPanel60.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel71,
            this.lblInscricaoEstadual});
            this.xrPanel60.LocationFloat = new DevExpress.Utils.PointFloat(634.8309F, 10.7934F);
            this.xrPanel60.Name = "xrPanel60";
            this.xrPanel60.SizeF = new System.Drawing.SizeF(112.14F, 27.5F);
            this.xrPanel60.StylePriority.UseBorders = false;
            // 
            // xrLabel71
            // 
            this.xrLabel71.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel71.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel71.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000031F);
            this.xrLabel71.Name = "xrLabel71";
            this.xrLabel71.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel71.SizeF = new System.Drawing.SizeF(84.17725F, 8.420013F);
            this.xrLabel71.StylePriority.UseBorders = false;
            this.xrLabel71.StylePriority.UseFont = false;
            this.xrLabel71.Text = "INSCRIÇÃO ESTADUAL";
            // 
            // lblInscricaoEstadual
            // 
            this.lblInscricaoEstadual.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblInscricaoEstadual.CanGrow = false;
            this.lblInscricaoEstadual.CanShrink = true;
            this.lblInscricaoEstadual.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblInscricaoEstadual.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.42001F);
            this.lblInscricaoEstadual.Name = "lblInscricaoEstadual";
            this.lblInscricaoEstadual.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblInscricaoEstadual.SizeF = new System.Drawing.SizeF(103.1694F, 15.79001F);
            this.lblInscricaoEstadual.StylePriority.UseBorders = false;
            this.lblInscricaoEstadual.StylePriority.UseFont = false;
            // 
            // xrPanel61
            // 
            this.xrPanel61.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel61.CanGrow = false;
            this.xrPanel61.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel73,
            this.lblRecebedorCnpj});
            this.xrPanel61.LocationFloat = new DevExpress.Utils.PointFloat(497.8164F, 10.7934F);
            this.xrPanel61.Name = "xrPanel61";
            this.xrPanel61.SizeF = new System.Drawing.SizeF(137.0144F, 27.5F);
            this.xrPanel61.StylePriority.UseBorders = false;
            // 
            // xrLabel73
            // 
            this.xrLabel73.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel73.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel73.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel73.Name = "xrLabel73";
            this.xrLabel73.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel73.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel73.StylePriority.UseBorders = false;
            this.xrLabel73.StylePriority.UseFont = false;
            this.xrLabel73.Text = "CNPJ/CPF";
            // 
            // lblRecebedorCnpj
            // 
            this.lblRecebedorCnpj.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblRecebedorCnpj.CanGrow = false;
            this.lblRecebedorCnpj.CanShrink = true;
            this.lblRecebedorCnpj.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblRecebedorCnpj.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblRecebedorCnpj.Name = "lblRecebedorCnpj";
            this.lblRecebedorCnpj.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblRecebedorCnpj.SizeF = new System.Drawing.SizeF(129.1588F, 15.79001F);
            this.lblRecebedorCnpj.StylePriority.UseBorders = false;
            this.lblRecebedorCnpj.StylePriority.UseFont = false;
            this.lblRecebedorCnpj.WordWrap = false;
            // 
            // xrLabel75
            // 
            this.xrLabel75.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel75.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.xrLabel75.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel75.Name = "xrLabel75";
            this.xrLabel75.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel75.SizeF = new System.Drawing.SizeF(344.8654F, 10.79337F);
            this.xrLabel75.StylePriority.UseBorders = false;
            this.xrLabel75.StylePriority.UseFont = false;
            this.xrLabel75.StylePriority.UseTextAlignment = false;
            this.xrLabel75.Text = "INFORMAÇÕES DO LOCAL DE ENTREGA";
            this.xrLabel75.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel62
            // 
            this.xrPanel62.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel62.CanGrow = false;
            this.xrPanel62.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel76,
            this.lblRecebedorNome});
            this.xrPanel62.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.7934F);
            this.xrPanel62.Name = "xrPanel62";
            this.xrPanel62.SizeF = new System.Drawing.SizeF(497.8164F, 27.5F);
            this.xrPanel62.StylePriority.UseBorders = false;
            // 
            // xrLabel76
            // 
            this.xrLabel76.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel76.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel76.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel76.Name = "xrLabel76";
            this.xrLabel76.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel76.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel76.StylePriority.UseBorders = false;
            this.xrLabel76.StylePriority.UseFont = false;
            this.xrLabel76.Text = "NOME/RAZÃO SOCIAL";
            // 
            // lblRecebedorNome
            // 
            this.lblRecebedorNome.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblRecebedorNome.CanGrow = false;
            this.lblRecebedorNome.CanShrink = true;
            this.lblRecebedorNome.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblRecebedorNome.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 10.42004F);
            this.lblRecebedorNome.Name = "lblRecebedorNome";
            this.lblRecebedorNome.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblRecebedorNome.SizeF = new System.Drawing.SizeF(485.8164F, 15.79001F);
            this.lblRecebedorNome.StylePriority.UseBorders = false;
            this.lblRecebedorNome.StylePriority.UseFont = false;
            this.lblRecebedorNome.WordWrap = false;
            // 
            // xrPanel63
            // 
            this.xrPanel63.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel63.CanGrow = false;
            this.xrPanel63.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel78,
            this.lblEntregaLogradouro});
            this.xrPanel63.LocationFloat = new DevExpress.Utils.PointFloat(0F, 37.00339F);
            this.xrPanel63.Name = "xrPanel63";
            this.xrPanel63.SizeF = new System.Drawing.SizeF(311.7083F, 28.78992F);
            this.xrPanel63.StylePriority.UseBorders = false;
            // 
            // xrLabel78
            // 
            this.xrLabel78.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel78.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel78.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 1.289948F);
            this.xrLabel78.Name = "xrLabel78";
            this.xrLabel78.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel78.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel78.StylePriority.UseBorders = false;
            this.xrLabel78.StylePriority.UseFont = false;
            this.xrLabel78.Text = "ENDEREÇO";
            // 
            // lblEntregaLogradouro
            // 
            this.lblEntregaLogradouro.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEntregaLogradouro.CanGrow = false;
            this.lblEntregaLogradouro.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEntregaLogradouro.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 11.28995F);
            this.lblEntregaLogradouro.Name = "lblEntregaLogradouro";
            this.lblEntregaLogradouro.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEntregaLogradouro.SizeF = new System.Drawing.SizeF(299.7083F, 15.79004F);
            this.lblEntregaLogradouro.StylePriority.UseBorders = false;
            this.lblEntregaLogradouro.StylePriority.UseFont = false;
            this.lblEntregaLogradouro.WordWrap = false;
            // 
            // xrPanel65
            // 
            this.xrPanel65.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel65.CanGrow = false;
            this.xrPanel65.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel82,
            this.lblEntregaBairro});
            this.xrPanel65.LocationFloat = new DevExpress.Utils.PointFloat(311.7083F, 38.2934F);
            this.xrPanel65.Name = "xrPanel65";
            this.xrPanel65.SizeF = new System.Drawing.SizeF(323.1224F, 27.50003F);
            this.xrPanel65.StylePriority.UseBorders = false;
            // 
            // xrLabel82
            // 
            this.xrLabel82.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel82.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel82.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0F);
            this.xrLabel82.Name = "xrLabel82";
            this.xrLabel82.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel82.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel82.StylePriority.UseBorders = false;
            this.xrLabel82.StylePriority.UseFont = false;
            this.xrLabel82.Text = "BAIRRO/DISTRITO";
            // 
            // lblEntregaBairro
            // 
            this.lblEntregaBairro.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEntregaBairro.CanGrow = false;
            this.lblEntregaBairro.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblEntregaBairro.LocationFloat = new DevExpress.Utils.PointFloat(1.999908F, 10.00003F);
            this.lblEntregaBairro.Name = "lblEntregaBairro";
            this.lblEntregaBairro.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEntregaBairro.SizeF = new System.Drawing.SizeF(314.7522F, 14.92014F);
            this.lblEntregaBairro.StylePriority.UseBorders = false;
            this.lblEntregaBairro.StylePriority.UseFont = false;
            this.lblEntregaBairro.WordWrap = false;
            // 
            // NFe_Report
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.pageHeaderBand1,
            this.pageFooterBand1,
            this.reportHeaderBand1,
            this.GroupHeader1,
            this.ghdEntrega});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Margins = new System.Drawing.Printing.Margins(48, 30, 30, 30);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Parameters.AddRange(new DevExpress.XtraReports.Parameters.Parameter[] {
            this.Emitente__Nome,
            this.Emitente__IE,
            this.Emitente__CNPJ,
            this.NFe_Num,
            this.NFe_Serie,
            this.NFe_Num__Header,
            this.NFe_Serie__Header});
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.Title,
            this.FieldCaption,
            this.PageInfo,
            this.DataField});
            this.Version = "20.2";
            this.AfterPrint += new System.EventHandler(this.NFe_Report_AfterPrint);
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
