/*
 * Builds a printable service-invoice report for one Entity.Movimento. The constructor copies
 * issuer, customer, service and tax values from that entity into fixed labels, then binds the
 * entity's service lines as the report's DataSource so the detail band repeats once per line.
 * xrTable1_BeforePrint adds or drops an extra row in a detail table for each line, based on that
 * line's "getInfAdProd" value. After the pages are built, NFe_Report_AfterPrint puts a preview
 * watermark on every page unless the invoice status is "A" or "T". The selObj field carries the
 * entity from the constructor to that after-print handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Media;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using Util.Extensions;

namespace MibeVio.Comercial
{
    public partial class NFSeReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// Kept after construction so the after-print handler can read the invoice status once the
        /// pages exist.
        /// </summary>
        Entity.Movimento selObj;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private PageHeaderBand pageHeaderBand1;
        private PageFooterBand pageFooterBand1;
        private XRControlStyle Title;
        private XRControlStyle FieldCaption;
        private XRControlStyle PageInfo;
        private XRControlStyle DataField;
        private XRPanel xrPanel5;
        private XRLabel lblEmitente__Nome;
        private XRLabel lblEmitente__Endereco;
        private XRPanel xrPanel54;
        private XRPictureBox imgLogo;
        private FormattingRule formattingRule1;
        private FormattingRule formattingRule2;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRPanel xrPanel10;
        private XRPanel xrPanel12;
        private XRLabel xrLabel11;
        private XRLabel lblCliente__NumEnd;
        private XRPanel xrPanel13;
        private XRLabel xrLabel13;
        private XRLabel lblCliente__Bairro;
        private XRPanel xrPanel14;
        private XRLabel xrLabel15;
        private XRLabel lblCliente__Endereco;
        private XRPanel xrPanel15;
        private XRLabel xrLabel17;
        private XRLabel lblCliente_RazaoSocial;
        private XRPanel xrPanel16;
        private XRLabel xrLabel19;
        private XRLabel lblCliente_InscricaoMunicipal;
        private XRPanel xrPanel18;
        private XRLabel xrLabel23;
        private XRLabel lblCliente__Cnpj;
        private XRLabel xrLabel25;
        private XRPanel xrPanel1;
        private XRPanel xrPanel55;
        private XRLabel xrLabel64;
        private XRPanel xrPanel9;
        private XRLabel xrLabel61;
        private XRLabel lblSerieRPS;
        private XRPanel xrPanel7;
        private XRLabel xrLabel31;
        private XRLabel lblDataRPS;
        private XRPanel xrPanel6;
        private XRLabel xrLabel7;
        private XRLabel lblNumeroRPS;
        private XRPanel xrPanel4;
        private XRLabel xrLabel5;
        private XRLabel lblCodigoAutenticidade;
        private XRPanel xrPanel3;
        private XRLabel xrLabel2;
        private XRLabel lblDataEmissao;
        private XRPanel xrPanel8;
        private XRLabel xrLabel9;
        private XRLabel lblOperacao__Nome;
        private XRLabel xrLabel1;
        private XRPanel xrPanel17;
        private XRLabel xrLabel21;
        private XRLabel lblCliente__Complemento;
        private XRPanel xrPanel21;
        private XRLabel xrLabel70;
        private XRLabel lblCliente__Email;
        private XRPanel xrPanel20;
        private XRLabel xrLabel68;
        private XRLabel lblCliente__Fone;
        private XRPanel xrPanel19;
        private XRLabel xrLabel66;
        private XRLabel lblCliente__Cidade;
        private XRPanel xrPanel11;
        private XRLabel xrLabel10;
        private XRLabel lblCliente__CEP;
        private XRLabel lblLocal;
        private XRLabel xrLabel26;
        private XRPanel xrPanel22;
        private XRLabel xrLabel29;
        private XRPanel xrPanel23;
        private XRPanel xrPanel34;
        private XRLabel xrLabel51;
        private XRLabel lblDescontoCondicionado;
        private XRPanel xrPanel33;
        private XRLabel xrLabel49;
        private XRLabel lblTotalISSQN;
        private XRPanel xrPanel32;
        private XRLabel xrLabel47;
        private XRLabel lblBaseCalculo;
        private XRPanel xrPanel30;
        private XRLabel xrLabel42;
        private XRLabel lblDescontoIncondicionado;
        private XRPanel xrPanel24;
        private XRLabel xrLabel28;
        private XRLabel lblCodAtividadeEconomica;
        private XRPanel xrPanel25;
        private XRLabel xrLabel30;
        private XRLabel lblDedBaseCalculo;
        private XRPanel xrPanel26;
        private XRLabel xrLabel33;
        private XRLabel lblRetido;
        private XRPanel xrPanel27;
        private XRLabel xrLabel35;
        private XRLabel lblValorTotal;
        private XRPanel xrPanel28;
        private XRLabel xrLabel37;
        private XRLabel lblItemLC;
        private XRPanel xrPanel29;
        private XRLabel xrLabel39;
        private XRLabel lblAliquota;
        private XRPanel xrPanel31;
        private XRLabel xrLabel43;
        private XRLabel lblAtividade__Município;
        private XRLabel xrLabel45;
        private XRPanel xrPanel35;
        private XRPanel xrPanel40;
        private XRLabel xrLabel72;
        private XRLabel lblIr;
        private XRPanel xrPanel44;
        private XRLabel xrLabel80;
        private XRLabel lblInss;
        private XRPanel xrPanel45;
        private XRLabel xrLabel82;
        private XRLabel lblCofins;
        private XRPanel xrPanel46;
        private XRLabel xrLabel84;
        private XRLabel lblPis;
        private XRLabel xrLabel86;
        private XRPanel xrPanel38;
        private XRLabel xrLabel57;
        private XRLabel lblIssqn;
        private XRPanel xrPanel37;
        private XRLabel xrLabel55;
        private XRLabel lblOutrasRetencoes;
        private XRPanel xrPanel36;
        private XRLabel xrLabel53;
        private XRLabel lblCsll;
        private XRPanel xrPanel39;
        private XRLabel xrLabel60;
        private XRLabel lblValorLiquido;
        private XRPanel xrPanel41;
        private XRPanel xrPanel51;
        private XRLabel lblInformacoesComplementares;
        private XRLabel xrLabel95;
        private CalculatedField Retido;
        private XRPanel xrPanel2;
        private XRLabel lblNFSe__Numero;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel lblEmitente__Cnpj;
        private XRLabel lblEmitente__Fantasia;
        /// <summary>
        /// Designer container; Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because it creates the label and picture controls
        /// that the following lines write into. The entity needs Filial, Operacao, Dados_NFe,
        /// Cli_For and CidadePrestacao set, and ServicosOnlyEntradaSaida must hold at least one
        /// line, because index 0 is read below.
        /// </summary>
        public NFSeReport(Entity.Movimento selObject)
        {
            InitializeComponent();
                       
            //labels
            selObj = selObject;
            lblEmitente__Nome.Text = selObject.Filial.Nome;
            lblEmitente__Fantasia.Text = selObj.Filial.Fantasia;
            // Joins the issuer address into one line; the " - complement" part is added only when
            // Comp is not empty, e.g. street "Rua A", number "10", empty complement gives "Rua A,
            // 10 - Bairro, ...".
            lblEmitente__Endereco.Text = selObject.Filial.Endereco + ", " + selObject.Filial.Num + (selObj.Filial.Comp.isNotEmpty() ? (" - " + selObject.Filial.Comp) : String.Empty) + " - " + selObject.Filial.Bairro + ", " + selObject.Filial.Cidade + ", " + selObject.Filial.UF + " - CEP: " + selObject.Filial.CEP + " - Fone: " + selObject.Filial.Telefone;
            // The e-mail suffix is appended only when Filial.Email is not empty, so no trailing "
            // - " appears without it.
            lblEmitente__Cnpj.Text = "IM: " + selObj.Filial.Inscricao_Municipal + " - CPF/CNPJ: " + selObj.Filial.CNPJ + (selObj.Filial.Email.isNotEmpty() ? (" - " + selObj.Filial.Email) : String.Empty);
            lblOperacao__Nome.Text = selObject.Operacao.Nome;
            // ToShortDateString follows the current culture's short date pattern, so only the date
            // part of the issue date is printed.
            lblDataEmissao.Text = selObject.Dados_NFe.Data_Emissao.ToShortDateString();
            lblCodigoAutenticidade.Text = selObject.NFSe__Protocolo_Autorizacao;
            lblNumeroRPS.Text = selObject.Dados_NFe.RpsNumero.ToString();
            lblSerieRPS.Text = selObject.Dados_NFe.RpsSerie;
            // The RPS date label shows Data_Autorizacao through plain ToString, which includes the
            // time as well as the date.
            lblDataRPS.Text = selObject.Dados_NFe.Data_Autorizacao.ToString();

            // The invoice number shown in the header comes from Dados_NFe.Numero_Nota.
            lblNFSe__Numero.Text = selObject.Dados_NFe.Numero_Nota.ToString();

            //destinatario
            lblCliente__Cnpj.Text = selObject.Cli_For.CNPJ;
            lblCliente_InscricaoMunicipal.Text = selObj.Cli_For.InscricaoMunicipal;
            lblCliente_RazaoSocial.Text = selObject.Cli_For.Nome;
            lblCliente__Endereco.Text = selObject.Cli_For.getEndereco_Completo;
            lblCliente__NumEnd.Text = selObject.Cli_For.Numero;
            lblCliente__Complemento.Text = selObject.Cli_For.Complemento;
            lblCliente__Bairro.Text = selObject.Cli_For.Bairro;
            lblCliente__CEP.Text = selObject.Cli_For.CEP;
            lblCliente__Cidade.Text = selObject.Cli_For.Cidade + "/" + selObject.Cli_For.UF;
            lblCliente__Fone.Text = selObject.Cli_For.Fone1;
            lblCliente__Email.Text = selObject.Cli_For.Email;
            //servico
            lblLocal.Text = selObject.CidadePrestacao.Cidade + " - " + selObject.CidadePrestacao.UF;
            // Activity, rate, list item and CNAE are all taken from the first service line only;
            // values on later lines do not reach these labels.
            lblAtividade__Município.Text = selObject.ServicosOnlyEntradaSaida[0].Produto.NomeServico;
            // "n2" gives two decimals with group separators in the current culture, e.g. 5 becomes
            // "5.00" or "5,00" depending on culture.
            lblAliquota.Text = selObject.ServicosOnlyEntradaSaida[0].IssPerc.ToString("n2");
            lblItemLC.Text = selObject.ServicosOnlyEntradaSaida[0].Produto.IssCodTributacao;
            lblCodAtividadeEconomica.Text = selObject.ServicosOnlyEntradaSaida[0].Produto.IssCnae;
            //tributacoes
            lblValorTotal.Text = selObject.Total_Final.ToString("n2");
            // The unconditional discount is the sum of Desc_Valor over every service line, unlike
            // the first-line-only fields above.
            lblDescontoIncondicionado.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.Desc_Valor).ToString("n2");
            // Written as a fixed text with a comma decimal, so it does not follow the culture
            // formatting used by the "n2" fields.
            lblDedBaseCalculo.Text = "0,00";
            // The calculation base is printed as Total_Final, the same value as the total label,
            // since the deduction shown is always zero.
            lblBaseCalculo.Text = selObject.Total_Final.ToString("n2");
            lblTotalISSQN.Text = selObject.ServicosOnlyEntradaSaida.Sum(i=>i.IssValor).ToString("n2");
            // The withheld flag reflects only the first service line's IssRetido.
            lblRetido.Text = selObject.ServicosOnlyEntradaSaida[0].IssRetido ? "Sim" : "Não";
            lblDescontoCondicionado.Text = "0,00";
            // Each withholding label sums its per-line getter across all service lines, e.g. two
            // lines with PIS 1.50 and 2.25 show 3.75.
            lblPis.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.getPisRetidoValor()).ToString("n2");
            lblCofins.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.getCofinsRetidoValor()).ToString("n2");
            lblInss.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.getInssRetidoValor()).ToString("n2");
            lblIr.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.getIrRetidoValor()).ToString("n2");
            lblCsll.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.getCsllRetidoValor()).ToString("n2");
            lblOutrasRetencoes.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.getOutrasRetidoValor()).ToString("n2");
            lblIssqn.Text = selObject.ServicosOnlyEntradaSaida.Sum(i => i.getIssRetidoValor()).ToString("n2");
            // The net value is computed by the entity itself rather than derived from the labels
            // above.
            lblValorLiquido.Text = selObject.getValorLiquidoNfse().ToString("n2");
            lblInformacoesComplementares.Text = String.Empty;


            //images
            imgLogo.Image = BLL.FilialBLL.getLogo(selObject.Filial.Codigo);

            //carregar dados
            DataSource = selObject.ServicosOnlyEntradaSaida;
        }
        
        /// <summary>
        /// Empty handler; it changes nothing when invoked.
        /// </summary>
        private void xrComplemento_BeforePrint(object sender, PrintEventArgs e)
        {
            
        }

        private void xrTable1_BeforePrint(object sender, PrintEventArgs e)
        {
            // Reads the current data row's "getInfAdProd" column through the DataSource set in the
            // constructor.
            string ic = GetCurrentColumnValue("getInfAdProd").ToString();
            XRTable thisTable = (XRTable)sender;
            if (!string.IsNullOrEmpty(ic)) //se existir ic então ele mostra
            {
                //Substitui a linha existente por uma nova
                XRTableRow itemComposicaoRow = new XRTableRow();
                XRTableCell ItemComposicaoCell = new XRTableCell();
                ItemComposicaoCell.Text = ic;

                // Removing any previous row 1 before adding keeps the table at two rows at most,
                // instead of growing by one row per printed line.
                if (thisTable.Rows.Count > 1)
                    thisTable.Rows.RemoveAt(1);

                itemComposicaoRow.Cells.Add(ItemComposicaoCell);
                thisTable.Rows.Add(itemComposicaoRow);
            }
            else
            {
                // se inlumir a composição então ele vai remover 
                if (thisTable.Rows.Count > 1)
                    thisTable.Rows.RemoveAt(1);
            }
        }

        /// <summary>
        /// Creates the preview watermark: two lines of text drawn diagonally, 60-point bold, black,
        /// partly transparent and placed behind the page content.
        /// </summary>
        private Watermark CriarMarcaDagua()
        {
            Watermark marcaDagua = new Watermark();
            marcaDagua.Text = "Pré-visualização" + Environment.NewLine + "Sem valor fiscal";
            marcaDagua.TextDirection = DirectionMode.ForwardDiagonal;
            // Keeps the watermark's default font family and changes only its size and style.
            marcaDagua.Font = new Font(marcaDagua.Font.FontFamily, 60,FontStyle.Bold);
            marcaDagua.ForeColor = System.Drawing.Color.Black;
            // TextTransparency uses a 0 to 255 scale, where 0 is opaque; 180 leaves the text faint
            // enough for the content to stay readable.
            marcaDagua.TextTransparency = 180;
            marcaDagua.ShowBehind = true;

            return marcaDagua;
        }

        /// <summary>
        /// Runs after the document pages have been generated, which is why the watermark is
        /// assigned page by page here rather than while the report is being laid out.
        /// </summary>
        private void NFe_Report_AfterPrint(object sender, EventArgs e)
        {
            // Status "A" or "T" prints a clean document; any other status string gets the
            // watermark.
            if (!selObj.Dados_NFe.NFe_Situacao.Equals('A'.ToString()) && !selObj.Dados_NFe.NFe_Situacao.Equals('T'.ToString()))
            {
                Watermark marcaDagua = CriarMarcaDagua();
                // One watermark instance is assigned to every generated page.
                for (int i = 0; i < this.Pages.Count; i++)
                {
                    Pages[i].AssignWatermark(marcaDagua);
                }
            }
        }

        /// <summary>
        /// Frees the designer components, then lets the base report release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
