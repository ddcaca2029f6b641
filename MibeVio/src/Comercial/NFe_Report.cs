/*
 * Fills a printed NF-e report for one Entity.Movimento. The constructor copies issuer, recipient,
 * invoice, tax-total, transport and optional delivery data into fixed labels, then binds the
 * movement's product list as the DataSource. The detail rows repeat over that list.
 * xrTable1_BeforePrint runs as each row is printed: it reads the current product's getInfAdProd
 * value and adds or drops a second table row holding that text. Every label is filled once at
 * construction, so later changes to the movement do not appear unless a new report is built.
 */
using System;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using Entity;
using DevExpress.XtraPrinting;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class NFe_Report : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Keeps the movement passed to the constructor; the delivery block reads through this
        /// field while the rest of the constructor reads the parameter, and both refer to the same
        /// object.
        /// </summary>
        Entity.Movimento selObj;
        /// <summary>
        /// Designer-declared bands, styles, parameters and controls; the constructor uses them
        /// right after InitializeComponent, so they must exist by then.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.PageHeaderBand pageHeaderBand1;
        private DevExpress.XtraReports.UI.PageFooterBand pageFooterBand1;
        private DevExpress.XtraReports.UI.ReportHeaderBand reportHeaderBand1;
        private DevExpress.XtraReports.UI.XRControlStyle Title;
        private DevExpress.XtraReports.UI.XRControlStyle FieldCaption;
        private DevExpress.XtraReports.UI.XRControlStyle PageInfo;
        private DevExpress.XtraReports.UI.XRControlStyle DataField;
        private DevExpress.XtraReports.Parameters.Parameter Emitente__Nome;
        private DevExpress.XtraReports.Parameters.Parameter Emitente__IE;
        private DevExpress.XtraReports.Parameters.Parameter Emitente__CNPJ;
        private DevExpress.XtraReports.Parameters.Parameter NFe_Num;
        private DevExpress.XtraReports.Parameters.Parameter NFe_Serie;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRLabel lblRecebemos;
        private DevExpress.XtraReports.UI.XRPanel xrPanel2;
        private DevExpress.XtraReports.UI.XRLabel lblNFe_Num;
        private DevExpress.XtraReports.UI.XRLabel lblNFe_Serie;
        private DevExpress.XtraReports.UI.XRPanel xrPanel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel61;
        private DevExpress.XtraReports.UI.XRPanel xrPanel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel62;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel5;
        private DevExpress.XtraReports.UI.XRLabel lblEmitente__Nome;
        private DevExpress.XtraReports.Parameters.Parameter NFe_Num__Header;
        private DevExpress.XtraReports.Parameters.Parameter NFe_Serie__Header;
        private DevExpress.XtraReports.UI.XRLabel lblEmitente__Endereco;
        private DevExpress.XtraReports.UI.XRPanel xrPanel9;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel lblProtocolo_Autorizacao;
        private DevExpress.XtraReports.UI.XRPanel xrPanel8;
        private DevExpress.XtraReports.UI.XRLabel xrLabel9;
        private DevExpress.XtraReports.UI.XRLabel lblOperacao__Nome;
        private DevExpress.XtraReports.UI.XRPanel xrPanel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRPanel xrPanel7;
        private DevExpress.XtraReports.UI.XRLabel lblChave_Acesso;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel lblNFe_Serie2;
        private DevExpress.XtraReports.UI.XRLabel lblNFe_Numero;
        private DevExpress.XtraReports.UI.XRLabel lblTipo_NF;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        private DevExpress.XtraReports.UI.XRPanel xrPanel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel lblEmitente__IE;
        private DevExpress.XtraReports.UI.XRPanel xrPanel12;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel lblEmitente__CNPJ;
        private DevExpress.XtraReports.UI.XRPanel xrPanel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel lblEmitente_IE_ST;
        private DevExpress.XtraReports.UI.XRPanel xrPanel13;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__Nome;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRPanel xrPanel14;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__CNPJ;
        private DevExpress.XtraReports.UI.XRPanel xrPanel15;
        private DevExpress.XtraReports.UI.XRLabel xrLabel16;
        private DevExpress.XtraReports.UI.XRLabel lblData_Emissao;
        private DevExpress.XtraReports.UI.XRPanel xrPanel18;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel lblData_Saida;
        private DevExpress.XtraReports.UI.XRPanel xrPanel16;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__Endereco;
        private DevExpress.XtraReports.UI.XRPanel xrPanel17;
        private DevExpress.XtraReports.UI.XRLabel xrLabel18;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__CEP;
        private DevExpress.XtraReports.UI.XRPanel xrPanel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel lblHora_Saida;
        private DevExpress.XtraReports.UI.XRPanel xrPanel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__Bairro;
        private DevExpress.XtraReports.UI.XRPanel xrPanel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel21;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__Cidade;
        private DevExpress.XtraReports.UI.XRPanel xrPanel21;
        private DevExpress.XtraReports.UI.XRLabel xrLabel22;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__Fone;
        private DevExpress.XtraReports.UI.XRPanel xrPanel22;
        private DevExpress.XtraReports.UI.XRLabel xrLabel23;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__UF;
        private DevExpress.XtraReports.UI.XRPanel xrPanel23;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel lblCliente__IE;
        private DevExpress.XtraReports.UI.XRPanel xrPanel54;
        private DevExpress.XtraReports.UI.XRLabel xrLabel60;
        private DevExpress.XtraReports.UI.XRPanel xrPanel53;
        private DevExpress.XtraReports.UI.XRLabel xrLabel56;
        private DevExpress.XtraReports.UI.XRLabel lblInfo_Comp;
        private DevExpress.XtraReports.UI.XRLabel xrLabel54;
        /// <summary>
        /// Table whose row layout is changed at print time by xrTable1_BeforePrint; its first row
        /// is the fixed one, and a second row only ever holds additional product text.
        /// </summary>
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell3;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell5;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell13;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell14;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell15;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell25;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell26;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRBarCode barCode;
        private DevExpress.XtraReports.UI.XRPictureBox imgLogo;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.XRLabel lblInfoFisco;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRPanel xrPanel52;
        private DevExpress.XtraReports.UI.XRLabel xrLabel63;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Peso_Liq;
        private DevExpress.XtraReports.UI.XRPanel xrPanel48;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Especie;
        private DevExpress.XtraReports.UI.XRPanel xrPanel46;
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_IE;
        private DevExpress.XtraReports.UI.XRPanel xrPanel45;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_UF;
        private DevExpress.XtraReports.UI.XRPanel xrPanel41;
        private DevExpress.XtraReports.UI.XRLabel xrLabel44;
        private DevExpress.XtraReports.UI.XRLabel lblPlaca_UF;
        private DevExpress.XtraReports.UI.XRPanel xrPanel39;
        private DevExpress.XtraReports.UI.XRLabel xrLabel45;
        private DevExpress.XtraReports.UI.XRLabel lblCodigo_ANTT;
        private DevExpress.XtraReports.UI.XRPanel xrPanel36;
        private DevExpress.XtraReports.UI.XRLabel xrLabel40;
        private DevExpress.XtraReports.UI.XRLabel lblValor_Total_Nota;
        private DevExpress.XtraReports.UI.XRPanel xrPanel35;
        private DevExpress.XtraReports.UI.XRLabel xrLabel39;
        private DevExpress.XtraReports.UI.XRLabel lblValor_IPI;
        private DevExpress.XtraReports.UI.XRPanel xrPanel33;
        private DevExpress.XtraReports.UI.XRLabel xrLabel34;
        private DevExpress.XtraReports.UI.XRLabel lblValor_Desconto;
        private DevExpress.XtraReports.UI.XRPanel xrPanel32;
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        private DevExpress.XtraReports.UI.XRLabel lblValor_Seguro;
        private DevExpress.XtraReports.UI.XRPanel xrPanel29;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel lblValor_ICMS_ST;
        private DevExpress.XtraReports.UI.XRPanel xrPanel28;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel lblBase_ICMS_ST;
        private DevExpress.XtraReports.UI.XRLabel xrLabel26;
        private DevExpress.XtraReports.UI.XRPanel xrPanel25;
        private DevExpress.XtraReports.UI.XRLabel lblFatura;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRPanel xrPanel26;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        private DevExpress.XtraReports.UI.XRLabel lblBase_ICMS;
        private DevExpress.XtraReports.UI.XRPanel xrPanel27;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRLabel lblValor_ICMS;
        private DevExpress.XtraReports.UI.XRPanel xrPanel30;
        private DevExpress.XtraReports.UI.XRLabel xrLabel37;
        private DevExpress.XtraReports.UI.XRLabel lblTotal_Produtos;
        private DevExpress.XtraReports.UI.XRPanel xrPanel31;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRLabel lblValor_Frete;
        private DevExpress.XtraReports.UI.XRPanel xrPanel34;
        private DevExpress.XtraReports.UI.XRLabel xrLabel36;
        private DevExpress.XtraReports.UI.XRLabel lblValor_Desp_Acessoriais;
        private DevExpress.XtraReports.UI.XRLabel xrLabel38;
        private DevExpress.XtraReports.UI.XRPanel xrPanel37;
        private DevExpress.XtraReports.UI.XRLabel xrLabel41;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Razao;
        private DevExpress.XtraReports.UI.XRPanel xrPanel38;
        private DevExpress.XtraReports.UI.XRLabel xrLabel43;
        private DevExpress.XtraReports.UI.XRLabel lblFrete_Tipo;
        private DevExpress.XtraReports.UI.XRPanel xrPanel40;
        private DevExpress.XtraReports.UI.XRLabel xrLabel42;
        private DevExpress.XtraReports.UI.XRLabel lblPlaca_Veiculo;
        private DevExpress.XtraReports.UI.XRPanel xrPanel42;
        private DevExpress.XtraReports.UI.XRLabel xrLabel46;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_CNPJ;
        private DevExpress.XtraReports.UI.XRPanel xrPanel43;
        private DevExpress.XtraReports.UI.XRLabel xrLabel47;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Endereco;
        private DevExpress.XtraReports.UI.XRPanel xrPanel44;
        private DevExpress.XtraReports.UI.XRLabel xrLabel49;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Cidade;
        private DevExpress.XtraReports.UI.XRPanel xrPanel47;
        private DevExpress.XtraReports.UI.XRLabel xrLabel48;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Qtde;
        private DevExpress.XtraReports.UI.XRPanel xrPanel49;
        private DevExpress.XtraReports.UI.XRLabel xrLabel55;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Marca;
        private DevExpress.XtraReports.UI.XRPanel xrPanel50;
        private DevExpress.XtraReports.UI.XRLabel xrLabel57;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Numeracao;
        private DevExpress.XtraReports.UI.XRPanel xrPanel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel59;
        private DevExpress.XtraReports.UI.XRLabel lblTransp_Peso_Bruto;
        private DevExpress.XtraReports.UI.XRLabel xrLabel50;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell7;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell8;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell10;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell11;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell12;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell17;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell18;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell19;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell20;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell21;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell23;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell24;
        /// <summary>
        /// Group header for the delivery-address block; it is shown only when the movement's
        /// delivery address has a non-empty Ide.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand ghdEntrega;
        private DevExpress.XtraReports.UI.XRPanel panelEnderecoEntrega;
        private DevExpress.XtraReports.UI.XRPanel xrPanel57;
        private DevExpress.XtraReports.UI.XRLabel xrLabel65;
        private DevExpress.XtraReports.UI.XRLabel lblRecebedorFone;
        private DevExpress.XtraReports.UI.XRPanel xrPanel56;
        private DevExpress.XtraReports.UI.XRLabel xrLabel58;
        private DevExpress.XtraReports.UI.XRLabel lblEntregaUf;
        private DevExpress.XtraReports.UI.XRPanel xrPanel58;
        private DevExpress.XtraReports.UI.XRLabel xrLabel67;
        private DevExpress.XtraReports.UI.XRLabel lblEntregaCidade;
        private DevExpress.XtraReports.UI.XRPanel xrPanel59;
        private DevExpress.XtraReports.UI.XRLabel xrLabel69;
        private DevExpress.XtraReports.UI.XRLabel lblEntregaCep;
        private DevExpress.XtraReports.UI.XRPanel xrPanel60;
        private DevExpress.XtraReports.UI.XRLabel xrLabel71;
        private DevExpress.XtraReports.UI.XRLabel lblInscricaoEstadual;
        private DevExpress.XtraReports.UI.XRPanel xrPanel61;
        private DevExpress.XtraReports.UI.XRLabel xrLabel73;
        private DevExpress.XtraReports.UI.XRLabel lblRecebedorCnpj;
        private DevExpress.XtraReports.UI.XRLabel xrLabel75;
        private DevExpress.XtraReports.UI.XRPanel xrPanel62;
        private DevExpress.XtraReports.UI.XRLabel xrLabel76;
        private DevExpress.XtraReports.UI.XRLabel lblRecebedorNome;
        private DevExpress.XtraReports.UI.XRPanel xrPanel63;
        private DevExpress.XtraReports.UI.XRLabel xrLabel78;
        private DevExpress.XtraReports.UI.XRLabel lblEntregaLogradouro;
        private DevExpress.XtraReports.UI.XRPanel xrPanel65;
        private DevExpress.XtraReports.UI.XRLabel xrLabel82;
        private DevExpress.XtraReports.UI.XRLabel lblEntregaBairro;

        /// <summary>
        /// Component container, null unless set elsewhere.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// selObject must be non-null, and so must its Filial, Cli_For, Cli_For.EnderecoPrincipal,
        /// Dados_NFe and EnderecoEntrega, because every one is dereferenced without a check.
        /// </summary>
        public NFe_Report(Entity.Movimento selObject)
        {
            // Must come first: every label assignment below depends on the controls set up here,
            // and nothing in this constructor creates them.
            InitializeComponent();
            selObj = selObject;

            // Builds the receipt sentence from twelve placeholders, with embedded line breaks and
            // indentation controlling where it wraps. Null arguments become empty text, but
            // Filial.Nome must not be null because ToUpper is called on it. The note number and
            // series here come from NFe__Numero_Nota and NFe__Serie, and the address comes from
            // Cli_For fields directly. The total uses "n", e.g. 1234.5 gives "1,234.50" in
            // invariant culture or "1.234,50" in pt-BR.
            lblRecebemos.Text = string.Format("RECEBEMOS DE {0} OS PRODUTOS/SERVIÇOS CONSTANTES NA NOTA FISCAL: {1} SÉRIE: {2}\r\n                                , DESTINATÁRIO: {3} - {4}, {5} - {6} -  \r\n                                {7}, {8} - {9} , EMISSÃO: {10} , \r\n                                VALOR TOTAL: R$ {11}.",
                selObject.Filial.Nome.ToUpper(), selObject.NFe__Numero_Nota, selObject.NFe__Serie, selObject.Cli_For.Nome, selObject.Cli_For.Endereco, selObject.Cli_For.Numero,
                selObject.Cli_For.Complemento, selObject.Cli_For.Bairro, selObject.Cli_For.Cidade, selObject.Cli_For.UF, selObject.Dados_NFe.Data_Emissao.ToShortDateString(), selObject.Total_Final.ToString("n"));
            // Unpadded number, e.g. 1234 gives "Nº 1234".
            lblNFe_Num.Text = "Nº " + selObject.Dados_NFe.Numero_Nota.ToString();
            lblNFe_Serie.Text = "SÉRIE: " + selObject.Dados_NFe.Serie.ToString();
            lblEmitente__Nome.Text = selObject.Filial.Nome;
            // Concatenation turns null parts into empty text but keeps every separator. For
            // example, an empty Comp yields "Rua A, 10 -  - Centro, ..." with a doubled dash.
            lblEmitente__Endereco.Text = selObject.Filial.Endereco + ", " + selObject.Filial.Num + " - " + selObject.Filial.Comp + " - " + selObject.Filial.Bairro + ", " + selObject.Filial.Cidade + ", " + selObject.Filial.UF + " - CEP: " + selObject.Filial.CEP + " - Fone/Fax: " + selObject.Filial.Telefone;
            lblTipo_NF.Text = selObject.Dados_NFe.Tipo_Documento.ToString();
            // The custom format pads to nine digits and inserts the culture's group separator,
            // e.g. 1234 gives "Nº 000,001,234" in invariant culture or "Nº 000.001.234" in pt-BR.
            lblNFe_Numero.Text = "Nº " + selObject.Dados_NFe.Numero_Nota.ToString("000,000,000");
            lblNFe_Serie2.Text = "SÉRIE: " + selObject.Dados_NFe.Serie.ToString();
            lblChave_Acesso.Text = selObject.Dados_NFe.getChave_Acesso_Formatada;
            lblOperacao__Nome.Text = selObject.getDescricao;
            // Combines the protocol with its authorization time as two-digit day and month,
            // four-digit year and 24-hour clock. The "/" placeholders take the current culture's
            // date separator.
            lblProtocolo_Autorizacao.Text = selObject.Dados_NFe.Protocolo_Autorizacao + " - " + selObject.Dados_NFe.Data_Autorizacao.ToString("dd/MM/yyyy HH:mm");
            lblEmitente__IE.Text = selObject.Filial.Inscricao_Estadual;
            lblEmitente__CNPJ.Text = selObject.Filial.CNPJ;
            lblCliente__Nome.Text = selObject.Cli_For.Nome;
            lblCliente__CNPJ.Text = selObject.Cli_For.CNPJ;
            // Short date in the current culture; lblHora_Saida below takes the time part of
            // Data_Saida separately.
            lblData_Emissao.Text = selObject.Dados_NFe.Data_Emissao.ToShortDateString();
            // Recipient address boxes come from EnderecoPrincipal, not from the Cli_For address
            // fields used in the receipt sentence above.
            lblCliente__Endereco.Text = selObject.Cli_For.EnderecoPrincipal.getLogradouroCompleto();
            lblCliente__CEP.Text = selObject.Cli_For.EnderecoPrincipal.Cep;
            lblCliente__Bairro.Text = selObject.Cli_For.EnderecoPrincipal.Bairro;
            lblData_Saida.Text = selObject.Dados_NFe.Data_Saida.ToShortDateString();
            lblCliente__Cidade.Text = selObject.Cli_For.EnderecoPrincipal.Cidade;
            lblCliente__Fone.Text = selObject.Cli_For.Fone1;
            lblCliente__UF.Text = selObject.Cli_For.EnderecoPrincipal.Uf;
            lblCliente__IE.Text = selObject.Cli_For.getFormatInscricaoEstadual;
            lblHora_Saida.Text = selObject.Dados_NFe.Data_Saida.ToShortTimeString();

            // The group's visibility and the filling of its labels share the same test. When Ide
            // is empty, the block is hidden, its labels keep their designer text, and Recebedor is
            // never read.
            ghdEntrega.Visible = selObject.EnderecoEntrega.Ide.isNotEmpty();
            if (selObject.EnderecoEntrega.Ide.isNotEmpty())
            {
                lblRecebedorNome.Text = selObject.Recebedor.Nome;
                // Reads through selObj, the field just assigned, so the result matches selObject.
                lblRecebedorCnpj.Text = selObj.getRecebedorOrClienteCnpj();
                lblRecebedorFone.Text = selObj.Recebedor.Telefone;
                lblInscricaoEstadual.Text = selObj.Recebedor.InscricaoEstadual;
                lblEntregaLogradouro.Text = selObj.EnderecoEntrega.getLogradouroAndNumero();
                lblEntregaBairro.Text = selObj.EnderecoEntrega.Bairro;
                lblEntregaCep.Text = selObj.EnderecoEntrega.Cep;
                lblEntregaCidade.Text = selObj.EnderecoEntrega.Cidade;
                lblEntregaUf.Text = selObj.EnderecoEntrega.Uf;
            }

            // Monetary boxes below all use "n", so they follow the current culture's separators
            // and default decimal digits.
            lblFatura.Text = selObject.Fatura;
            lblBase_ICMS.Text = selObject.Base_ICMS.ToString("n");
            lblValor_ICMS.Text = selObject.Valor_ICMS.ToString("n");
            lblBase_ICMS_ST.Text = selObject.Base_ICMS_ST.ToString("n");
            lblValor_ICMS_ST.Text = selObject.Valor_ICMS_ST.ToString("n");
            lblTotal_Produtos.Text = selObject.Total_Produtos.ToString("n");
            lblValor_Frete.Text = selObject.getValor_Frete.ToString("n");
            // The insurance box always shows zero in the same money format as its neighbours, e.g.
            // "0.00" or "0,00", whatever the movement holds.
            lblValor_Seguro.Text = decimal.Parse("0").ToString("n");
            // Discount box shows the movement's combined discount-and-promotion figure, not a
            // single discount field.
            lblValor_Desconto.Text = selObject.getTotalDescontoAndPromocao.ToString("n");
            lblValor_Desp_Acessoriais.Text = selObject.getValorOutro.ToString("n");
            lblValor_IPI.Text = selObject.Valor_IPI.ToString("n");
            lblValor_Total_Nota.Text = selObject.Total_Final.ToString("n");
            lblTransp_Razao.Text = selObject.Transp_Nome;
            lblFrete_Tipo.Text = selObject.getFrete_Tipo;
            lblCodigo_ANTT.Text = selObject.Transp_RNTC;
            lblPlaca_Veiculo.Text = selObject.Transp_Placa;
            lblPlaca_UF.Text = selObject.Transp_Placa_UF;
            lblTransp_CNPJ.Text = selObject.Transp_CNPJ;
            lblTransp_Endereco.Text = selObject.getTransp_Endereco_Completo;
            lblTransp_Cidade.Text = selObject.Transp_Cidade;
            lblTransp_UF.Text = selObject.Transp_UF;
            lblTransp_IE.Text = selObject.Transp_IE;
            lblTransp_Qtde.Text = selObject.Transp_Qtde;
            lblTransp_Especie.Text = selObject.Transp_Especie;
            lblTransp_Marca.Text = selObject.Transp_Marca;
            lblTransp_Numeracao.Text = selObject.Transp_Numeracao;
            // A zero weight leaves the box blank rather than printing "0.00"; any other value,
            // including a negative one, is formatted with "n".
            lblTransp_Peso_Bruto.Text = selObject.Peso_Bruto == 0 ? string.Empty : selObject.Peso_Bruto.ToString("n");
            lblTransp_Peso_Liq.Text = selObject.Peso_Liquido == 0 ? string.Empty : selObject.Peso_Liquido.ToString("n");
            lblInfo_Comp.Text = selObject.Informacoes_Complementares_Print;
            // Each "| " in the message becomes a line break, e.g. "A| B" prints as "A" and "B" on
            // separate lines. A bar with no following space stays as it is. xMsg must be non-null
            // for Replace to run.
            lblInfoFisco.Text = selObject.Dados_NFe.xMsg.Replace("| ", "\n");
            barCode.Text = selObject.Dados_NFe.Chave_Acesso;
            // Logo is looked up per issuer code through the business layer at construction time.
            imgLogo.Image = BLL.FilialBLL.getLogo(selObject.Filial.Codigo);

            // Set last, after all labels are filled. Each product in this collection drives one
            // detail row, and GetCurrentColumnValue in xrTable1_BeforePrint reads from the product
            // being printed.
            DataSource = selObject.ProdutosOnlyEntradaSaida;
        }

        private void xrComplemento_BeforePrint(object sender, PrintEventArgs e)
        {
        }

        /// <summary>
        /// Raised before the table prints for the current data row. The same table instance is
        /// reused for every product, so the handler resets the layout each time instead of building
        /// on the previous row's changes. The result is at most two rows: the fixed row plus an
        /// optional row with the product's extra text.
        /// </summary>
        private void xrTable1_BeforePrint(object sender, PrintEventArgs e)
        {
            // Get what data is going to be shown in the currently rendered table row.
            var test = GetCurrentColumnValue("getInfAdProd").ToString();

            // Get the current XRTable control.
            XRTable table = (XRTable)sender;

            // Only null or empty text counts as absent; whitespace-only text still gets its own
            // row. The value itself must be non-null, since ToString is called on it directly.
            if(!string.IsNullOrEmpty(test)){
                // Create a new row.
                XRTableRow newRow = new XRTableRow();
                // A single new cell carries the whole text instead of reusing the first row's
                // column cells.
                XRTableCell newCell = new XRTableCell();
                newCell.Text = test;
                // Drops the row left by the previous product before adding one. Without this, each
                // product that has extra text would stack another row onto the table.
                if (table.Rows.Count > 1)
                    table.Rows.RemoveAt(1);
                // Cell first, then row, so the row is complete when it joins the table as index 1.
                newRow.Cells.Add(newCell);
                table.Rows.Add(newRow);
            }
            else
            {
                // With no extra text, any row left from an earlier product is removed so that text
                // does not repeat under this product.
                if (table.Rows.Count > 1)
                    table.Rows.RemoveAt(1);
            }
        }

    }
}
