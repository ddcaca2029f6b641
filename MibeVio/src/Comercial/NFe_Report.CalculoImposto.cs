/*
 * Sets fonts, sizes, positions, borders and captions of report controls, hidden parameters and the
 * Movimento_Produto data source.
 */
#pragma warning disable 1591

namespace MibeVio.Comercial {
    using System;
    using DevExpress.XtraReports.UI;
    
    public partial class NFe_Report : DevExpress.XtraReports.UI.XtraReport {
        /// <summary>
        /// GroupHeader1 sets RepeatEveryPage, so its panels and xrTable2 print on every page.
        /// </summary>
        private void InitializeComponentPart3() {
            // 
            // xrLabel60
            // 
            this.xrLabel60.Name = "xrLabel60";
            this.xrLabel60.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel60.SizeF = new System.Drawing.SizeF(125.9264F, 8.41998F);
            this.xrLabel60.StylePriority.UseBorders = false;
            this.xrLabel60.StylePriority.UseFont = false;
            this.xrLabel60.Text = "RESERVADO AO FISCO";
            // 
            // xrPanel53
            // 
            this.xrPanel53.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrPanel53.Controls.Add(this.xrLabel56);
            this.xrPanel53.Controls.Add(this.lblInfo_Comp);
            this.xrPanel53.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.79335F);
            this.xrPanel53.Name = "xrPanel53";
            this.xrPanel53.SizeF = new System.Drawing.SizeF(418.0737F, 128.7375F);
            this.xrPanel53.StylePriority.UseBorders = false;
            // 
            // xrLabel56
            // 
            this.xrLabel56.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel56.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel56.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 1.999972F);
            this.xrLabel56.Name = "xrLabel56";
            this.xrLabel56.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel56.SizeF = new System.Drawing.SizeF(129.1588F, 8.41998F);
            this.xrLabel56.StylePriority.UseBorders = false;
            this.xrLabel56.StylePriority.UseFont = false;
            this.xrLabel56.Text = "INFORMAÇÕES COMPLEMENTARES";
            // 
            // lblInfo_Comp
            // 
            this.lblInfo_Comp.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblInfo_Comp.Font = new System.Drawing.Font("Courier New", 7F);
            this.lblInfo_Comp.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 10.42008F);
            this.lblInfo_Comp.Name = "lblInfo_Comp";
            this.lblInfo_Comp.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblInfo_Comp.SizeF = new System.Drawing.SizeF(411.7082F, 118.3174F);
            this.lblInfo_Comp.StylePriority.UseBorders = false;
            this.lblInfo_Comp.StylePriority.UseFont = false;
            this.lblInfo_Comp.StylePriority.UseTextAlignment = false;
            this.lblInfo_Comp.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel54
            // 
            this.xrLabel54.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel54.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.xrLabel54.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel54.Name = "xrLabel54";
            this.xrLabel54.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel54.SizeF = new System.Drawing.SizeF(179.8128F, 10.79337F);
            this.xrLabel54.StylePriority.UseBorders = false;
            this.xrLabel54.StylePriority.UseFont = false;
            this.xrLabel54.StylePriority.UseTextAlignment = false;
            this.xrLabel54.Text = "DADOS ADICIONAIS";
            this.xrLabel54.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // reportHeaderBand1
            // 
            this.reportHeaderBand1.HeightF = 53.68805F;
            this.reportHeaderBand1.Name = "reportHeaderBand1";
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
            // Emitente__IE
            // 
            this.Emitente__IE.Description = "Emitente__IE";
            this.Emitente__IE.Name = "Emitente__IE";
            this.Emitente__IE.Visible = false;
            // 
            // Emitente__CNPJ
            // 
            this.Emitente__CNPJ.Description = "Emitente__CNPJ";
            this.Emitente__CNPJ.Name = "Emitente__CNPJ";
            this.Emitente__CNPJ.Visible = false;
            // 
            // NFe_Num
            // 
            this.NFe_Num.Description = "NFe_Num";
            this.NFe_Num.Name = "NFe_Num";
            this.NFe_Num.Type = typeof(int);
            this.NFe_Num.ValueInfo = "0";
            this.NFe_Num.Visible = false;
            // 
            // NFe_Serie
            // 
            this.NFe_Serie.Description = "NFe_Serie";
            this.NFe_Serie.Name = "NFe_Serie";
            this.NFe_Serie.Type = typeof(int);
            this.NFe_Serie.ValueInfo = "0";
            this.NFe_Serie.Visible = false;
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(Entity.Movimento_Produto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel52,
            this.xrPanel48,
            this.xrPanel46,
            this.xrPanel45,
            this.xrPanel41,
            this.xrPanel39,
            this.xrPanel36,
            this.xrPanel35,
            this.xrPanel33,
            this.xrPanel32,
            this.xrPanel29,
            this.xrPanel28,
            this.xrLabel26,
            this.xrPanel25,
            this.xrLabel27,
            this.xrPanel26,
            this.xrPanel27,
            this.xrPanel30,
            this.xrPanel31,
            this.xrPanel34,
            this.xrLabel38,
            this.xrPanel37,
            this.xrPanel38,
            this.xrPanel40,
            this.xrPanel42,
            this.xrPanel43,
            this.xrPanel44,
            this.xrPanel47,
            this.xrPanel49,
            this.xrPanel50,
            this.xrPanel51,
            this.xrLabel50,
            this.xrTable2});
            this.GroupHeader1.HeightF = 237.3303F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            // 
            // xrPanel52
            // 
            this.xrPanel52.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel52.CanGrow = false;
            this.xrPanel52.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel63,
            this.lblTransp_Peso_Liq});
            this.xrPanel52.LocationFloat = new DevExpress.Utils.PointFloat(645.666F, 167.8701F);
            this.xrPanel52.Name = "xrPanel52";
            this.xrPanel52.SizeF = new System.Drawing.SizeF(101.82F, 27.5F);
            this.xrPanel52.StylePriority.UseBorders = false;
            // 
            // xrLabel63
            // 
            this.xrLabel63.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel63.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel63.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 2.003403F);
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel63.SizeF = new System.Drawing.SizeF(52.11467F, 8.416641F);
            this.xrLabel63.StylePriority.UseBorders = false;
            this.xrLabel63.StylePriority.UseFont = false;
            this.xrLabel63.Text = "PESO LÍQUIDO";
            // 
            // lblTransp_Peso_Liq
            // 
            this.lblTransp_Peso_Liq.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Peso_Liq.CanGrow = false;
            this.lblTransp_Peso_Liq.CanShrink = true;
            this.lblTransp_Peso_Liq.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Peso_Liq.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.42004F);
            this.lblTransp_Peso_Liq.Name = "lblTransp_Peso_Liq";
            this.lblTransp_Peso_Liq.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Peso_Liq.SizeF = new System.Drawing.SizeF(89.33417F, 14.78998F);
            this.lblTransp_Peso_Liq.StylePriority.UseBorders = false;
            this.lblTransp_Peso_Liq.StylePriority.UseFont = false;
            this.lblTransp_Peso_Liq.StylePriority.UseTextAlignment = false;
            this.lblTransp_Peso_Liq.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_Peso_Liq.WordWrap = false;
            // 
            // xrPanel48
            // 
            this.xrPanel48.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel48.CanGrow = false;
            this.xrPanel48.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel52,
            this.lblTransp_Especie});
            this.xrPanel48.LocationFloat = new DevExpress.Utils.PointFloat(74.67296F, 167.8701F);
            this.xrPanel48.Name = "xrPanel48";
            this.xrPanel48.SizeF = new System.Drawing.SizeF(154.3571F, 27.5F);
            this.xrPanel48.StylePriority.UseBorders = false;
            // 
            // xrLabel52
            // 
            this.xrLabel52.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel52.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 1.999908F);
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel52.SizeF = new System.Drawing.SizeF(52.11467F, 8.416641F);
            this.xrLabel52.StylePriority.UseBorders = false;
            this.xrLabel52.StylePriority.UseFont = false;
            this.xrLabel52.Text = "ESPÉCIE";
            // 
            // lblTransp_Especie
            // 
            this.lblTransp_Especie.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Especie.CanGrow = false;
            this.lblTransp_Especie.CanShrink = true;
            this.lblTransp_Especie.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Especie.LocationFloat = new DevExpress.Utils.PointFloat(2.000053F, 10.41655F);
            this.lblTransp_Especie.Name = "lblTransp_Especie";
            this.lblTransp_Especie.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Especie.SizeF = new System.Drawing.SizeF(141.3571F, 14.78998F);
            this.lblTransp_Especie.StylePriority.UseBorders = false;
            this.lblTransp_Especie.StylePriority.UseFont = false;
            this.lblTransp_Especie.StylePriority.UseTextAlignment = false;
            this.lblTransp_Especie.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_Especie.WordWrap = false;
            // 
            // xrPanel46
            // 
            this.xrPanel46.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel46.CanGrow = false;
            this.xrPanel46.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel53,
            this.lblTransp_IE});
            this.xrPanel46.LocationFloat = new DevExpress.Utils.PointFloat(611.9856F, 141.3702F);
            this.xrPanel46.Name = "xrPanel46";
            this.xrPanel46.SizeF = new System.Drawing.SizeF(135.5001F, 27.49989F);
            this.xrPanel46.StylePriority.UseBorders = false;
            // 
            // xrLabel53
            // 
            this.xrLabel53.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel53.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000107F);
            this.xrLabel53.Name = "xrLabel53";
            this.xrLabel53.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel53.SizeF = new System.Drawing.SizeF(108.0226F, 8.419891F);
            this.xrLabel53.StylePriority.UseBorders = false;
            this.xrLabel53.StylePriority.UseFont = false;
            this.xrLabel53.Text = "INSCRIÇÃO ESTADUAL";
            // 
            // lblTransp_IE
            // 
            this.lblTransp_IE.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_IE.CanGrow = false;
            this.lblTransp_IE.CanShrink = true;
            this.lblTransp_IE.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_IE.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.4201F);
            this.lblTransp_IE.Name = "lblTransp_IE";
            this.lblTransp_IE.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_IE.SizeF = new System.Drawing.SizeF(129.1588F, 14.79004F);
            this.lblTransp_IE.StylePriority.UseBorders = false;
            this.lblTransp_IE.StylePriority.UseFont = false;
            this.lblTransp_IE.StylePriority.UseTextAlignment = false;
            this.lblTransp_IE.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_IE.WordWrap = false;
            // 
            // xrPanel45
            // 
            this.xrPanel45.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel45.CanGrow = false;
            this.xrPanel45.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel51,
            this.lblTransp_UF});
            this.xrPanel45.LocationFloat = new DevExpress.Utils.PointFloat(556.0001F, 141.3702F);
            this.xrPanel45.Name = "xrPanel45";
            this.xrPanel45.SizeF = new System.Drawing.SizeF(56.98547F, 27.49989F);
            this.xrPanel45.StylePriority.UseBorders = false;
            // 
            // xrLabel51
            // 
            this.xrLabel51.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel51.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 2.000015F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel51.SizeF = new System.Drawing.SizeF(17.26379F, 8.419983F);
            this.xrLabel51.StylePriority.UseBorders = false;
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.Text = "UF";
            // 
            // lblTransp_UF
            // 
            this.lblTransp_UF.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_UF.CanGrow = false;
            this.lblTransp_UF.CanShrink = true;
            this.lblTransp_UF.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_UF.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.42001F);
            this.lblTransp_UF.Name = "lblTransp_UF";
            this.lblTransp_UF.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_UF.SizeF = new System.Drawing.SizeF(43.80157F, 14.79004F);
            this.lblTransp_UF.StylePriority.UseBorders = false;
            this.lblTransp_UF.StylePriority.UseFont = false;
            this.lblTransp_UF.StylePriority.UseTextAlignment = false;
            this.lblTransp_UF.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel41
            // 
            this.xrPanel41.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel41.CanGrow = false;
            this.xrPanel41.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel44,
            this.lblPlaca_UF});
            this.xrPanel41.LocationFloat = new DevExpress.Utils.PointFloat(556.0001F, 114.8702F);
            this.xrPanel41.Name = "xrPanel41";
            this.xrPanel41.SizeF = new System.Drawing.SizeF(56.98547F, 27.5F);
            this.xrPanel41.StylePriority.UseBorders = false;
            // 
            // xrLabel44
            // 
            this.xrLabel44.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel44.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 2.000015F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel44.SizeF = new System.Drawing.SizeF(17.26379F, 8.419983F);
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.Text = "UF";
            // 
            // lblPlaca_UF
            // 
            this.lblPlaca_UF.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblPlaca_UF.CanGrow = false;
            this.lblPlaca_UF.CanShrink = true;
            this.lblPlaca_UF.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblPlaca_UF.LocationFloat = new DevExpress.Utils.PointFloat(2.000122F, 10.41991F);
            this.lblPlaca_UF.Name = "lblPlaca_UF";
            this.lblPlaca_UF.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblPlaca_UF.SizeF = new System.Drawing.SizeF(43.80151F, 14.79001F);
            this.lblPlaca_UF.StylePriority.UseBorders = false;
            this.lblPlaca_UF.StylePriority.UseFont = false;
            this.lblPlaca_UF.StylePriority.UseTextAlignment = false;
            this.lblPlaca_UF.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel39
            // 
            this.xrPanel39.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel39.CanGrow = false;
            this.xrPanel39.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel45,
            this.lblCodigo_ANTT});
            this.xrPanel39.LocationFloat = new DevExpress.Utils.PointFloat(377.7695F, 114.8702F);
            this.xrPanel39.Name = "xrPanel39";
            this.xrPanel39.SizeF = new System.Drawing.SizeF(90.49896F, 27.5F);
            this.xrPanel39.StylePriority.UseBorders = false;
            // 
            // xrLabel45
            // 
            this.xrLabel45.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel45.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(1.999985F, 2.000015F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel45.SizeF = new System.Drawing.SizeF(72.32045F, 8.419983F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            this.xrLabel45.Text = "CÓDIGO ANTT";
            // 
            // lblCodigo_ANTT
            // 
            this.lblCodigo_ANTT.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCodigo_ANTT.CanGrow = false;
            this.lblCodigo_ANTT.CanShrink = true;
            this.lblCodigo_ANTT.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCodigo_ANTT.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.41991F);
            this.lblCodigo_ANTT.Name = "lblCodigo_ANTT";
            this.lblCodigo_ANTT.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCodigo_ANTT.SizeF = new System.Drawing.SizeF(76.84982F, 14.79001F);
            this.lblCodigo_ANTT.StylePriority.UseBorders = false;
            this.lblCodigo_ANTT.StylePriority.UseFont = false;
            this.lblCodigo_ANTT.StylePriority.UseTextAlignment = false;
            this.lblCodigo_ANTT.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblCodigo_ANTT.WordWrap = false;
            // 
            // xrPanel36
            // 
            this.xrPanel36.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel36.CanGrow = false;
            this.xrPanel36.CanShrink = true;
            this.xrPanel36.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel40,
            this.lblValor_Total_Nota});
            this.xrPanel36.LocationFloat = new DevExpress.Utils.PointFloat(610.9856F, 76.57681F);
            this.xrPanel36.Name = "xrPanel36";
            this.xrPanel36.SizeF = new System.Drawing.SizeF(136.5F, 27.5F);
            this.xrPanel36.StylePriority.UseBorders = false;
            // 
            // xrLabel40
            // 
            this.xrLabel40.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel40.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel40.SizeF = new System.Drawing.SizeF(108.0226F, 8.420013F);
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.Text = "VALOR TOTAL DA NOTA";
            // 
            // lblValor_Total_Nota
            // 
            this.lblValor_Total_Nota.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_Total_Nota.CanGrow = false;
            this.lblValor_Total_Nota.CanShrink = true;
            this.lblValor_Total_Nota.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_Total_Nota.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblValor_Total_Nota.Name = "lblValor_Total_Nota";
            this.lblValor_Total_Nota.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_Total_Nota.SizeF = new System.Drawing.SizeF(129.1588F, 15.79001F);
            this.lblValor_Total_Nota.StylePriority.UseBorders = false;
            this.lblValor_Total_Nota.StylePriority.UseFont = false;
            this.lblValor_Total_Nota.StylePriority.UseTextAlignment = false;
            this.lblValor_Total_Nota.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel35
            // 
            this.xrPanel35.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel35.CanGrow = false;
            this.xrPanel35.CanShrink = true;
            this.xrPanel35.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel39,
            this.lblValor_IPI});
            this.xrPanel35.LocationFloat = new DevExpress.Utils.PointFloat(485.9712F, 76.57681F);
            this.xrPanel35.Name = "xrPanel35";
            this.xrPanel35.SizeF = new System.Drawing.SizeF(125.0144F, 27.5F);
            this.xrPanel35.StylePriority.UseBorders = false;
            // 
            // xrLabel39
            // 
            this.xrLabel39.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel39.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel39.SizeF = new System.Drawing.SizeF(113.0144F, 8.419983F);
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.Text = "VALOR IPI";
            // 
            // lblValor_IPI
            // 
            this.lblValor_IPI.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_IPI.CanGrow = false;
            this.lblValor_IPI.CanShrink = true;
            this.lblValor_IPI.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_IPI.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10.41998F);
            this.lblValor_IPI.Name = "lblValor_IPI";
            this.lblValor_IPI.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_IPI.SizeF = new System.Drawing.SizeF(113.0144F, 15.79007F);
            this.lblValor_IPI.StylePriority.UseBorders = false;
            this.lblValor_IPI.StylePriority.UseFont = false;
            this.lblValor_IPI.StylePriority.UseTextAlignment = false;
            this.lblValor_IPI.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel33
            // 
            this.xrPanel33.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel33.CanGrow = false;
            this.xrPanel33.CanShrink = true;
            this.xrPanel33.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel34,
            this.lblValor_Desconto});
            this.xrPanel33.LocationFloat = new DevExpress.Utils.PointFloat(212.2093F, 76.57681F);
            this.xrPanel33.Name = "xrPanel33";
            this.xrPanel33.SizeF = new System.Drawing.SizeF(120.2395F, 27.5F);
            this.xrPanel33.StylePriority.UseBorders = false;
            // 
            // xrLabel34
            // 
            this.xrLabel34.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel34.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel34.SizeF = new System.Drawing.SizeF(72.32048F, 8.419983F);
            this.xrLabel34.StylePriority.UseBorders = false;
            this.xrLabel34.StylePriority.UseFont = false;
            this.xrLabel34.Text = "DESCONTO";
            // 
            // lblValor_Desconto
            // 
            this.lblValor_Desconto.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_Desconto.CanGrow = false;
            this.lblValor_Desconto.CanShrink = true;
            this.lblValor_Desconto.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_Desconto.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10.41998F);
            this.lblValor_Desconto.Name = "lblValor_Desconto";
            this.lblValor_Desconto.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_Desconto.SizeF = new System.Drawing.SizeF(108.2394F, 15.79004F);
            this.lblValor_Desconto.StylePriority.UseBorders = false;
            this.lblValor_Desconto.StylePriority.UseFont = false;
            this.lblValor_Desconto.StylePriority.UseTextAlignment = false;
            this.lblValor_Desconto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel32
            // 
            this.xrPanel32.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel32.CanGrow = false;
            this.xrPanel32.CanShrink = true;
            this.xrPanel32.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel32,
            this.lblValor_Seguro});
            this.xrPanel32.LocationFloat = new DevExpress.Utils.PointFloat(123.7822F, 76.57681F);
            this.xrPanel32.Name = "xrPanel32";
            this.xrPanel32.SizeF = new System.Drawing.SizeF(88.42715F, 27.5F);
            this.xrPanel32.StylePriority.UseBorders = false;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel32.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel32.SizeF = new System.Drawing.SizeF(72.32048F, 8.419983F);
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.Text = "VALOR DO SEGURO";
            // 
            // lblValor_Seguro
            // 
            this.lblValor_Seguro.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_Seguro.CanGrow = false;
            this.lblValor_Seguro.CanShrink = true;
            this.lblValor_Seguro.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_Seguro.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10.41998F);
            this.lblValor_Seguro.Name = "lblValor_Seguro";
            this.lblValor_Seguro.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_Seguro.SizeF = new System.Drawing.SizeF(76.42717F, 15.79004F);
            this.lblValor_Seguro.StylePriority.UseBorders = false;
            this.lblValor_Seguro.StylePriority.UseFont = false;
            this.lblValor_Seguro.StylePriority.UseTextAlignment = false;
            this.lblValor_Seguro.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel29
            // 
            this.xrPanel29.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel29.CanGrow = false;
            this.xrPanel29.CanShrink = true;
            this.xrPanel29.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel35,
            this.lblValor_ICMS_ST});
            this.xrPanel29.LocationFloat = new DevExpress.Utils.PointFloat(454.0001F, 49.08688F);
            this.xrPanel29.Name = "xrPanel29";
            this.xrPanel29.SizeF = new System.Drawing.SizeF(156.9855F, 27.5F);
            this.xrPanel29.StylePriority.UseBorders = false;
            // 
            // xrLabel35
            // 
            this.xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel35.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel35.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.Text = "VALOR DO ICMS ST";
            // 
            // lblValor_ICMS_ST
            // 
            this.lblValor_ICMS_ST.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_ICMS_ST.CanGrow = false;
            this.lblValor_ICMS_ST.CanShrink = true;
            this.lblValor_ICMS_ST.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_ICMS_ST.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10.42001F);
            this.lblValor_ICMS_ST.Name = "lblValor_ICMS_ST";
            this.lblValor_ICMS_ST.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_ICMS_ST.SizeF = new System.Drawing.SizeF(153.3405F, 15.79001F);
            this.lblValor_ICMS_ST.StylePriority.UseBorders = false;
            this.lblValor_ICMS_ST.StylePriority.UseFont = false;
            this.lblValor_ICMS_ST.StylePriority.UseTextAlignment = false;
            this.lblValor_ICMS_ST.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel28
            // 
            this.xrPanel28.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel28.CanGrow = false;
            this.xrPanel28.CanShrink = true;
            this.xrPanel28.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel33,
            this.lblBase_ICMS_ST});
            this.xrPanel28.LocationFloat = new DevExpress.Utils.PointFloat(291.0592F, 49.08688F);
            this.xrPanel28.Name = "xrPanel28";
            this.xrPanel28.SizeF = new System.Drawing.SizeF(163.5F, 27.5F);
            this.xrPanel28.StylePriority.UseBorders = false;
            // 
            // xrLabel33
            // 
            this.xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel33.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 2F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(125.0144F, 8.420013F);
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.Text = "BASE DE CÁLCULO DO ICMS ST";
            // 
            // lblBase_ICMS_ST
            // 
            this.lblBase_ICMS_ST.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblBase_ICMS_ST.CanGrow = false;
            this.lblBase_ICMS_ST.CanShrink = true;
            this.lblBase_ICMS_ST.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblBase_ICMS_ST.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblBase_ICMS_ST.Name = "lblBase_ICMS_ST";
            this.lblBase_ICMS_ST.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblBase_ICMS_ST.SizeF = new System.Drawing.SizeF(150.9408F, 15.79001F);
            this.lblBase_ICMS_ST.StylePriority.UseBorders = false;
            this.lblBase_ICMS_ST.StylePriority.UseFont = false;
            this.lblBase_ICMS_ST.StylePriority.UseTextAlignment = false;
            this.lblBase_ICMS_ST.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel26.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel26.SizeF = new System.Drawing.SizeF(132.9378F, 10.79341F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "FATURA";
            this.xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel25
            // 
            this.xrPanel25.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Right) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel25.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblFatura});
            this.xrPanel25.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.7934F);
            this.xrPanel25.Name = "xrPanel25";
            this.xrPanel25.SizeF = new System.Drawing.SizeF(748F, 27.5F);
            this.xrPanel25.StylePriority.UseBorders = false;
            // 
            // lblFatura
            // 
            this.lblFatura.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblFatura.CanGrow = false;
            this.lblFatura.CanShrink = true;
            this.lblFatura.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblFatura.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 1.709961F);
            this.lblFatura.Name = "lblFatura";
            this.lblFatura.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblFatura.SizeF = new System.Drawing.SizeF(738.0004F, 19.79F);
            this.lblFatura.StylePriority.UseBorders = false;
            this.lblFatura.StylePriority.UseFont = false;
            this.lblFatura.WordWrap = false;
            // 
            // xrLabel27
            // 
            this.xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel27.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(0F, 38.2934F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel27.SizeF = new System.Drawing.SizeF(132.9378F, 10.79341F);
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.Text = "CÁLCULO DO IMPOSTO";
            this.xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrPanel26
            // 
            this.xrPanel26.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel26.CanGrow = false;
            this.xrPanel26.CanShrink = true;
            this.xrPanel26.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel28,
            this.lblBase_ICMS});
            this.xrPanel26.LocationFloat = new DevExpress.Utils.PointFloat(0F, 49.08688F);
            this.xrPanel26.Name = "xrPanel26";
            this.xrPanel26.SizeF = new System.Drawing.SizeF(137.5F, 27.5F);
            this.xrPanel26.StylePriority.UseBorders = false;
            // 
            // xrLabel28
            // 
            this.xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel28.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.Text = "BASE DE CÁLCULO DO ICMS";
            // 
            // lblBase_ICMS
            // 
            this.lblBase_ICMS.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblBase_ICMS.CanGrow = false;
            this.lblBase_ICMS.CanShrink = true;
            this.lblBase_ICMS.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblBase_ICMS.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblBase_ICMS.Name = "lblBase_ICMS";
            this.lblBase_ICMS.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblBase_ICMS.SizeF = new System.Drawing.SizeF(129.1588F, 15.79001F);
            this.lblBase_ICMS.StylePriority.UseBorders = false;
            this.lblBase_ICMS.StylePriority.UseFont = false;
            this.lblBase_ICMS.StylePriority.UseTextAlignment = false;
            this.lblBase_ICMS.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrPanel27
            // 
            this.xrPanel27.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top)
                        | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel27.CanGrow = false;
            this.xrPanel27.CanShrink = true;
            this.xrPanel27.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel30,
            this.lblValor_ICMS});
            this.xrPanel27.LocationFloat = new DevExpress.Utils.PointFloat(137.0144F, 49.08688F);
            this.xrPanel27.Name = "xrPanel27";
            this.xrPanel27.SizeF = new System.Drawing.SizeF(154.0448F, 27.5F);
            this.xrPanel27.StylePriority.UseBorders = false;
            // 
            // xrLabel30
            // 
            this.xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel30.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
        }
    }
}

#pragma warning restore 1591
