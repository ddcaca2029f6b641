namespace MibeVio.Comercial {
    
    
    /// <summary>
    /// Classe de impressão da nota fiscal eletrônica.
    /// </summary>
    public partial class NFe_Report {
        
        private void InitializeComponentPart2() {
            DevExpress.XtraPrinting.BarCode.Code128Generator code128Generator1 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            // 
            // Emitente__Nome
            // 
            this.Emitente__Nome.Description = "Emitente__Nome";
            this.Emitente__Nome.Name = "Emitente__Nome";
            this.Emitente__Nome.Visible = false;
            // 
            // NFe_Num__Header
            // 
            this.NFe_Num__Header.Description = "NFe_Num__Header";
            this.NFe_Num__Header.Name = "NFe_Num__Header";
            this.NFe_Num__Header.Visible = false;
            // 
            // NFe_Serie__Header
            // 
            this.NFe_Serie__Header.Description = "NFe_Serie__Header";
            this.NFe_Serie__Header.Name = "NFe_Serie__Header";
            this.NFe_Serie__Header.Visible = false;
            // 
            // lblEmitente__IE
            // 
            this.lblEmitente__IE.SizeF = new System.Drawing.SizeF(227.0301F, 15.78999F);
            this.lblEmitente__IE.StylePriority.UseBorders = false;
            this.lblEmitente__IE.StylePriority.UseFont = false;
            this.lblEmitente__IE.Text = "lblEmitente__IE";
            // 
            // xrPanel9
            // 
            this.xrPanel9.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel9.CanGrow = false;
            this.xrPanel9.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel8,
            this.lblProtocolo_Autorizacao});
            this.xrPanel9.LocationFloat = new DevExpress.Utils.PointFloat(444.0001F, 201F);
            this.xrPanel9.Name = "xrPanel9";
            this.xrPanel9.SizeF = new System.Drawing.SizeF(304.0001F, 27.50002F);
            this.xrPanel9.StylePriority.UseBorders = false;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel8.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(172.0592F, 8.420013F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.Text = "PROTOCOLO DE AUTORIZAÇÃO DE USO";
            // 
            // lblProtocolo_Autorizacao
            // 
            this.lblProtocolo_Autorizacao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblProtocolo_Autorizacao.CanGrow = false;
            this.lblProtocolo_Autorizacao.Font = new System.Drawing.Font("Times New Roman", 8F, System.Drawing.FontStyle.Bold);
            this.lblProtocolo_Autorizacao.LocationFloat = new DevExpress.Utils.PointFloat(4F, 10.42001F);
            this.lblProtocolo_Autorizacao.Name = "lblProtocolo_Autorizacao";
            this.lblProtocolo_Autorizacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblProtocolo_Autorizacao.SizeF = new System.Drawing.SizeF(292.0001F, 15.79001F);
            this.lblProtocolo_Autorizacao.StylePriority.UseBorders = false;
            this.lblProtocolo_Autorizacao.StylePriority.UseFont = false;
            this.lblProtocolo_Autorizacao.StylePriority.UseTextAlignment = false;
            this.lblProtocolo_Autorizacao.Text = "lblProtocolo_Autorizacao";
            this.lblProtocolo_Autorizacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrPanel8
            // 
            this.xrPanel8.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel8.CanGrow = false;
            this.xrPanel8.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel9,
            this.lblOperacao__Nome});
            this.xrPanel8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 201F);
            this.xrPanel8.Name = "xrPanel8";
            this.xrPanel8.SizeF = new System.Drawing.SizeF(444F, 27.5F);
            this.xrPanel8.StylePriority.UseBorders = false;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel9.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.Text = "NATUREZA DA OPERAÇÃO";
            // 
            // lblOperacao__Nome
            // 
            this.lblOperacao__Nome.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblOperacao__Nome.CanGrow = false;
            this.lblOperacao__Nome.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblOperacao__Nome.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 10.42001F);
            this.lblOperacao__Nome.Name = "lblOperacao__Nome";
            this.lblOperacao__Nome.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblOperacao__Nome.SizeF = new System.Drawing.SizeF(428.375F, 15.79F);
            this.lblOperacao__Nome.StylePriority.UseBorders = false;
            this.lblOperacao__Nome.StylePriority.UseFont = false;
            this.lblOperacao__Nome.Text = "lblOperacao__Nome";
            // 
            // xrPanel6
            // 
            this.xrPanel6.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrPanel6.CanGrow = false;
            this.xrPanel6.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.barCode,
            this.xrLabel7,
            this.xrPanel7,
            this.xrLabel5});
            this.xrPanel6.LocationFloat = new DevExpress.Utils.PointFloat(444.0001F, 66.74998F);
            this.xrPanel6.Name = "xrPanel6";
            this.xrPanel6.SizeF = new System.Drawing.SizeF(304F, 136.25F);
            this.xrPanel6.StylePriority.UseBorders = false;
            // 
            // barCode
            // 
            this.barCode.AutoModule = true;
            this.barCode.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.barCode.LocationFloat = new DevExpress.Utils.PointFloat(20.04159F, 16F);
            this.barCode.Name = "barCode";
            this.barCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(10, 10, 0, 0, 100F);
            this.barCode.ShowText = false;
            this.barCode.SizeF = new System.Drawing.SizeF(265F, 23F);
            this.barCode.StylePriority.UseBorders = false;
            this.barCode.StylePriority.UseTextAlignment = false;
            code128Generator1.CharacterSet = DevExpress.XtraPrinting.BarCode.Code128Charset.CharsetC;
            this.barCode.Symbology = code128Generator1;
            this.barCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel7.CanGrow = false;
            this.xrLabel7.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(3.999878F, 84.08341F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(294.0001F, 49.6666F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.Text = "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/porta" +
    "l ou no site da Sefaz Autorizadora.";
            // 
            // xrPanel7
            // 
            this.xrPanel7.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel7.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblChave_Acesso,
            this.xrLabel6});
            this.xrPanel7.LocationFloat = new DevExpress.Utils.PointFloat(20.04156F, 47.41673F);
            this.xrPanel7.Name = "xrPanel7";
            this.xrPanel7.SizeF = new System.Drawing.SizeF(265.0002F, 29F);
            this.xrPanel7.StylePriority.UseBorders = false;
            // 
            // lblChave_Acesso
            // 
            this.lblChave_Acesso.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblChave_Acesso.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.lblChave_Acesso.LocationFloat = new DevExpress.Utils.PointFloat(6.805542F, 13F);
            this.lblChave_Acesso.Name = "lblChave_Acesso";
            this.lblChave_Acesso.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblChave_Acesso.SizeF = new System.Drawing.SizeF(253.7396F, 14F);
            this.lblChave_Acesso.StylePriority.UseBorders = false;
            this.lblChave_Acesso.StylePriority.UseFont = false;
            this.lblChave_Acesso.StylePriority.UseTextAlignment = false;
            this.lblChave_Acesso.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel6.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(6.805542F, 2.580007F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(100F, 10.42F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "CHAVE DE ACESSO";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel5.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(100F, 10.5F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.Text = "CONTROLE DO FISCO";
            // 
            // lblNFe_Serie2
            // 
            this.lblNFe_Serie2.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold);
            this.lblNFe_Serie2.LocationFloat = new DevExpress.Utils.PointFloat(315.71F, 163.9584F);
            this.lblNFe_Serie2.Name = "lblNFe_Serie2";
            this.lblNFe_Serie2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblNFe_Serie2.SizeF = new System.Drawing.SizeF(116.6667F, 17.79167F);
            this.lblNFe_Serie2.StylePriority.UseFont = false;
            this.lblNFe_Serie2.Text = "lblNFe_Serie2";
            // 
            // lblNFe_Numero
            // 
            this.lblNFe_Numero.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold);
            this.lblNFe_Numero.LocationFloat = new DevExpress.Utils.PointFloat(315.71F, 146.1667F);
            this.lblNFe_Numero.Name = "lblNFe_Numero";
            this.lblNFe_Numero.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblNFe_Numero.SizeF = new System.Drawing.SizeF(116.6667F, 17.79166F);
            this.lblNFe_Numero.StylePriority.UseFont = false;
            this.lblNFe_Numero.Text = "lblNFe_Numero";
            // 
            // lblTipo_NF
            // 
            this.lblTipo_NF.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.lblTipo_NF.Font = new System.Drawing.Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold);
            this.lblTipo_NF.LocationFloat = new DevExpress.Utils.PointFloat(373.1667F, 123.1667F);
            this.lblTipo_NF.Name = "lblTipo_NF";
            this.lblTipo_NF.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTipo_NF.SizeF = new System.Drawing.SizeF(55.20837F, 23F);
            this.lblTipo_NF.StylePriority.UseBorders = false;
            this.lblTipo_NF.StylePriority.UseFont = false;
            this.lblTipo_NF.StylePriority.UseTextAlignment = false;
            this.lblTipo_NF.Text = "lblTipo_NF";
            this.lblTipo_NF.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Font = new System.Drawing.Font("Times New Roman", 7F);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(315.71F, 123.1667F);
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(50.41138F, 23.00001F);
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.Text = "0 - Entrada\r\n1 - Saída";
            // 
            // xrLabel3
            // 
            this.xrLabel3.Font = new System.Drawing.Font("Times New Roman", 8F);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(315.71F, 89.74999F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(116.6667F, 33.41666F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.Text = "Documento Auxiliar da Nota Fiscal Eletrônica";
            // 
            // xrLabel2
            // 
            this.xrLabel2.Font = new System.Drawing.Font("Times New Roman", 14F, System.Drawing.FontStyle.Bold);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(311.7083F, 66.75002F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(132.2917F, 23F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "DANFE";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLine1
            // 
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 54.16667F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(748.0002F, 12.58333F);
            // 
            // xrPanel5
            // 
            this.xrPanel5.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrPanel5.CanGrow = false;
            this.xrPanel5.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.imgLogo,
            this.lblEmitente__Nome,
            this.lblEmitente__Endereco});
            this.xrPanel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 66.75002F);
            this.xrPanel5.Name = "xrPanel5";
            this.xrPanel5.SizeF = new System.Drawing.SizeF(311.71F, 136.25F);
            this.xrPanel5.StylePriority.UseBorders = false;
            // 
            // imgLogo
            // 
            this.imgLogo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.imgLogo.LocationFloat = new DevExpress.Utils.PointFloat(2.000046F, 1.999954F);
            this.imgLogo.Name = "imgLogo";
            this.imgLogo.SizeF = new System.Drawing.SizeF(99.99995F, 87.20835F);
            this.imgLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            this.imgLogo.StylePriority.UseBorders = false;
            // 
            // lblEmitente__Nome
            // 
            this.lblEmitente__Nome.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__Nome.CanGrow = false;
            this.lblEmitente__Nome.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Bold);
            this.lblEmitente__Nome.LocationFloat = new DevExpress.Utils.PointFloat(110.4165F, 10F);
            this.lblEmitente__Nome.Name = "lblEmitente__Nome";
            this.lblEmitente__Nome.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente__Nome.SizeF = new System.Drawing.SizeF(200.2501F, 64.41666F);
            this.lblEmitente__Nome.StylePriority.UseBorders = false;
            this.lblEmitente__Nome.StylePriority.UseFont = false;
            this.lblEmitente__Nome.StylePriority.UseTextAlignment = false;
            this.lblEmitente__Nome.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblEmitente__Endereco
            // 
            this.lblEmitente__Endereco.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblEmitente__Endereco.CanGrow = false;
            this.lblEmitente__Endereco.Font = new System.Drawing.Font("Times New Roman", 8F, System.Drawing.FontStyle.Bold);
            this.lblEmitente__Endereco.LocationFloat = new DevExpress.Utils.PointFloat(2.000046F, 89.20832F);
            this.lblEmitente__Endereco.Name = "lblEmitente__Endereco";
            this.lblEmitente__Endereco.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblEmitente__Endereco.SizeF = new System.Drawing.SizeF(308.6666F, 40.16676F);
            this.lblEmitente__Endereco.StylePriority.UseBorders = false;
            this.lblEmitente__Endereco.StylePriority.UseFont = false;
            this.lblEmitente__Endereco.StylePriority.UseTextAlignment = false;
            this.lblEmitente__Endereco.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrPanel1
            // 
            this.xrPanel1.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblRecebemos});
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(577.9166F, 31.25F);
            this.xrPanel1.StylePriority.UseBorders = false;
            // 
            // lblRecebemos
            // 
            this.lblRecebemos.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblRecebemos.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.lblRecebemos.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblRecebemos.Name = "lblRecebemos";
            this.lblRecebemos.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblRecebemos.SizeF = new System.Drawing.SizeF(533.7499F, 12.58333F);
            this.lblRecebemos.StylePriority.UseBorders = false;
            this.lblRecebemos.StylePriority.UseFont = false;
            // 
            // xrPanel2
            // 
            this.xrPanel2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblNFe_Num,
            this.lblNFe_Serie});
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(577.9167F, 0F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(170.0833F, 53.2F);
            this.xrPanel2.StylePriority.UseBorders = false;
            // 
            // lblNFe_Num
            // 
            this.lblNFe_Num.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblNFe_Num.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblNFe_Num.LocationFloat = new DevExpress.Utils.PointFloat(51.12508F, 5F);
            this.lblNFe_Num.Name = "lblNFe_Num";
            this.lblNFe_Num.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblNFe_Num.SizeF = new System.Drawing.SizeF(100F, 23F);
            this.lblNFe_Num.StylePriority.UseBorders = false;
            this.lblNFe_Num.StylePriority.UseFont = false;
            this.lblNFe_Num.StylePriority.UseTextAlignment = false;
            this.lblNFe_Num.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblNFe_Serie
            // 
            this.lblNFe_Serie.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblNFe_Serie.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblNFe_Serie.LocationFloat = new DevExpress.Utils.PointFloat(55.12505F, 31.25F);
            this.lblNFe_Serie.Name = "lblNFe_Serie";
            this.lblNFe_Serie.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblNFe_Serie.SizeF = new System.Drawing.SizeF(96F, 15F);
            this.lblNFe_Serie.StylePriority.UseBorders = false;
            this.lblNFe_Serie.StylePriority.UseFont = false;
            this.lblNFe_Serie.StylePriority.UseTextAlignment = false;
            this.lblNFe_Serie.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrPanel3
            // 
            this.xrPanel3.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel3.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel61});
            this.xrPanel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 31.24999F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new System.Drawing.SizeF(253.1211F, 22.91667F);
            this.xrPanel3.StylePriority.UseBorders = false;
            // 
            // xrLabel61
            // 
            this.xrLabel61.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel61.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel61.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel61.Name = "xrLabel61";
            this.xrLabel61.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel61.SizeF = new System.Drawing.SizeF(253.1211F, 12.91667F);
            this.xrLabel61.StylePriority.UseBorders = false;
            this.xrLabel61.StylePriority.UseFont = false;
            this.xrLabel61.Text = "DATA DE RECEBIMENTO";
            // 
            // xrPanel4
            // 
            this.xrPanel4.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel4.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel62});
            this.xrPanel4.LocationFloat = new DevExpress.Utils.PointFloat(253.1211F, 31.25F);
            this.xrPanel4.Name = "xrPanel4";
            this.xrPanel4.SizeF = new System.Drawing.SizeF(324.7955F, 22.91667F);
            this.xrPanel4.StylePriority.UseBorders = false;
            // 
            // xrLabel62
            // 
            this.xrLabel62.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel62.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel62.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel62.Name = "xrLabel62";
            this.xrLabel62.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel62.SizeF = new System.Drawing.SizeF(253.1211F, 12.91667F);
            this.xrLabel62.StylePriority.UseBorders = false;
            this.xrLabel62.StylePriority.UseFont = false;
            this.xrLabel62.Text = "IDENTIFICAÇÃO E ASSINATURA DO RECEBEDOR";
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Bold);
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(311.7083F, 181.75F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(132.2917F, 18.74997F);
            this.xrPageInfo2.StyleName = "PageInfo";
            this.xrPageInfo2.StylePriority.UseFont = false;
            this.xrPageInfo2.StylePriority.UseTextAlignment = false;
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.xrPageInfo2.TextFormatString = "Página {0} de {1}";
            // 
            // xrPanel14
            // 
            this.xrPanel14.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel14.CanGrow = false;
            this.xrPanel14.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel15,
            this.lblCliente__CNPJ});
            this.xrPanel14.LocationFloat = new DevExpress.Utils.PointFloat(497.8164F, 267.2934F);
            this.xrPanel14.Name = "xrPanel14";
            this.xrPanel14.SizeF = new System.Drawing.SizeF(137.0144F, 27.5F);
            this.xrPanel14.StylePriority.UseBorders = false;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel15.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.Text = "CNPJ/CPF";
            // 
            // lblCliente__CNPJ
            // 
            this.lblCliente__CNPJ.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__CNPJ.CanGrow = false;
            this.lblCliente__CNPJ.CanShrink = true;
            this.lblCliente__CNPJ.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__CNPJ.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblCliente__CNPJ.Name = "lblCliente__CNPJ";
            this.lblCliente__CNPJ.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__CNPJ.SizeF = new System.Drawing.SizeF(129.1588F, 15.79001F);
            this.lblCliente__CNPJ.StylePriority.UseBorders = false;
            this.lblCliente__CNPJ.StylePriority.UseFont = false;
            this.lblCliente__CNPJ.WordWrap = false;
            // 
            // xrPanel15
            // 
            this.xrPanel15.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel15.CanGrow = false;
            this.xrPanel15.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel16,
            this.lblData_Emissao});
            this.xrPanel15.LocationFloat = new DevExpress.Utils.PointFloat(634.8309F, 267.2934F);
            this.xrPanel15.Name = "xrPanel15";
            this.xrPanel15.SizeF = new System.Drawing.SizeF(113.1693F, 27.5F);
            this.xrPanel15.StylePriority.UseBorders = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel16.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000031F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.SizeF = new System.Drawing.SizeF(84.17725F, 8.420013F);
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.Text = "DATA DA EMISSÃO";
            // 
            // lblData_Emissao
            // 
            this.lblData_Emissao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblData_Emissao.CanGrow = false;
            this.lblData_Emissao.CanShrink = true;
            this.lblData_Emissao.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblData_Emissao.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.42001F);
            this.lblData_Emissao.Name = "lblData_Emissao";
            this.lblData_Emissao.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblData_Emissao.SizeF = new System.Drawing.SizeF(103.1694F, 15.79001F);
            this.lblData_Emissao.StylePriority.UseBorders = false;
            this.lblData_Emissao.StylePriority.UseFont = false;
            // 
            // xrPanel17
            // 
            this.xrPanel17.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel17.CanGrow = false;
            this.xrPanel17.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel18,
            this.lblCliente__CEP});
            this.xrPanel17.LocationFloat = new DevExpress.Utils.PointFloat(517.0801F, 294.7934F);
            this.xrPanel17.Name = "xrPanel17";
            this.xrPanel17.SizeF = new System.Drawing.SizeF(117.7507F, 27.50003F);
            this.xrPanel17.StylePriority.UseBorders = false;
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel18.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.Text = "CEP";
            // 
            // lblCliente__CEP
            // 
            this.lblCliente__CEP.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__CEP.CanGrow = false;
            this.lblCliente__CEP.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__CEP.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10F);
            this.lblCliente__CEP.Name = "lblCliente__CEP";
            this.lblCliente__CEP.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__CEP.SizeF = new System.Drawing.SizeF(109.8951F, 15.79001F);
            this.lblCliente__CEP.StylePriority.UseBorders = false;
            this.lblCliente__CEP.StylePriority.UseFont = false;
            this.lblCliente__CEP.WordWrap = false;
            // 
            // xrPanel20
            // 
            this.xrPanel20.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel20.CanGrow = false;
            this.xrPanel20.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel21,
            this.lblCliente__Cidade});
            this.xrPanel20.LocationFloat = new DevExpress.Utils.PointFloat(0F, 320.5834F);
            this.xrPanel20.Name = "xrPanel20";
            this.xrPanel20.SizeF = new System.Drawing.SizeF(311.7083F, 29.20999F);
            this.xrPanel20.StylePriority.UseBorders = false;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel21.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0.7101746F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "MUNÍCIPIO";
            // 
            // lblCliente__Cidade
            // 
            this.lblCliente__Cidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Cidade.CanGrow = false;
            this.lblCliente__Cidade.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__Cidade.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 10.42001F);
            this.lblCliente__Cidade.Name = "lblCliente__Cidade";
            this.lblCliente__Cidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Cidade.SizeF = new System.Drawing.SizeF(299.7083F, 15.79004F);
            this.lblCliente__Cidade.StylePriority.UseBorders = false;
            this.lblCliente__Cidade.StylePriority.UseFont = false;
            this.lblCliente__Cidade.WordWrap = false;
            // 
            // xrPanel21
            // 
            this.xrPanel21.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel21.CanGrow = false;
            this.xrPanel21.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel22,
            this.lblCliente__Fone});
            this.xrPanel21.LocationFloat = new DevExpress.Utils.PointFloat(311.7083F, 322.2934F);
            this.xrPanel21.Name = "xrPanel21";
            this.xrPanel21.SizeF = new System.Drawing.SizeF(144.9111F, 27.50003F);
            this.xrPanel21.StylePriority.UseBorders = false;
            // 
            // xrLabel22
            // 
            this.xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel22.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0.7100983F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.Text = "FONE/FAX";
            // 
            // lblCliente__Fone
            // 
            this.lblCliente__Fone.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__Fone.CanGrow = false;
            this.lblCliente__Fone.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__Fone.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 10.41998F);
            this.lblCliente__Fone.Name = "lblCliente__Fone";
            this.lblCliente__Fone.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__Fone.SizeF = new System.Drawing.SizeF(132.9111F, 15.79001F);
            this.lblCliente__Fone.StylePriority.UseBorders = false;
            this.lblCliente__Fone.StylePriority.UseFont = false;
            this.lblCliente__Fone.WordWrap = false;
            // 
            // xrPanel22
            // 
            this.xrPanel22.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel22.CanGrow = false;
            this.xrPanel22.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel23,
            this.lblCliente__UF});
            this.xrPanel22.LocationFloat = new DevExpress.Utils.PointFloat(456.6194F, 322.2934F);
            this.xrPanel22.Name = "xrPanel22";
            this.xrPanel22.SizeF = new System.Drawing.SizeF(50.72131F, 27.50003F);
            this.xrPanel22.StylePriority.UseBorders = false;
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel23.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 0.710083F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(29.36642F, 8.420044F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.Text = "UF";
            // 
            // lblCliente__UF
            // 
            this.lblCliente__UF.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__UF.CanGrow = false;
            this.lblCliente__UF.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__UF.LocationFloat = new DevExpress.Utils.PointFloat(1.999908F, 10.41998F);
            this.lblCliente__UF.Name = "lblCliente__UF";
            this.lblCliente__UF.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__UF.SizeF = new System.Drawing.SizeF(39.19711F, 15.78998F);
            this.lblCliente__UF.StylePriority.UseBorders = false;
            this.lblCliente__UF.StylePriority.UseFont = false;
            // 
            // xrPanel23
            // 
            this.xrPanel23.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel23.CanGrow = false;
            this.xrPanel23.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel24,
            this.lblCliente__IE});
            this.xrPanel23.LocationFloat = new DevExpress.Utils.PointFloat(507.3406F, 322.2934F);
            this.xrPanel23.Name = "xrPanel23";
            this.xrPanel23.SizeF = new System.Drawing.SizeF(127.4903F, 27.50003F);
            this.xrPanel23.StylePriority.UseBorders = false;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel24.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0.7101288F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.Text = "INSCRIÇÃO ESTADUAL";
            // 
            // lblCliente__IE
            // 
            this.lblCliente__IE.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblCliente__IE.CanGrow = false;
            this.lblCliente__IE.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblCliente__IE.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 10.41995F);
            this.lblCliente__IE.Name = "lblCliente__IE";
            this.lblCliente__IE.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblCliente__IE.SizeF = new System.Drawing.SizeF(119.6346F, 15.79001F);
            this.lblCliente__IE.StylePriority.UseBorders = false;
            this.lblCliente__IE.StylePriority.UseFont = false;
            this.lblCliente__IE.WordWrap = false;
            // 
            // pageFooterBand1
            // 
            this.pageFooterBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel54,
            this.xrPanel53,
            this.xrLabel54});
            this.pageFooterBand1.HeightF = 139.5309F;
            this.pageFooterBand1.Name = "pageFooterBand1";
            // 
            // xrPanel54
            // 
            this.xrPanel54.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel54.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblInfoFisco,
            this.xrLabel60});
            this.xrPanel54.LocationFloat = new DevExpress.Utils.PointFloat(418.0737F, 10.79335F);
            this.xrPanel54.Name = "xrPanel54";
            this.xrPanel54.SizeF = new System.Drawing.SizeF(329.9266F, 128.7375F);
            this.xrPanel54.StylePriority.UseBorders = false;
            // 
            // lblInfoFisco
            // 
            this.lblInfoFisco.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblInfoFisco.Font = new System.Drawing.Font("Courier New", 7F);
            this.lblInfoFisco.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10.42008F);
            this.lblInfoFisco.Multiline = true;
            this.lblInfoFisco.Name = "lblInfoFisco";
            this.lblInfoFisco.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblInfoFisco.SizeF = new System.Drawing.SizeF(324.0708F, 118.3174F);
            this.lblInfoFisco.StylePriority.UseBorders = false;
            this.lblInfoFisco.StylePriority.UseFont = false;
            this.lblInfoFisco.StylePriority.UseTextAlignment = false;
            this.lblInfoFisco.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel60
            // 
            this.xrLabel60.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel60.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel60.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 1.999972F);
        }
    }
}
