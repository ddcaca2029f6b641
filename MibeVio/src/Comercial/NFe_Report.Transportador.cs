namespace MibeVio.Comercial {
    public partial class NFe_Report : DevExpress.XtraReports.UI.XtraReport {
        private void InitializeComponentPart4()
        {
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel30.StylePriority.UseBorders = false;
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.Text = "VALOR DO ICMS";
            this.lblValor_ICMS.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_ICMS.CanGrow = false;
            this.lblValor_ICMS.CanShrink = true;
            this.lblValor_ICMS.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_ICMS.LocationFloat = new DevExpress.Utils.PointFloat(2.000046F, 10.42001F);
            this.lblValor_ICMS.Name = "lblValor_ICMS";
            this.lblValor_ICMS.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_ICMS.SizeF = new System.Drawing.SizeF(142.0449F, 15.79001F);
            this.lblValor_ICMS.StylePriority.UseBorders = false;
            this.lblValor_ICMS.StylePriority.UseFont = false;
            this.lblValor_ICMS.StylePriority.UseTextAlignment = false;
            this.lblValor_ICMS.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrPanel30.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel30.CanGrow = false;
            this.xrPanel30.CanShrink = true;
            this.xrPanel30.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel37,
            this.lblTotal_Produtos});
            this.xrPanel30.LocationFloat = new DevExpress.Utils.PointFloat(610.9856F, 49.08688F);
            this.xrPanel30.Name = "xrPanel30";
            this.xrPanel30.SizeF = new System.Drawing.SizeF(136.5F, 27.5F);
            this.xrPanel30.StylePriority.UseBorders = false;
            this.xrLabel37.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel37.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel37.SizeF = new System.Drawing.SizeF(108.0226F, 8.420013F);
            this.xrLabel37.StylePriority.UseBorders = false;
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.Text = "VALOR TOTAL DE PRODUTOS";
            this.lblTotal_Produtos.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTotal_Produtos.CanGrow = false;
            this.lblTotal_Produtos.CanShrink = true;
            this.lblTotal_Produtos.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTotal_Produtos.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblTotal_Produtos.Name = "lblTotal_Produtos";
            this.lblTotal_Produtos.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTotal_Produtos.SizeF = new System.Drawing.SizeF(129.1588F, 15.79001F);
            this.lblTotal_Produtos.StylePriority.UseBorders = false;
            this.lblTotal_Produtos.StylePriority.UseFont = false;
            this.lblTotal_Produtos.StylePriority.UseTextAlignment = false;
            this.lblTotal_Produtos.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrPanel31.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel31.CanGrow = false;
            this.xrPanel31.CanShrink = true;
            this.xrPanel31.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel29,
            this.lblValor_Frete});
            this.xrPanel31.LocationFloat = new DevExpress.Utils.PointFloat(0F, 76.57681F);
            this.xrPanel31.Name = "xrPanel31";
            this.xrPanel31.SizeF = new System.Drawing.SizeF(124F, 27.50006F);
            this.xrPanel31.StylePriority.UseBorders = false;
            this.xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel29.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 2F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel29.SizeF = new System.Drawing.SizeF(73.67294F, 8.420013F);
            this.xrLabel29.StylePriority.UseBorders = false;
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.Text = "VALOR DO FRETE";
            this.lblValor_Frete.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_Frete.CanGrow = false;
            this.lblValor_Frete.CanShrink = true;
            this.lblValor_Frete.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_Frete.LocationFloat = new DevExpress.Utils.PointFloat(2.00006F, 10.42001F);
            this.lblValor_Frete.Name = "lblValor_Frete";
            this.lblValor_Frete.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_Frete.SizeF = new System.Drawing.SizeF(111.7821F, 15.79001F);
            this.lblValor_Frete.StylePriority.UseBorders = false;
            this.lblValor_Frete.StylePriority.UseFont = false;
            this.lblValor_Frete.StylePriority.UseTextAlignment = false;
            this.lblValor_Frete.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrPanel34.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel34.CanGrow = false;
            this.xrPanel34.CanShrink = true;
            this.xrPanel34.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel36,
            this.lblValor_Desp_Acessoriais});
            this.xrPanel34.LocationFloat = new DevExpress.Utils.PointFloat(332.4488F, 76.57681F);
            this.xrPanel34.Name = "xrPanel34";
            this.xrPanel34.SizeF = new System.Drawing.SizeF(154F, 27.5F);
            this.xrPanel34.StylePriority.UseBorders = false;
            this.xrLabel36.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel36.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel36.SizeF = new System.Drawing.SizeF(118.649F, 8.419983F);
            this.xrLabel36.StylePriority.UseBorders = false;
            this.xrLabel36.StylePriority.UseFont = false;
            this.xrLabel36.Text = "OUTRAS DESPESAS ACESSÓRIAS";
            this.lblValor_Desp_Acessoriais.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblValor_Desp_Acessoriais.CanGrow = false;
            this.lblValor_Desp_Acessoriais.CanShrink = true;
            this.lblValor_Desp_Acessoriais.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblValor_Desp_Acessoriais.LocationFloat = new DevExpress.Utils.PointFloat(2F, 10.41998F);
            this.lblValor_Desp_Acessoriais.Name = "lblValor_Desp_Acessoriais";
            this.lblValor_Desp_Acessoriais.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblValor_Desp_Acessoriais.SizeF = new System.Drawing.SizeF(141.5224F, 15.79007F);
            this.lblValor_Desp_Acessoriais.StylePriority.UseBorders = false;
            this.lblValor_Desp_Acessoriais.StylePriority.UseFont = false;
            this.lblValor_Desp_Acessoriais.StylePriority.UseTextAlignment = false;
            this.lblValor_Desp_Acessoriais.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrLabel38.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel38.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(0F, 104.0769F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel38.SizeF = new System.Drawing.SizeF(253.1211F, 10.79337F);
            this.xrLabel38.StylePriority.UseBorders = false;
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.StylePriority.UseTextAlignment = false;
            this.xrLabel38.Text = "TRANSPORTADOR/VOLUMES TRANSPORTADOS";
            this.xrLabel38.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.xrPanel37.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel37.CanGrow = false;
            this.xrPanel37.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel41,
            this.lblTransp_Razao});
            this.xrPanel37.LocationFloat = new DevExpress.Utils.PointFloat(0F, 114.8702F);
            this.xrPanel37.Name = "xrPanel37";
            this.xrPanel37.SizeF = new System.Drawing.SizeF(261.9435F, 27.5F);
            this.xrPanel37.StylePriority.UseBorders = false;
            this.xrLabel41.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel41.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel41.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel41.StylePriority.UseBorders = false;
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.Text = "RAZÃO SOCIAL";
            this.lblTransp_Razao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Razao.CanGrow = false;
            this.lblTransp_Razao.CanShrink = true;
            this.lblTransp_Razao.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Razao.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 10.41991F);
            this.lblTransp_Razao.Name = "lblTransp_Razao";
            this.lblTransp_Razao.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Razao.SizeF = new System.Drawing.SizeF(237.0144F, 14.79001F);
            this.lblTransp_Razao.StylePriority.UseBorders = false;
            this.lblTransp_Razao.StylePriority.UseFont = false;
            this.lblTransp_Razao.WordWrap = false;
            this.xrPanel38.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel38.CanGrow = false;
            this.xrPanel38.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel43,
            this.lblFrete_Tipo});
            this.xrPanel38.LocationFloat = new DevExpress.Utils.PointFloat(260.9435F, 114.8702F);
            this.xrPanel38.Name = "xrPanel38";
            this.xrPanel38.SizeF = new System.Drawing.SizeF(118.01F, 27.5F);
            this.xrPanel38.StylePriority.UseBorders = false;
            this.xrLabel43.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel43.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(1.999985F, 2.000015F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel43.SizeF = new System.Drawing.SizeF(72.32045F, 8.419983F);
            this.xrLabel43.StylePriority.UseBorders = false;
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.Text = "FRETE POR CONTA";
            this.lblFrete_Tipo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblFrete_Tipo.CanGrow = false;
            this.lblFrete_Tipo.CanShrink = true;
            this.lblFrete_Tipo.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblFrete_Tipo.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.41991F);
            this.lblFrete_Tipo.Name = "lblFrete_Tipo";
            this.lblFrete_Tipo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblFrete_Tipo.SizeF = new System.Drawing.SizeF(102.1779F, 14.79001F);
            this.lblFrete_Tipo.StylePriority.UseBorders = false;
            this.lblFrete_Tipo.StylePriority.UseFont = false;
            this.lblFrete_Tipo.StylePriority.UseTextAlignment = false;
            this.lblFrete_Tipo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblFrete_Tipo.WordWrap = false;
            this.xrPanel40.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel40.CanGrow = false;
            this.xrPanel40.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel42,
            this.lblPlaca_Veiculo});
            this.xrPanel40.LocationFloat = new DevExpress.Utils.PointFloat(467.2685F, 114.8702F);
            this.xrPanel40.Name = "xrPanel40";
            this.xrPanel40.SizeF = new System.Drawing.SizeF(89.73163F, 27.5F);
            this.xrPanel40.StylePriority.UseBorders = false;
            this.xrLabel42.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel42.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(1.999985F, 2.000114F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel42.SizeF = new System.Drawing.SizeF(72.32045F, 8.419983F);
            this.xrLabel42.StylePriority.UseBorders = false;
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.Text = "PLACA DO VEÍCULO";
            this.lblPlaca_Veiculo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblPlaca_Veiculo.CanGrow = false;
            this.lblPlaca_Veiculo.CanShrink = true;
            this.lblPlaca_Veiculo.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblPlaca_Veiculo.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblPlaca_Veiculo.Name = "lblPlaca_Veiculo";
            this.lblPlaca_Veiculo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblPlaca_Veiculo.SizeF = new System.Drawing.SizeF(83.53329F, 14.79001F);
            this.lblPlaca_Veiculo.StylePriority.UseBorders = false;
            this.lblPlaca_Veiculo.StylePriority.UseFont = false;
            this.lblPlaca_Veiculo.StylePriority.UseTextAlignment = false;
            this.lblPlaca_Veiculo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblPlaca_Veiculo.WordWrap = false;
            this.xrPanel42.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel42.CanGrow = false;
            this.xrPanel42.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel46,
            this.lblTransp_CNPJ});
            this.xrPanel42.LocationFloat = new DevExpress.Utils.PointFloat(611.9856F, 114.8702F);
            this.xrPanel42.Name = "xrPanel42";
            this.xrPanel42.SizeF = new System.Drawing.SizeF(135.5001F, 27.5F);
            this.xrPanel42.StylePriority.UseBorders = false;
            this.xrLabel46.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel46.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(2F, 2.000114F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel46.SizeF = new System.Drawing.SizeF(108.0226F, 8.420013F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            this.xrLabel46.Text = "CNPJ/CPF";
            this.lblTransp_CNPJ.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_CNPJ.CanGrow = false;
            this.lblTransp_CNPJ.CanShrink = true;
            this.lblTransp_CNPJ.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_CNPJ.LocationFloat = new DevExpress.Utils.PointFloat(2.000031F, 10.42001F);
            this.lblTransp_CNPJ.Name = "lblTransp_CNPJ";
            this.lblTransp_CNPJ.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_CNPJ.SizeF = new System.Drawing.SizeF(129.1588F, 14.79001F);
            this.lblTransp_CNPJ.StylePriority.UseBorders = false;
            this.lblTransp_CNPJ.StylePriority.UseFont = false;
            this.lblTransp_CNPJ.StylePriority.UseTextAlignment = false;
            this.lblTransp_CNPJ.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_CNPJ.WordWrap = false;
            this.xrPanel43.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel43.CanGrow = false;
            this.xrPanel43.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel47,
            this.lblTransp_Endereco});
            this.xrPanel43.LocationFloat = new DevExpress.Utils.PointFloat(0F, 141.3702F);
            this.xrPanel43.Name = "xrPanel43";
            this.xrPanel43.SizeF = new System.Drawing.SizeF(311.7083F, 27.49991F);
            this.xrPanel43.StylePriority.UseBorders = false;
            this.xrLabel47.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel47.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel47.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel47.StylePriority.UseBorders = false;
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.Text = "ENDEREÇO";
            this.lblTransp_Endereco.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Endereco.CanGrow = false;
            this.lblTransp_Endereco.CanShrink = true;
            this.lblTransp_Endereco.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Endereco.LocationFloat = new DevExpress.Utils.PointFloat(2.000012F, 10.42001F);
            this.lblTransp_Endereco.Name = "lblTransp_Endereco";
            this.lblTransp_Endereco.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Endereco.SizeF = new System.Drawing.SizeF(299.7083F, 14.79004F);
            this.lblTransp_Endereco.StylePriority.UseBorders = false;
            this.lblTransp_Endereco.StylePriority.UseFont = false;
            this.lblTransp_Endereco.WordWrap = false;
            this.xrPanel44.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel44.CanGrow = false;
            this.xrPanel44.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel49,
            this.lblTransp_Cidade});
            this.xrPanel44.LocationFloat = new DevExpress.Utils.PointFloat(310.7083F, 141.3702F);
            this.xrPanel44.Name = "xrPanel44";
            this.xrPanel44.SizeF = new System.Drawing.SizeF(246.2918F, 27.49991F);
            this.xrPanel44.StylePriority.UseBorders = false;
            this.xrLabel49.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel49.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 2.000015F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel49.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel49.StylePriority.UseBorders = false;
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.Text = "MUNÍCIPIO";
            this.lblTransp_Cidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Cidade.CanGrow = false;
            this.lblTransp_Cidade.CanShrink = true;
            this.lblTransp_Cidade.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Cidade.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 10.42001F);
            this.lblTransp_Cidade.Name = "lblTransp_Cidade";
            this.lblTransp_Cidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Cidade.SizeF = new System.Drawing.SizeF(239.0936F, 14.79004F);
            this.lblTransp_Cidade.StylePriority.UseBorders = false;
            this.lblTransp_Cidade.StylePriority.UseFont = false;
            this.lblTransp_Cidade.WordWrap = false;
            this.xrPanel47.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel47.CanGrow = false;
            this.xrPanel47.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel48,
            this.lblTransp_Qtde});
            this.xrPanel47.LocationFloat = new DevExpress.Utils.PointFloat(0F, 167.8701F);
            this.xrPanel47.Name = "xrPanel47";
            this.xrPanel47.SizeF = new System.Drawing.SizeF(75.67296F, 27.5F);
            this.xrPanel47.StylePriority.UseBorders = false;
            this.xrLabel48.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel48.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 2F);
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel48.SizeF = new System.Drawing.SizeF(52.11467F, 8.416641F);
            this.xrLabel48.StylePriority.UseBorders = false;
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.Text = "QUANTIDADE";
            this.lblTransp_Qtde.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Qtde.CanGrow = false;
            this.lblTransp_Qtde.CanShrink = true;
            this.lblTransp_Qtde.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Qtde.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 10.41664F);
            this.lblTransp_Qtde.Name = "lblTransp_Qtde";
            this.lblTransp_Qtde.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Qtde.SizeF = new System.Drawing.SizeF(63.67289F, 14.78998F);
            this.lblTransp_Qtde.StylePriority.UseBorders = false;
            this.lblTransp_Qtde.StylePriority.UseFont = false;
            this.lblTransp_Qtde.StylePriority.UseTextAlignment = false;
            this.lblTransp_Qtde.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_Qtde.WordWrap = false;
            this.xrPanel49.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel49.CanGrow = false;
            this.xrPanel49.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel55,
            this.lblTransp_Marca});
            this.xrPanel49.LocationFloat = new DevExpress.Utils.PointFloat(228.0301F, 167.8701F);
            this.xrPanel49.Name = "xrPanel49";
            this.xrPanel49.SizeF = new System.Drawing.SizeF(190.0435F, 27.5F);
            this.xrPanel49.StylePriority.UseBorders = false;
            this.xrLabel55.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel55.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 1.999908F);
            this.xrLabel55.Name = "xrLabel55";
            this.xrLabel55.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel55.SizeF = new System.Drawing.SizeF(52.11467F, 8.416641F);
            this.xrLabel55.StylePriority.UseBorders = false;
            this.xrLabel55.StylePriority.UseFont = false;
            this.xrLabel55.Text = "MARCA";
            this.lblTransp_Marca.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Marca.CanGrow = false;
            this.lblTransp_Marca.CanShrink = true;
            this.lblTransp_Marca.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Marca.LocationFloat = new DevExpress.Utils.PointFloat(2.000046F, 10.41655F);
            this.lblTransp_Marca.Name = "lblTransp_Marca";
            this.lblTransp_Marca.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Marca.SizeF = new System.Drawing.SizeF(175.7734F, 14.78998F);
            this.lblTransp_Marca.StylePriority.UseBorders = false;
            this.lblTransp_Marca.StylePriority.UseFont = false;
            this.lblTransp_Marca.StylePriority.UseTextAlignment = false;
            this.lblTransp_Marca.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_Marca.WordWrap = false;
            this.xrPanel50.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel50.CanGrow = false;
            this.xrPanel50.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel57,
            this.lblTransp_Numeracao});
            this.xrPanel50.LocationFloat = new DevExpress.Utils.PointFloat(417.0737F, 167.8701F);
            this.xrPanel50.Name = "xrPanel50";
            this.xrPanel50.SizeF = new System.Drawing.SizeF(117.6762F, 27.5F);
            this.xrPanel50.StylePriority.UseBorders = false;
            this.xrLabel57.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel57.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 2.003403F);
            this.xrLabel57.Name = "xrLabel57";
            this.xrLabel57.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel57.SizeF = new System.Drawing.SizeF(52.11467F, 8.416641F);
            this.xrLabel57.StylePriority.UseBorders = false;
            this.xrLabel57.StylePriority.UseFont = false;
            this.xrLabel57.Text = "NUMERAÇÃO";
            this.lblTransp_Numeracao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Numeracao.CanGrow = false;
            this.lblTransp_Numeracao.CanShrink = true;
            this.lblTransp_Numeracao.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Numeracao.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.42004F);
            this.lblTransp_Numeracao.Name = "lblTransp_Numeracao";
            this.lblTransp_Numeracao.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Numeracao.SizeF = new System.Drawing.SizeF(103.6761F, 14.78998F);
            this.lblTransp_Numeracao.StylePriority.UseBorders = false;
            this.lblTransp_Numeracao.StylePriority.UseFont = false;
            this.lblTransp_Numeracao.StylePriority.UseTextAlignment = false;
            this.lblTransp_Numeracao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_Numeracao.WordWrap = false;
            this.xrPanel51.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrPanel51.CanGrow = false;
            this.xrPanel51.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel59,
            this.lblTransp_Peso_Bruto});
            this.xrPanel51.LocationFloat = new DevExpress.Utils.PointFloat(533.7499F, 167.8701F);
            this.xrPanel51.Name = "xrPanel51";
            this.xrPanel51.SizeF = new System.Drawing.SizeF(112.92F, 27.5F);
            this.xrPanel51.StylePriority.UseBorders = false;
            this.xrLabel59.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel59.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel59.LocationFloat = new DevExpress.Utils.PointFloat(2.000051F, 2.003403F);
            this.xrLabel59.Name = "xrLabel59";
            this.xrLabel59.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel59.SizeF = new System.Drawing.SizeF(52.11467F, 8.416641F);
            this.xrLabel59.StylePriority.UseBorders = false;
            this.xrLabel59.StylePriority.UseFont = false;
            this.xrLabel59.Text = "PESO BRUTO";
            this.lblTransp_Peso_Bruto.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTransp_Peso_Bruto.CanGrow = false;
            this.lblTransp_Peso_Bruto.CanShrink = true;
            this.lblTransp_Peso_Bruto.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblTransp_Peso_Bruto.LocationFloat = new DevExpress.Utils.PointFloat(2.000061F, 10.42004F);
            this.lblTransp_Peso_Bruto.Name = "lblTransp_Peso_Bruto";
            this.lblTransp_Peso_Bruto.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblTransp_Peso_Bruto.SizeF = new System.Drawing.SizeF(100.916F, 14.78998F);
            this.lblTransp_Peso_Bruto.StylePriority.UseBorders = false;
            this.lblTransp_Peso_Bruto.StylePriority.UseFont = false;
            this.lblTransp_Peso_Bruto.StylePriority.UseTextAlignment = false;
            this.lblTransp_Peso_Bruto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.lblTransp_Peso_Bruto.WordWrap = false;
            this.xrLabel50.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel50.Font = new System.Drawing.Font("Times New Roman", 7F, System.Drawing.FontStyle.Bold);
            this.xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(0F, 197.3702F);
            this.xrLabel50.Name = "xrLabel50";
            this.xrLabel50.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel50.SizeF = new System.Drawing.SizeF(179.8128F, 10.79337F);
            this.xrLabel50.StylePriority.UseBorders = false;
            this.xrLabel50.StylePriority.UseFont = false;
            this.xrLabel50.StylePriority.UseTextAlignment = false;
            this.xrLabel50.Text = "DADOS DO PRODUTO/SERVIÇO";
            this.xrLabel50.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTable2.Font = new System.Drawing.Font("Times New Roman", 7F);
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0.5147934F, 208.1637F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRow2});
            this.xrTable2.SizeF = new System.Drawing.SizeF(747.4855F, 29.16656F);
            this.xrTable2.StylePriority.UseBorders = false;
            this.xrTable2.StylePriority.UseFont = false;
            this.xrTable2.StylePriority.UseTextAlignment = false;
            this.xrTable2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell7,
            this.xrTableCell8,
            this.xrTableCell9,
            this.xrTableCell10,
            this.xrTableCell11,
            this.xrTableCell12,
            this.xrTableCell17,
            this.xrTableCell18,
            this.xrTableCell19,
            this.xrTableCell20,
            this.xrTableCell21,
            this.xrTableCell22,
            this.xrTableCell23,
            this.xrTableCell24});
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.Weight = 1;
            this.xrTableCell7.Name = "xrTableCell7";
            this.xrTableCell7.Text = "CÓDIGO";
            this.xrTableCell7.Weight = 0.74747709809080754;
            this.xrTableCell8.Name = "xrTableCell8";
            this.xrTableCell8.Text = "DESCRIÇÃO DO PRODUTO/SERVIÇO";
            this.xrTableCell8.Weight = 2.4160752558753322;
            this.xrTableCell9.Name = "xrTableCell9";
            this.xrTableCell9.Text = "NCM/SH";
            this.xrTableCell9.Weight = 0.68133707395423544;
            this.xrTableCell10.Multiline = true;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Text = "CST/\r\nCSOSN";
            this.xrTableCell10.Weight = 0.46068190540488531;
            this.xrTableCell11.Name = "xrTableCell11";
            this.xrTableCell11.Text = "CFOP";
            this.xrTableCell11.Weight = 0.36645084614868138;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.Text = "UNID.";
            this.xrTableCell12.Weight = 0.45489380931721995;
            this.xrTableCell17.Name = "xrTableCell17";
            this.xrTableCell17.Text = "QTD.";
            this.xrTableCell17.Weight = 0.5368849779568182;
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.Text = "VLR. UNIT.";
            this.xrTableCell18.Weight = 0.78435939533925723;
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.Text = "VLR. TOTAL";
            this.xrTableCell19.Weight = 0.88894765779849569;
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.Text = "BC ICMS";
            this.xrTableCell20.Weight = 0.6554948247963326;
            this.xrTableCell21.Name = "xrTableCell21";
            this.xrTableCell21.Text = "VLR. ICMS";
            this.xrTableCell21.Weight = 0.77593570209317462;
            this.xrTableCell22.Name = "xrTableCell22";
            this.xrTableCell22.Text = "VLR. IPI";
            this.xrTableCell22.Weight = 0.46452132194722461;
            this.xrTableCell23.Name = "xrTableCell23";
            this.xrTableCell23.Text = "ALÍQ ICMS";
            this.xrTableCell23.Weight = 0.446703473464142;
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.Text = "ALÍQ IPI";
            this.xrTableCell24.Weight = 0.446703473464142;
            this.ghdEntrega.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.panelEnderecoEntrega});
            this.ghdEntrega.HeightF = 95.92158F;
            this.ghdEntrega.Level = 1;
            this.ghdEntrega.Name = "ghdEntrega";
            this.panelEnderecoEntrega.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPanel57,
            this.xrPanel56,
            this.xrPanel58,
            this.xrPanel59,
            this.xrPanel60,
            this.xrPanel61,
            this.xrLabel75,
            this.xrPanel62,
            this.xrPanel63,
            this.xrPanel65});
            this.panelEnderecoEntrega.LocationFloat = new DevExpress.Utils.PointFloat(0.5147934F, 0F);
            this.panelEnderecoEntrega.Name = "panelEnderecoEntrega";
            this.panelEnderecoEntrega.SizeF = new System.Drawing.SizeF(747.4857F, 95.54062F);
            this.xrPanel57.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right) 
            | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel57.CanGrow = false;
            this.xrPanel57.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel65,
            this.lblRecebedorFone});
            this.xrPanel57.LocationFloat = new DevExpress.Utils.PointFloat(602.0597F, 65.79343F);
            this.xrPanel57.Name = "xrPanel57";
            this.xrPanel57.SizeF = new System.Drawing.SizeF(144.9111F, 27.50003F);
            this.xrPanel57.StylePriority.UseBorders = false;
            this.xrLabel65.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel65.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel65.LocationFloat = new DevExpress.Utils.PointFloat(2.000001F, 0.7100983F);
            this.xrLabel65.Name = "xrLabel65";
            this.xrLabel65.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel65.SizeF = new System.Drawing.SizeF(100F, 8.419998F);
            this.xrLabel65.StylePriority.UseBorders = false;
            this.xrLabel65.StylePriority.UseFont = false;
            this.xrLabel65.Text = "FONE/FAX";
            this.lblRecebedorFone.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblRecebedorFone.CanGrow = false;
            this.lblRecebedorFone.Font = new System.Drawing.Font("Times New Roman", 9F);
            this.lblRecebedorFone.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 10.41998F);
            this.lblRecebedorFone.Name = "lblRecebedorFone";
            this.lblRecebedorFone.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.lblRecebedorFone.SizeF = new System.Drawing.SizeF(132.9111F, 15.79001F);
            this.lblRecebedorFone.StylePriority.UseBorders = false;
            this.lblRecebedorFone.StylePriority.UseFont = false;
            this.lblRecebedorFone.WordWrap = false;
            this.xrPanel56.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrPanel56.CanGrow = false;
            this.xrPanel56.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel58,
            this.lblEntregaUf});
            this.xrPanel56.LocationFloat = new DevExpress.Utils.PointFloat(553.3383F, 65.7934F);
            this.xrPanel56.Name = "xrPanel56";
            this.xrPanel56.SizeF = new System.Drawing.SizeF(50.72131F, 27.50003F);
            this.xrPanel56.StylePriority.UseBorders = false;
            this.xrLabel58.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel58.Font = new System.Drawing.Font("Times New Roman", 5F);
            this.xrLabel58.LocationFloat = new DevExpress.Utils.PointFloat(1.999969F, 0.710083F);
            this.xrLabel58.Name = "xrLabel58";
            this.xrLabel58.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel58.SizeF = new System.Drawing.SizeF(29.36642F, 8.420044F);
            this.xrLabel58.StylePriority.UseBorders = false;
        }
    }
}
