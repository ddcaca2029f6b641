/*
 * Fills the sales window's side panels for the fiscal documents, the romaneio and the service
 * order, and handles picking, editing and creating the movement's client. Each fill method reads
 * from the shared selObject (with movFilho as a fallback for fiscal documents) and writes straight
 * into layout items, bar items and text boxes. Client changes always go through
 * MovimentoBLL.changeClienteMovimento first, then the mandatory-seller and mandatory-price-table
 * checks, then fillCliente to refresh the dependent panels. The flag skipLostFocusCliente links
 * trocaFocoVendedorClienteLocalizadoEmBridge and clienteLostFocus so the focus move it causes is
 * not treated as a client edit.
 */
using MibeVio.CRM;
using BLL;
using System;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Bars;
using System.Windows.Media;
using System.Windows.Input;
using Entity;
using System.Windows.Controls;
using Entity.Configs;
using System.Windows;
using DevExpress.Xpf.Editors;
using DAL;
using Util;
using Util.Exceptions;
using Util.Extensions;
using static BLL.MovimentoBLL;

namespace MibeVio.Comercial
{
#pragma warning disable CS0436 // Type conflicts with imported type
    [TaskDescription("Venda")]
    public partial class SaidaUI : ThemedWindow
#pragma warning restore CS0436 // Type conflicts with imported type
    {
        private void fillDocFiscais()
        {
            // Each fiscal document type (NFe, NFCe, CFe, NFSe) gets its own set of locals, so the
            // source-selection step and the display step below stay separate.
            Guid nfeIdentificador, nfceIdentificador, cfeIdentificador, nfseIdentificador;
            string nfeNfe_Situacao, nfceNfe_Situacao, cfeNfe_Situacao, nfseNfe_Situacao;
            int nfeSerie, nfceSerie, cfeSerie, nfseNumero;
            int nfeNumero_Nota, nfceNumero_Nota, cfeNumero_Nota;
            string nfeNfe_Situacao_getNFe_Situacao, nfceNfe_Situacao_getNFe_Situacao, cfeNfe_Situacao_getNFe_Situacao, nfseNfe_Situacao_getNFe_Situacao;
            string nfeChave_Acesso, nfeProtocolo_Autorizacao, nfceChave_Acesso, nfceProtocolo_Autorizacao, cfeChave_Acesso, cfeProtocolo_Autorizacao,cfeChave_CancelamentoAcesso;
            int cfeNumero_Cupom_Cancelamento;

            // When selObject has no NFe of its own (its NFe.Ide is Guid.Empty), the NFe data of
            // movFilho is shown instead; otherwise selObject's own data is used. The NFCe, CFe and
            // NFSe blocks below apply the same rule.
            if (selObject.NFe.Ide.Equals(Guid.Empty))
            {
                nfeIdentificador = movFilho.NFe_Identificador;
                nfeNfe_Situacao = movFilho.NFe.NFe_Situacao;
                nfeSerie = movFilho.NFe.Serie;
                nfeNumero_Nota = movFilho.NFe.Numero_Nota;
                nfeNfe_Situacao_getNFe_Situacao = movFilho.NFe.getNFe_Situacao;
                nfeChave_Acesso = movFilho.NFe.Chave_Acesso;
                nfeProtocolo_Autorizacao = movFilho.NFe.Protocolo_Autorizacao;
            }
            else
            {
                nfeIdentificador = selObject.NFe_Identificador;
                nfeNfe_Situacao = selObject.NFe.NFe_Situacao;
                nfeSerie = selObject.NFe.Serie;
                nfeNumero_Nota = selObject.NFe.Numero_Nota;
                nfeNfe_Situacao_getNFe_Situacao = selObject.NFe.getNFe_Situacao;
                nfeChave_Acesso = selObject.NFe.Chave_Acesso;
                nfeProtocolo_Autorizacao = selObject.NFe.Protocolo_Autorizacao;
            }


            if (selObject.NFCe.Ide.Equals(Guid.Empty))
            {
                nfceIdentificador = movFilho.NFCe_Identificador;
                nfceNfe_Situacao = movFilho.NFCe.NFe_Situacao;
                nfceSerie = movFilho.NFCe.Serie;
                nfceNumero_Nota = movFilho.NFCe.Numero_Nota;
                nfceNfe_Situacao_getNFe_Situacao = movFilho.NFCe.getNFe_Situacao;
                nfceChave_Acesso = movFilho.NFCe.Chave_Acesso;
                nfceProtocolo_Autorizacao = movFilho.NFCe.Protocolo_Autorizacao;
            }
            else
            {
                nfceIdentificador = selObject.NFCe_Identificador;
                nfceNfe_Situacao = selObject.NFCe.NFe_Situacao;
                nfceSerie = selObject.NFCe.Serie;
                nfceNumero_Nota = selObject.NFCe.Numero_Nota;
                nfceNfe_Situacao_getNFe_Situacao = selObject.NFCe.getNFe_Situacao;
                nfceChave_Acesso = selObject.NFCe.Chave_Acesso;
                nfceProtocolo_Autorizacao = selObject.NFCe.Protocolo_Autorizacao;
            }


            // CFe also carries the cancellation access key and cancellation coupon number, which
            // are read from the same source as the other CFe fields.
            if (selObject.CFe.Ide.Equals(Guid.Empty))
            {
                cfeIdentificador = movFilho.CFeIdentificador;
                cfeNfe_Situacao = movFilho.CFe.NFe_Situacao;
                cfeSerie = movFilho.CFe.Serie;
                cfeNumero_Nota = movFilho.CFe.Numero_Nota;
                cfeNfe_Situacao_getNFe_Situacao = movFilho.CFe.getNFe_Situacao;
                cfeChave_Acesso = movFilho.CFe.Chave_Acesso;
                cfeProtocolo_Autorizacao = movFilho.CFe.Protocolo_Autorizacao;
                cfeChave_CancelamentoAcesso=movFilho.CFe.ChaveAcessoCancelamento;
                cfeNumero_Cupom_Cancelamento=movFilho.CFe.NumeroCupomCancelamento;
            }
            else
            {
                cfeIdentificador = selObject.CFeIdentificador;
                cfeNfe_Situacao = selObject.CFe.NFe_Situacao;
                cfeSerie = selObject.CFe.Serie;
                cfeNumero_Nota = selObject.CFe.Numero_Nota;
                cfeNfe_Situacao_getNFe_Situacao = selObject.CFe.getNFe_Situacao;
                cfeChave_Acesso = selObject.CFe.Chave_Acesso;
                cfeProtocolo_Autorizacao = selObject.CFe.Protocolo_Autorizacao;
                cfeChave_CancelamentoAcesso = selObject.CFe.ChaveAcessoCancelamento;
                cfeNumero_Cupom_Cancelamento = selObject.CFe.NumeroCupomCancelamento;
            }

            // NFSe only needs the identifier, situation and number; it has no series, key or
            // protocol on this screen.
            if (selObject.NFSe.Ide.Equals(Guid.Empty))
            {
                nfseIdentificador = movFilho.NFSeIdentificador;
                nfseNfe_Situacao = movFilho.NFSe.NFe_Situacao;
                nfseNumero = movFilho.NFSe.Numero_Nota;
                nfseNfe_Situacao_getNFe_Situacao = movFilho.NFSe.getNFe_Situacao;
            }
            else
            {
                nfseIdentificador = selObject.NFSeIdentificador;
                nfseNfe_Situacao = selObject.NFSe.NFe_Situacao;
                nfseNumero = selObject.NFSe.Numero_Nota;
                nfseNfe_Situacao_getNFe_Situacao = selObject.NFSe.getNFe_Situacao;
            }

            #region NFe
            // Visibility is decided by the identifier chosen above, not by the Ide tested when
            // choosing the source. An empty identifier hides the NFe panel and its ribbon data
            // group.
            if (nfeIdentificador.Equals(Guid.Empty))
            {
                this.lycNFe.Visibility = System.Windows.Visibility.Hidden;
                this.rpgDadosNFe.IsVisible = false;
            }
            else
            {
                this.lycNFe.Visibility = System.Windows.Visibility.Visible;

                // With the format "###,###,###", 1234567 becomes "1,234,567" (the separator
                // follows the current culture), and 0 becomes an empty string.
                this.txtNumNFe.Text = nfeNumero_Nota.ToString("###,###,###");
                // The brush starts as a gradient with no stops, so any situation code not listed
                // below gets no visible color.
                LinearGradientBrush brush = new LinearGradientBrush();
                if (nfeNfe_Situacao.Equals('A'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(44, 79, 37), Color.FromRgb(69, 112, 63), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfeNfe_Situacao.Equals('P'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(255, 175, 75), Color.FromRgb(255, 146, 10), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfeNfe_Situacao.Equals('C'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(242, 0, 0), Color.FromRgb(201, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfeNfe_Situacao.Equals('I'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(69, 72, 77), Color.FromRgb(0, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }

                // The same brush paints both borders and both text backgrounds, so the whole NFe
                // badge shares one color.
                this.borderNFe.BorderBrush = brush;
                this.borderNumNFe.BorderBrush = brush;
                this.txtNFe.Background = brush;
                this.txtNumNFe.Background = brush;
                this.rpgDadosNFe.IsVisible = true;
                this.biSerieNFe.Content = nfeSerie;
                this.biNumeroNFe.Content = nfeNumero_Nota;
                this.biStatusNFe.Content = nfeNfe_Situacao_getNFe_Situacao;
                this.biChaveNFe.Content = nfeChave_Acesso;
                this.biProtocoloNFe.Content = nfeProtocolo_Autorizacao;
            }
            #endregion

            #region NFCe
            if (nfceIdentificador.Equals(Guid.Empty))
            {
                this.lycNFCe.Visibility = System.Windows.Visibility.Hidden;
                this.rpgDadosNFCe.IsVisible = false;
            }
            else
            {
                this.lycNFCe.Visibility = System.Windows.Visibility.Visible;

                this.txtNumNFCe.Text = nfceNumero_Nota.ToString("###,###,###");
                LinearGradientBrush brush = new LinearGradientBrush();
                if (nfceNfe_Situacao.Equals('A'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(44, 79, 37), Color.FromRgb(69, 112, 63), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfceNfe_Situacao.Equals('P'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(255, 175, 75), Color.FromRgb(255, 146, 10), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfceNfe_Situacao.Equals('C'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(242, 0, 0), Color.FromRgb(201, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfceNfe_Situacao.Equals('I'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(69, 72, 77), Color.FromRgb(0, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfceNfe_Situacao.Equals('T'.ToString()))
                {
                    // NFCe also accepts situation T (blue), which the NFe block does not check.
                    brush = new LinearGradientBrush(Color.FromRgb(20, 154, 255), Color.FromRgb(29, 100, 148), new Point(0.5, 0.5), new Point(0.5, 1));
                }

                this.borderNFCe.BorderBrush = brush;
                this.borderNumNFCe.BorderBrush = brush;
                this.txtNFCe.Background = brush;
                this.txtNumNFCe.Background = brush;
                this.rpgDadosNFCe.IsVisible = true;
                this.biSerieNFCe.Content = nfceSerie;
                this.biNumeroNFCe.Content = nfceNumero_Nota;
                this.biStatusNFCe.Content = nfceNfe_Situacao_getNFe_Situacao;
                this.biChaveNFCe.Content = nfceChave_Acesso;
                this.biProtocoloNFCe.Content = nfceProtocolo_Autorizacao;

            }
            #endregion

            #region CFe
            if (cfeIdentificador.Equals(Guid.Empty))
            {
                this.lycCFe.Visibility = System.Windows.Visibility.Hidden;
                this.rpgDadosCFe.IsVisible = false;
            }
            else
            {
                this.lycCFe.Visibility = System.Windows.Visibility.Visible;

                this.txtNumCFe.Text = cfeNumero_Nota.ToString("###,###,###");
                LinearGradientBrush brush = new LinearGradientBrush();
                if (cfeNfe_Situacao.Equals('A'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(44, 79, 37), Color.FromRgb(69, 112, 63), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (cfeNfe_Situacao.Equals('P'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(255, 175, 75), Color.FromRgb(255, 146, 10), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (cfeNfe_Situacao.Equals('C'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(242, 0, 0), Color.FromRgb(201, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (cfeNfe_Situacao.Equals('T'.ToString()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(20, 154, 255), Color.FromRgb(29, 100, 148), new Point(0.5, 0.5), new Point(0.5, 1));
                }

                this.borderCFe.BorderBrush = brush;
                this.borderNumCFe.BorderBrush = brush;
                this.txtCFe.Background = brush;
                this.txtNumCFe.Background = brush;
                this.rpgDadosCFe.IsVisible = true;
                this.biSerieCFe.Content = cfeSerie;
                this.biNumeroCFe.Content = cfeNumero_Nota;
                this.biStatusCFe.Content = cfeNfe_Situacao_getNFe_Situacao;
                this.biChaveCFe.Content = cfeChave_Acesso;

                // The cancellation key is shown only when it is not empty.
                this.biChaveCancelamentoCFe.Content = cfeChave_CancelamentoAcesso;
                this.biChaveCancelamentoCFe.IsVisible=cfeChave_CancelamentoAcesso.isNotEmpty();

                // The cancellation coupon number is hidden when it is 0.
                this.biNumeroCFeCancelamento.Content = cfeNumero_Cupom_Cancelamento;
                this.biNumeroCFeCancelamento.IsVisible = !cfeNumero_Cupom_Cancelamento.Equals(0);

            }
            #endregion

            #region NFSe
            // NFSe uses the isEmpty extension instead of comparing against Guid.Empty like the
            // other blocks.
            if (nfseIdentificador.isEmpty())
            {
                this.lycNFSe.Visibility = System.Windows.Visibility.Hidden;
                this.rpgDadosNFSe.IsVisible = false;
            }
            else
            {
                // An NFSe with number 0 still fills the data group, but its badge is Collapsed
                // instead of Visible.
                this.lycNFSe.Visibility = nfseNumero.isNotZero() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                this.txtNumNFSe.Text = nfseNumero.ToString("###,###,###");
                LinearGradientBrush brush = new LinearGradientBrush();
                // NFSe situations are compared with the description strings of
                // Movimento_NFe.SITUACAO values, not with single-letter codes.
                if (nfseNfe_Situacao.Equals(Movimento_NFe.SITUACAO.AUTORIZADA.toStringDescription()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(44, 79, 37), Color.FromRgb(69, 112, 63), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfseNfe_Situacao.Equals(Movimento_NFe.SITUACAO.PENDENTE.toStringDescription()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(255, 175, 75), Color.FromRgb(255, 146, 10), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfseNfe_Situacao.Equals(Movimento_NFe.SITUACAO.CANCELADA.toStringDescription()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(242, 0, 0), Color.FromRgb(201, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }
                else if (nfseNfe_Situacao.Equals(Movimento_NFe.SITUACAO.INUTILIZADA.toStringDescription()))
                {
                    brush = new LinearGradientBrush(Color.FromRgb(69, 72, 77), Color.FromRgb(0, 0, 0), new Point(0.5, 0.5), new Point(0.5, 1));
                }

                this.borderNFSe.BorderBrush = brush;
                this.borderNumNFSe.BorderBrush = brush;
                this.txtNFSe.Background = brush;
                this.txtNumNFSe.Background = brush;
                this.rpgDadosNFSe.IsVisible = true;
                this.biNumeroNFSe.Content = nfseNumero;
                this.biStatusNFSe.Content = nfseNfe_Situacao_getNFe_Situacao;
            }
            #endregion

            #region CupomFiscal
            // The fiscal coupon badge depends only on the Cupom flag and shows the CCF counter in
            // the same thousands format.
            if (selObject.Cupom)
            {
                this.lycCF.Visibility = System.Windows.Visibility.Visible;
                this.txtNumCF.Text = selObject.CCF.ToString("###,###,###");
                LinearGradientBrush brush = new LinearGradientBrush();
                brush = new LinearGradientBrush(Color.FromRgb(44, 79, 37), Color.FromRgb(69, 112, 63), new Point(0.5, 0.5), new Point(0.5, 1));
            }
            else
                this.lycCF.Visibility = System.Windows.Visibility.Hidden;
            #endregion
        }

        /// <summary>
        /// Shows the romaneio bar items only when the movement is linked to a romaneio, then fills
        /// them from a freshly loaded copy.
        /// </summary>
        private void fillRomaneio()
        {
            BarStaticItem romaneioNumero = biRomaneioNumero;
            BarStaticItem romaneioCapacidadeKg = biRomaneioCapacidadeKg;
            BarStaticItem romaneioQtdMov = biRomaneioQtdeMov;
            // A single chained assignment sets all five items' visibility to the same value,
            // whether or not a romaneio is linked.
            this.biRomaneioSituacao.IsVisible = this.biRomaneioVeiculo.IsVisible = romaneioQtdMov.IsVisible = romaneioCapacidadeKg.IsVisible = romaneioNumero.IsVisible = selObject.Romaneio.Ide.isNotEmpty();

            if (selObject.Romaneio.Ide.isNotEmpty())
            {
                // Replaces selObject.Romaneio with the record returned by
                // RomaneioBLL.getCalculateFieldsMovimento, so fields such as
                // TotalMovimento__QtdeMovimento are filled before they are read below.
                selObject.Romaneio = BLL.RomaneioBLL.getCalculateFieldsMovimento(selObject.Romaneio.Ide);

                this.biRomaneioNumero.Content = selObject.Romaneio.Numero.ToString();
                this.biRomaneioCapacidadeKg.Content = selObject.Romaneio.getCapacidadeVeiculo;
                this.biRomaneioVeiculo.Content = selObject.Romaneio.Veiculo.getNome;
                // "n0" shows the movement count with group separators and no decimals, for example
                // 1500 as "1,500".
                this.biRomaneioQtdeMov.Content = selObject.Romaneio.TotalMovimento__QtdeMovimento.ToString("n0");
                this.biRomaneioSituacao.Content = selObject.Romaneio.getSituacao;
            }
        }

        /// <summary>
        /// Shows the service-order badge and its bar items, colored by the color string stored on
        /// the OS situation.
        /// </summary>
        private void fillBorderOS()
        {
            try
            {
                // An OS Ide of Guid.Empty means the movement has no service order, so only the
                // badge is hidden and the bar items keep their previous content.
                if (selObject.Movimento_OS.Ide.Equals(Guid.Empty))
                    this.lycOS.Visibility = System.Windows.Visibility.Hidden;
                else
                {
                    this.lycOS.Visibility = System.Windows.Visibility.Visible;
                    this.biOS_Tipo.Content = selObject.Movimento_OS.OS_Tipo.Nome;
                    this.biOS_Situacao.Content = selObject.Movimento_OS.OS_Situacao.Nome;
                    this.biOS_Prioridade.Content = selObject.Movimento_OS.getStr_Prioridade;
                    this.biOS_Ident_Eqpto.Content = selObject.Movimento_OS.Campo1;
                    this.txtNumOS.Text = selObject.Movimento_OS.Codigo_OS.ToString();

                    Brush brush;
                    // A situation with no color string falls back to black.
                    if (!string.IsNullOrEmpty(selObject.Movimento_OS.OS_Situacao.Cor))
                    {
                        // ColorConverter.ConvertFromString accepts strings such as "#FF0000" or
                        // "Red"; a string it cannot parse throws, and the catch below passes the
                        // exception on to the caller.
                        Color clr = (Color)ColorConverter.ConvertFromString(selObject.Movimento_OS.OS_Situacao.Cor);
                        brush = new SolidColorBrush(clr);
                    }
                    else
                        brush = Brushes.Black;

                    // One brush is shared by the OS borders and text backgrounds through a chained
                    // assignment.
                    this.borderOS.BorderBrush = this.borderNumOS.BorderBrush = this.txtOS.Background = this.txtNumOS.Background = brush;
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Ribbon handler that opens the financial flow for the current movement.
        /// </summary>
        private void biFinanceiro_ItemClick(object sender, ItemClickEventArgs e)
        {
            callFinanceiro();
        }

        /// <summary>
        /// Ribbon handler that resets the form for a new movement.
        /// </summary>
        private void biNovo_ItemClick(object sender, ItemClickEventArgs e)
        {
            clearForm();
        }

        /// <summary>
        /// Moves keyboard focus to the field named by configTela.FocoPadrao: O operation, C client,
        /// V seller, T price table, P product code.
        /// </summary>
        private void trataFoco()
        {
            switch (configTela.FocoPadrao)
            {
                // Operation gets focus only if its box is enabled; otherwise the break drops to
                // the client focus after the switch.
                case "O":
                    if (this.txtOperacao.IsEnabled)
                    {
                        this.txtOperacao.Focus();
                        return;
                    }                       
                    break;

                case "C":
                    this.txtCliente.Focus();
                    return;

                case "V":
                    this.txtVendedor.Focus();
                    return;

                case "T":
                    this.cbxTabela.Focus();
                    return;

                case "P":
                    this.txtCodigo.Focus();
                    return;

                // With no known code, an empty sequence label sends focus to the operation field
                // and a filled one sends it to the client field.
                default:
                    if (String.IsNullOrEmpty(lblSequencia.Label.ToString()))
                    {
                        this.txtOperacao.Focus();
                        return;                        
                    }
                    else
                    {
                        this.txtCliente.Focus();
                        return;
                    }
            }
            // Reached only from the "O" case when the operation box is disabled.
            this.txtCliente.Focus();
        }
        /// <summary>
        /// A client with Ide set but Codigo 0 has been located without a registered code; focus
        /// jumps to the seller, and skipLostFocusCliente is set so the client box losing focus does
        /// not reload the client.
        /// </summary>
        private void trocaFocoVendedorClienteLocalizadoEmBridge() {
            if(selObject.Cli_For.Codigo.isZero() && selObject.Cli_For.Ide.isNotEmpty()) {
                skipLostFocusCliente = true;
                txtVendedor.selectAllAndFocus();
            }
        }

        /// <summary>
        /// Writes the current client to the header, then refreshes every panel that depends on the
        /// client, in a fixed order.
        /// </summary>
        private void fillCliente()
        {
            // Codigo 0 is shown as an empty box rather than "0".
            this.txtCliente.EditValue = selObject.Cli_For.Codigo.emptyIfZero();
            this.lblCliente__Nome.Label = selObject.Cli_For.Nome;
            // Marks the movement as changed on every call, even if the client is the same.
            blnAlterado = true;

            if (selObject.Cli_For.Ide.isEmpty())
            {
                this.txtCliente.EditValue = string.Empty;
                this.llyCredito.Visibility = System.Windows.Visibility.Collapsed;
                this.cbxTabela.IsEnabled = true;
            }
            else
            {
                #region Mostra Valor Crédito
                // Credit is looked up only when the screen allows credit and the client code is
                // not 1.
                if (configTela.PermiteCredito && !selObject.Cli_For.Codigo.Equals(1))
                {
                    try
                    {
                        // A credit total of 0 or less hides the credit row; only a positive total
                        // is shown.
                        Decimal totalCredito = Financeiro_ContaBLL.getTotalCreditoServer(selObject.Cli_For, true);
                        if (totalCredito > 0)
                        {
                            this.llyCredito.Visibility = System.Windows.Visibility.Visible;
                            this.lblCliente__Credito.Label = totalCredito.ToString();
                        }
                        else
                        {
                            this.llyCredito.Visibility = System.Windows.Visibility.Collapsed;
                            this.lblCliente__Credito.Label = string.Empty;
                        }
                    }
                    catch (Exception err)
                    {
                        // A failed credit lookup is reported in a message box, and the rest of
                        // fillCliente still runs.
                        MessageBox.Show(err.getCompleteExceptionMessage());
                    }
                }
                else
                {
                    this.llyCredito.Visibility = System.Windows.Visibility.Collapsed;
                    this.lblCliente__Credito.Label = string.Empty;
                }
                #endregion
                // A client with a mandatory price table gets that table selected from
                // selTabelaPreco and the table combo locked. If the table is not in that list,
                // Find returns null and nothing is selected.
                if (!selObject.Cli_For.Tabela_Obrigatoria.Ide.Equals(Guid.Empty))
                {
                    this.cbxTabela.SelectedItem = selTabelaPreco.Find(i => i.Ide.Equals(selObject.Cli_For.Tabela_Obrigatoria.Ide));
                    this.cbxTabela.IsEnabled = false;
                }
                else
                    this.cbxTabela.IsEnabled = true;
            }

            // These refreshes run after the header is set, so each one reads the updated
            // selObject.Cli_For; freight is set from the client before the product list is
            // redrawn.
            fillContasEmAberto();
            fillLimiteDisponivel();
            fillClienteObs();
            fillClienteOS();
            verificaVendedorObrigatorio();
            MovimentoBLL.setFreteCliente(selObject);
            fillListProdutos();
        }

        /// <summary>
        /// Applies the client's mandatory seller to a movement that is not yet effected (neither
        /// Efetivado nor EfetivadoEstoque) and locks the seller box for users without the corporate
        /// permission.
        /// </summary>
        private void verificaVendedorObrigatorio() {
            try {
                // Vendedor_Obrigatorio.Codigo 0 means the client has no mandatory seller, and the
                // seller box is re-enabled.
                if(!selObject.Cli_For.Vendedor_Obrigatorio.Codigo.Equals(0) && !selObject.Efetivado && !selObject.EfetivadoEstoque) {
                    alteraVendedorObrigatorio(selObject,true);
                    fillVendedor();
                    // A user who has the permission keeps the seller box in whatever state it
                    // already had.
                    if(!CommonBLL.valPermissao(Tela.Altera_Vendedor_Obrigatorio_Cliente,Tipo.CORPORATIVO,Login.get.User))
                        this.txtVendedor.IsEnabled=false;
                }
                else
                    this.txtVendedor.IsEnabled=true;
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Switches the movement to the client's mandatory price table and recalculates prices when
        /// the current table differs. The comparison is made against the mandatory table's name.
        /// </summary>
        private void verificaTabelaPrecoObrigatoria() {
            try {
                if(!selObject.Cli_For.Tabela_Obrigatoria.Ide.Equals(Guid.Empty)) {
                    // Skipping the call when the names match avoids an unnecessary price
                    // recalculation and product list refresh.
                    if(!selObject.Tabela_Preco.Equals(selObject.Cli_For.Tabela_Obrigatoria.Nome)) {
                        MovimentoBLL.alteraTabelaRecalcula(selObject,selObject.Cli_For.Tabela_Obrigatoria,configTela.VerificarEstoque,false);
                        fillListProdutos();
                    }
                }
            }
            catch(Exception) { throw; }
        }

        /// <summary>
        /// Opens the client search dialog pre-filtered with start_filtro, then applies its result
        /// to the movement once the dialog closes.
        /// </summary>
        private void callSearchCliente(string start_filtro) {
            using(Cliente_SearchUI frm = new Cliente_SearchUI(start_filtro,Cli_For.TIPO.CAD,
                    Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.MOVIMENTO_VENDA)) {
                frm.Owner = this;
                frm.ShowDialog();
                // Whatever the dialog returns in selectedObject is applied to the movement after
                // it closes, before any checks or redraws.
                MovimentoBLL.changeClienteMovimento(selObject,frm.selectedObject,configTela.VerificarEstoque,false);
                // The mandatory seller and price table are checked before fillCliente, which runs
                // the seller check once more.
                verificaVendedorObrigatorio();
                verificaTabelaPrecoObrigatoria();
                fillCliente();
                trocaFocoVendedorClienteLocalizadoEmBridge();
            }
        }

        /// <summary>
        /// Opens the edit window for the current client, then reloads that client from the database
        /// so any edits reach the movement.
        /// </summary>
        private void callEditCliente() {
            try {
                // Without a selected client, ExceptionFP is thrown and ends up as a status bar
                // message.
                if(selObject.Cli_For.Ide.isEmpty()) throw new ExceptionFP("Selecione um cliente");

                // The edit window is given a fresh copy of the client loaded by Ide, not the
                // instance held by the movement.
                ClienteUI editwindow = new ClienteUI(Cli_ForBLL.get(selObject.Cli_For.Ide),false,true,false);
                editwindow.ShowDialog();
                // After the window closes the client is read again, because the changes are saved
                // by the edit window and not on selObject.Cli_For.
                Cli_For cliente = Cli_ForBLL.get(selObject.Cli_For.Ide);
                MovimentoBLL.changeClienteMovimento(selObject,cliente,configTela.VerificarEstoque,false);
                this.lblCliente__Nome.Label = selObject.Cli_For.Nome;
                // Records an access log entry with the user's Apelido, the client's Ide and the
                // movement's Ide under the Saida screen.
                LogBLL.save(
				BLL.Tipo.Acessar,
				string.Format(
					"Funcionário {0} acessou a tela de edição dos dados do cliente: {1} no movimento: {2}",
					Login.get.copyUser.Apelido,
					selObject.Cli_For.Ide,
					selObject.Ide),
				Tela.Saida,
				selObject.Ide
				);
                fillCliente();

            }
            catch(Exception exn) {
                // Any failure, including the missing-client case, is shown only in the status bar.
                this.bStatus.Content = exn.getExceptionMessage();
            }
        }

        /// <summary>
        /// The Down arrow in the client box opens the search using the typed text as the starting
        /// filter.
        /// </summary>
        private void txtCliente_PreviewKeyDown(object sender,KeyEventArgs e) {
            try {
                // ExceptionFP goes to the status bar; any other exception is shown in a message
                // box.
                if(e.Key == Key.Down) callSearchCliente(this.txtCliente.Text);
            }
            catch(ExceptionFP exfp) {
                this.bStatus.Content = exfp.getExceptionMessage();
            }
            catch(Exception exn) {
                MessageBox.Show(exn.getExceptionMessage());
            }
        }

        /// <summary>
        /// Leaving the client box resolves the typed code into a client.
        /// </summary>
        private void txtCliente_LostFocus(object sender,RoutedEventArgs e) => clienteLostFocus();

        /// <summary>
        /// Turns the text in the client box into the movement's client. A numeric code loads that
        /// client, while empty or non-numeric text sets an empty client.
        /// </summary>
        private void clienteLostFocus() {
            try {
                // evita de clicar no txtVendedor_PrevieMouseDown (selecao do cliente em lote pelo Bridge) e ser mandado de 
                // volta foco ao txtCliente
                if(skipLostFocusCliente && selObject.Cli_For.Codigo.isZero() && selObject.Cli_For.Ide.isNotEmpty()) { skipLostFocusCliente = false; return; }

                // Starts as an empty Cli_For, so the non-numeric and empty-text branches clear the
                // movement's client.
                Cli_For cliente = new Cli_For();
                if(!string.IsNullOrEmpty(this.txtCliente.Text)) {
                    // For example, "42" parses and loads client 42; "abc" fails to parse and
                    // clears the client.
                    if(long.TryParse(this.txtCliente.Text,out long cod)) {
                        // The mandatory seller and table are checked only when the code actually
                        // changed; typing the current code again skips them.
                        bool isAlterado = !selObject.Cli_For.Codigo.Equals(cod);
                        // clienteHandler is true only when the code differs from Cli_For__Codigo
                        // and the window is not closing.
                        clienteHandler=!cod.Equals(selObject.Cli_For__Codigo)&&!isWindowClosing;
                        cliente=Cli_ForBLL.get(cod);
                        MovimentoBLL.changeClienteMovimento(selObject,cliente,configTela.VerificarEstoque,false);
                        if(isAlterado) {
                            verificaVendedorObrigatorio();
                            verificaTabelaPrecoObrigatoria();
                        }
                    }
                    else
                        MovimentoBLL.changeClienteMovimento(selObject,cliente,configTela.VerificarEstoque,false);
                }
                else
                    MovimentoBLL.changeClienteMovimento(selObject,cliente,configTela.VerificarEstoque,false);

                // fillCliente runs on every path, so the header always matches the client applied
                // above.
                fillCliente();
            }
            catch(ExceptionFP exfp) {
                this.bStatus.Content = exfp.getExceptionMessage();
            }
            catch(Exception exn) {
                MessageBox.Show(exn.getExceptionMessage());
            }
        }

        /// <summary>
        /// Opens the new-client window and applies the client it returns to the movement.
        /// </summary>
        private void newCliente_Click(object sender,RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI frm = new ClienteUI(true))
                {
                    frm.ShowDialog();
                    // As with the search, the window's selectedObject is applied right after the
                    // dialog closes, followed by a focus swap for a client without a code.
                    MovimentoBLL.changeClienteMovimento(selObject, frm.selectedObject, configTela.VerificarEstoque, false);
                    fillCliente();
                    trocaFocoVendedorClienteLocalizadoEmBridge();
                }
            }
            catch (ExceptionFP exfp)
            {
                this.bStatus.Content = exfp.getExceptionMessage();
            }
            catch (Exception exn)
            {
                MessageBox.Show(exn.getExceptionMessage());
            }
        }

        /// <summary>
        /// Button version of the Down-arrow search, using the same filter text and the same error
        /// handling.
        /// </summary>
        private void searchCliente_Click(object sender,RoutedEventArgs e)
        {
            try
            {
                callSearchCliente(this.txtCliente.Text);
            }
            catch (ExceptionFP exfp)
            {
                this.bStatus.Content = exfp.getExceptionMessage();
            }
            catch (Exception exn)
            {
                MessageBox.Show(exn.getExceptionMessage());
            }
        }                        
    }   
}
