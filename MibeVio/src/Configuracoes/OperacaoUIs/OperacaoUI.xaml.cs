/*
 * A window for editing one Operacao record. initializeWindow runs the access and log calls, loads
 * print layouts into three lists, binds filtered views of those lists to the layout combo boxes
 * and resets the controls through clearForm. fillForm copies selObject onto the controls. saveForm
 * copies the controls back onto an Operacao and passes it to OperacaoBLL.save. fillTipoOperacao
 * and the habilita helpers keep panel visibility and enabled states in step with the entry/exit
 * choice and the check boxes, and selObject is the state all of these share.
 */
using BLL;
using DAL;
using Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using static System.Windows.Application;
using static Util.Extensions.EnumExtension;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.IntExtension;
using static Util.Extensions.StringExtension;

namespace MibeVio.Configuracoes.OperacaoUIs
{
    public partial class OperacaoUI : IDisposable
    {
        //--listagem de tickets para carregar combobox
        private List<LayoutImpressao> listTickets = new List<LayoutImpressao>() { new LayoutImpressao() };
        /// <summary>
        /// DELIVERY and CARNE layouts. Like listTickets, each list starts with one
        /// default-constructed entry placed ahead of the loaded items.
        /// </summary>
        private List<EtiquetaReport> listEtiquetas = new List<EtiquetaReport>() { new EtiquetaReport() };
        private List<EtiquetaReport> listLayoutCarne = new List<EtiquetaReport>() { new EtiquetaReport() };
        /// <summary>
        /// The record the form currently reflects. clearForm, saveForm and txtCodigo_LostFocus each
        /// replace it with a different instance.
        /// </summary>
        public Operacao selObject = new Operacao();

        #region construtores

        public OperacaoUI()
        {
            initializeWindow();
        }

        /// <summary>
        /// The order matters: initializeWindow ends in clearForm, which sets selObject to a new
        /// Operacao, so o is assigned only afterwards and then shown by fillForm.
        /// </summary>
        public OperacaoUI(Operacao o)
        {
            initializeWindow();
            selObject = o;
            fillForm();
        }

        #endregion

        private void initializeWindow()
        {
            // These calls run before InitializeComponent and before any list is loaded, so an
            // exception from any of them leaves the constructor and the window is never built.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();

            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.Operacao, Tipo.Consulta);
            LogBLL.save(Tipo.Consulta, Tela.Operacao.logAcessou(), Tela.Operacao);

            // Loaded layouts are appended after the seeded entry, so the first item of each list
            // is always that default entry.
            listTickets.AddRange(LayoutImpressaoBLL.listTicket(LayoutImpressao.TIPO_IMPRESSAO_TICKET.Nota_Fiscal_Consumidor));
            listEtiquetas.AddRange(EtiquetaReportBLL.listByTipo(EtiquetaReport.TIPO.DELIVERY));
            listLayoutCarne.AddRange(EtiquetaReportBLL.listByTipo(EtiquetaReport.TIPO.CARNE));
            //--ComboBox do ticket parcial e ticket (Gerais)
            cbTipoImpressaoTicket.ItemsSource = listTickets.Where(i => i.isTicket() || i.Ide.isEmpty());
            cbTipoImpressaoTicket.RefreshData();

            // This runs while selObject is still the field-initialized Operacao, even in the
            // constructor that receives o, so the enabled states set here come from that default
            // object.
            configComponentes();

            cbTicketOS.ItemsSource = listTickets.Where(i => i.TicketOS || i.Ide.isEmpty());
            cbTicketOS.RefreshData();
            //--ComboBox do tipo ticket tela (Cozinha)
            cbTicketCozinha.ItemsSource = listTickets.Where(i => i.Ide.isEmpty() || i.isCozinha());
            cbTicketCozinha.RefreshData();

            cbTicketCozinhaCancelamento.ItemsSource = listTickets.Where(i => i.Ide.isEmpty() || i.isCozinha());
            cbTicketCozinhaCancelamento.RefreshData();

            cbTicketNFe.ItemsSource = listEtiquetas.Where(i => i.Ide.isEmpty() || i.isTipoNfe());
            cbTicketNFe.RefreshData();

            cbTicketCarne.ItemsSource = listLayoutCarne.Where(i => i.Ide.isEmpty() || i.isTipoCarne());
            cbTicketCarne.RefreshData();

            // clearForm runs last, after every combo has its ItemsSource, because it selects index
            // 0 in each of them.
            clearForm();
        }

        private void configComponentes()
        {
            cbTipoBaixaEstoque.fillFrom_TIPO_BAIXA_ESTOQUE();
            // For a record with a positive Codigo the stock panel follows Estoque, and
            // chkNotaSemReceb is enabled when Nota or CupomFiscal is set. Otherwise both are
            // disabled.
            llyTipoBaixaEstoque.IsEnabled = selObject.Codigo.isGreaterThanZero() ? selObject.Estoque : false;
            chkNotaSemReceb.IsEnabled = selObject.Codigo.isGreaterThanZero() ? (selObject.Nota || selObject.CupomFiscal) : false;
            if (selObject.Codigo.isGreaterThanZero())
                habilitaTicketOS(selObject.Permite_Abertura_OS);
            else
                habilitaTicketOS(false);
        }

        private void fillForm()
        {
            try
            {
                // Only a record with a positive Codigo is shown. Otherwise the controls keep
                // whatever they held before.
                if (selObject.Codigo.isGreaterThanZero())
                {
                    cbTipoOperacao.selectIndexFromStringValue(selObject.Entrada_Saida);
                    // The entry/exit direction of an existing record is locked, and clearForm
                    // re-enables it.
                    cbTipoOperacao.IsEnabled = false;
                    txtCodigo.Text = selObject.Codigo.ToString();
                    txtNome.Text = selObject.Nome;
                    chkEstoque.IsChecked = selObject.Estoque;
                    chkBaixaParcial.IsChecked = selObject.Permite_Baixa_Parcial_Estoque;
                    chkFinanceiro.IsChecked = selObject.Financeiro;
                    chkComissao.IsChecked = selObject.Comissao;
                    chkTotalSomaComissao.IsChecked = selObject.TotalSomaComissao;
                    chkNota.IsChecked = selObject.Nota;
                    chkCalculaICMS.IsChecked = selObject.CalculaICMS;
                    chkCalculaIPI.IsChecked = selObject.CalculaIPI;
                    chkCalculaPIS.IsChecked = selObject.CalculaPIS;
                    chkCalculaCOFINS.IsChecked = selObject.CalculaCOFINS;
                    chkCalculaISS.IsChecked = selObject.CalculaISS;
                    chkCupomFiscal.IsChecked = selObject.CupomFiscal;
                    chkPermiteEmitirCfe.IsChecked = selObject.PermiteEmitirCfe;
                    chkPermiteEmitirNFSe.IsChecked = selObject.PermiteEmitirNFSe;
                    chkPercAproveitamento.IsChecked = selObject.PercAproveitamento;
                    txtObsFiscais.Text = selObject.ObsFiscais;
                    txtObsNFCe.Text = selObject.ObsNFCe;
                    chkTicket.IsChecked = selObject.Ticket;
                    chkSolicita_Ticket.IsChecked = selObject.Solicitar_Ticket;
                    chkImprimeAgrupado.IsChecked = selObject.Imprime_Agrupado;
                    chkImprimeAgrupadoCozinha.IsChecked = selObject.ImprimeAgrupadoCozinha;
                    chkSolicita_Impressora.IsChecked = selObject.Solicitar_Impressora;
                    chkLiberarMovimento.IsChecked = selObject.Solicita_Liberar_Movimento;
                    chkPermiteOSS.IsChecked = selObject.Permite_Abertura_OS;
                    chkNotaSemReceb.IsChecked = selObject.Emitir_NF_Sem_Receb;

                    // A layout is selected only when its Ide matches an entry in the list. With no
                    // match, the combo keeps its previous selection.
                    if (listTickets.Any(i => i.Ide.Equals(selObject.Layout_Ticket.Ide)))
                        cbTipoImpressaoTicket.SelectedItem = listTickets.FirstOrDefault(i => i.Ide.Equals(selObject.Layout_Ticket.Ide));

                    // The OS ticket layout is restored only when the record allows opening an OS,
                    // matching saveForm, which stores an empty layout otherwise.
                    if (listTickets.Any(i => i.Ide.Equals(selObject.Layout_Ticket_OS.Ide)) && selObject.Permite_Abertura_OS)
                        cbTicketOS.SelectedItem = listTickets.FirstOrDefault(i => i.Ide.Equals(selObject.Layout_Ticket_OS.Ide));

                    if (listTickets.Any(i => i.Ide.Equals(selObject.LayoutTicketCozinha.Ide)))
                        cbTicketCozinha.SelectedItem = listTickets.FirstOrDefault(i => i.Ide.Equals(selObject.LayoutTicketCozinha.Ide));

                    if (listTickets.Any(i => i.Ide.Equals(selObject.LayoutTicketCozinhaCancelamento.Ide)))
                        cbTicketCozinhaCancelamento.SelectedItem = listTickets.FirstOrDefault(i => i.Ide.Equals(selObject.LayoutTicketCozinhaCancelamento.Ide));

                    if (listEtiquetas.Any(i => i.Ide.Equals(selObject.LayoutNFe.Ide)))
                        cbTicketNFe.SelectedItem = listEtiquetas.FirstOrDefault(i => i.Ide.Equals(selObject.LayoutNFe.Ide));

                    // Unlike the combos above, the carne combo is always assigned. With no
                    // matching Ide it receives a fresh EtiquetaReport instead of keeping its old
                    // selection.
                    cbTicketCarne.SelectedItem = listLayoutCarne.FirstOrDefault(i => i.Ide.Equals(selObject.LayoutCarne.Ide)) ?? new EtiquetaReport();
                    // Tipo goes to whichever combo belongs to the record's direction, and the
                    // other combo keeps its current index.
                    if (selObject.Entrada_Saida.Equals(Operacao.ENTRADA_SAIDA.Saida.toStringDescription()))
                        cbTipoSaida.selectIndexFromStringValue(selObject.Tipo);
                    else
                        cbTipoEntrada.selectIndexFromStringValue(selObject.Tipo);

                    // This must follow the cbTipoOperacao selection above so the exit or entry
                    // panels match the loaded direction.
                    fillTipoOperacao();
                    // A Tipo_Baixa_Estoque of zero leaves the stock write-off combo untouched.
                    if (selObject.Tipo_Baixa_Estoque != 0)
                        cbTipoBaixaEstoque.selectIndexFromStringValue(selObject.Tipo_Baixa_Estoque.ToString());
                    chkInativo.IsChecked = selObject.Inativo;
                    txtCodigo.IsEnabled = false;
                    txtDescricao.EditValue = selObject.Descricao;
                }
            }
            catch (ExceptionFP p)
            {
                // ExceptionFP messages go to the status bar, and any other exception is shown in a
                // message box.
                bStatus.Content = p.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        public void clearForm()
        {
            // A new Operacao replaces selObject, so a later fillForm or saveForm cannot work on
            // the previous record.
            selObject = new Operacao();
            txtCodigo.Text = string.Empty;
            txtNome.Text = string.Empty;
            chkEstoque.IsChecked = false;
            chkBaixaParcial.IsChecked = false;
            chkFinanceiro.IsChecked = false;
            chkComissao.IsChecked = false;
            chkTotalSomaComissao.IsChecked = false;
            chkNota.IsChecked = false;
            cbTipoSaida.SelectedIndex = 0;
            cbTipoEntrada.SelectedIndex = 0;
            // New records start with all five tax calculations and PercAproveitamento checked,
            // while the other flags start unchecked.
            chkCalculaICMS.IsChecked = true;
            chkCalculaIPI.IsChecked = true;
            chkCalculaPIS.IsChecked = true;
            chkCalculaCOFINS.IsChecked = true;
            chkCalculaISS.IsChecked = true;
            chkPercAproveitamento.IsChecked = true;
            chkCupomFiscal.IsChecked = false;
            chkPermiteEmitirCfe.IsChecked = false;
            chkPermiteEmitirNFSe.IsChecked = false;
            txtObsFiscais.Text = string.Empty;
            txtObsNFCe.Text = string.Empty;
            cbTipoOperacao.SelectedIndex = 0;
            chkTicket.IsChecked = false;
            chkSolicita_Impressora.IsChecked = false;
            chkSolicita_Ticket.IsChecked = false;
            chkImprimeAgrupado.IsChecked = false;
            // This check box takes the new Operacao's default value rather than a fixed false.
            chkImprimeAgrupadoCozinha.IsChecked = selObject.ImprimeAgrupadoCozinha;
            cbTipoImpressaoTicket.SelectedIndex = 0;
            cbTicketOS.SelectedIndex = 0;
            chkLiberarMovimento.IsChecked = false;
            chkPermiteOSS.IsChecked = false;
            chkNotaSemReceb.IsChecked = false;
            chkInativo.IsChecked = false;
            cbTipoBaixaEstoque.SelectedIndex = 0;
            cbTipoOperacao.IsEnabled = true;
            cbTipoOperacao.SelectedIndex = 0;
            cbTicketCozinha.SelectedIndex = 0;
            cbTicketCozinhaCancelamento.SelectedIndex = 0;
            // Both layout combos get the integer value of the default EtiquetaReport.TIPO as their
            // index.
            cbTicketNFe.SelectedIndex = default(EtiquetaReport.TIPO).toInt();
            cbTicketCarne.SelectedIndex = default(EtiquetaReport.TIPO).toInt();
            // This refreshes panel visibility for the direction just reset.
            fillTipoOperacao();
            txtCodigo.IsEnabled = true;
            txtCodigo.Focus();
            txtDescricao.EditValue = string.Empty;
        }

        private void saveForm(bool close)
        {
            try
            {
                bStatus.Content = "Aguarde salvando...";
                // An empty delegate invoked at Background priority lets pending higher-priority
                // dispatcher work, such as rendering, run first, so the "Aguarde salvando..." text
                // appears before the save blocks the thread.
                Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Threading.ThreadStart(delegate { }));
                // The edit starts from the object OperacaoBLL.get returns for the typed code, so
                // properties the form does not edit keep that object's values.
                selObject = OperacaoBLL.get(txtCodigo.getIntValue());
                selObject.Codigo = txtCodigo.DisplayText.toInt();
                selObject.Entrada_Saida = cbTipoOperacao.getStringValue();
                selObject.Nome = txtNome.Text;
                // IsChecked.Value throws when a check box is in the indeterminate null state, and
                // the catch below turns that into a status message.
                selObject.Estoque = chkEstoque.IsChecked.Value;
                selObject.Permite_Baixa_Parcial_Estoque = chkBaixaParcial.IsChecked.Value;
                selObject.Financeiro = chkFinanceiro.IsChecked.Value;
                selObject.Comissao = chkComissao.IsChecked.Value;
                selObject.TotalSomaComissao = chkTotalSomaComissao.IsChecked.Value;
                selObject.Nota = chkNota.IsChecked.Value;
                selObject.CalculaICMS = chkCalculaICMS.IsChecked.Value;
                selObject.CalculaIPI = chkCalculaIPI.IsChecked.Value;
                selObject.CalculaPIS = chkCalculaPIS.IsChecked.Value;
                selObject.CalculaCOFINS = chkCalculaCOFINS.IsChecked.Value;
                selObject.CalculaISS = chkCalculaISS.IsChecked.Value;
                selObject.PercAproveitamento = chkPercAproveitamento.IsChecked.Value;
                selObject.CupomFiscal = chkCupomFiscal.IsChecked.Value;
                selObject.PermiteEmitirCfe = chkPermiteEmitirCfe.IsChecked.Value;
                selObject.PermiteEmitirNFSe = chkPermiteEmitirNFSe.IsChecked.Value;
                selObject.ObsFiscais = txtObsFiscais.Text;
                selObject.ObsNFCe = txtObsNFCe.Text;
                selObject.Ticket = chkTicket.IsChecked.Value;
                selObject.Solicitar_Impressora = chkSolicita_Impressora.IsChecked.Value;
                selObject.Solicitar_Ticket = chkSolicita_Ticket.IsChecked.Value;
                selObject.Imprime_Agrupado = chkImprimeAgrupado.IsChecked.Value;
                selObject.ImprimeAgrupadoCozinha = chkImprimeAgrupadoCozinha.IsChecked.Value;
                // A cleared combo has a null SelectedItem, which is stored as an empty
                // LayoutImpressao rather than null.
                selObject.Layout_Ticket = (LayoutImpressao)cbTipoImpressaoTicket.SelectedItem ?? new LayoutImpressao();
                selObject.Solicita_Liberar_Movimento = chkLiberarMovimento.IsChecked.Value;
                selObject.Permite_Abertura_OS = chkPermiteOSS.IsChecked.Value;
                selObject.Emitir_NF_Sem_Receb = chkNotaSemReceb.IsChecked.Value;
                selObject.Inativo = chkInativo.IsChecked.Value;
                selObject.Descricao = txtDescricao.DisplayText;
                // Tipo is read from the combo for the chosen direction, exit ("S") or entry.
                if (selObject.Entrada_Saida.Equals('S'.ToString()))
                    selObject.Tipo = cbTipoSaida.getStringValue();
                else
                    selObject.Tipo = cbTipoEntrada.getStringValue();
                // The OS ticket layout is kept only when opening an OS is allowed, and otherwise
                // it is stored empty.
                selObject.Layout_Ticket_OS = selObject.Permite_Abertura_OS ? ((LayoutImpressao)cbTicketOS.SelectedItem ?? new LayoutImpressao()) : new LayoutImpressao();
                // Example: for an exit with Estoque checked and a combo value defined in
                // TIPO_BAIXA_ESTOQUE, that value is stored, but if Estoque is unchecked the result
                // is 0. For an entry with Estoque checked, BAIXAR_ESTOQUE's integer is stored.
                if (selObject.Entrada_Saida.Equals(Operacao.ENTRADA_SAIDA.Saida.toStringDescription()))
                    selObject.Tipo_Baixa_Estoque = chkEstoque.IsChecked == true && Enum.IsDefined(typeof(Operacao.TIPO_BAIXA_ESTOQUE), cbTipoBaixaEstoque.getIntValue()) ? cbTipoBaixaEstoque.getIntValue() : 0;
                else
                    selObject.Tipo_Baixa_Estoque = chkEstoque.IsChecked == true ? Operacao.TIPO_BAIXA_ESTOQUE.BAIXAR_ESTOQUE.toInt() : 0;
                selObject.LayoutTicketCozinha = (LayoutImpressao)cbTicketCozinha.SelectedItem ?? new LayoutImpressao();
                selObject.LayoutTicketCozinhaCancelamento = (LayoutImpressao)cbTicketCozinhaCancelamento.SelectedItem ?? new LayoutImpressao();
                selObject.LayoutNFe = cbTicketNFe.toObj<EtiquetaReport>();
                selObject.LayoutCarne = cbTicketCarne.toObj<EtiquetaReport>();

                // The Gravar check comes after selObject is filled but before OperacaoBLL.save, so
                // an exception here ends in the catch and nothing reaches the save call.
                CommonBLL.valPermissao(Tela.Operacao, Tipo.Gravar);
                LogBLL.save(Tipo.Gravar, Tela.Operacao.logGravou(selObject.Codigo.ToString()), Tela.Operacao);
                OperacaoBLL.save(selObject);
                // After a save, the code box is locked so the record on screen keeps its code.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";
                // Any exception skips this line, so the window closes only after a successful
                // save.
                if (close)
                    Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        #region atalhosTeclado
        private void DXWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F2 works like btnSalvar (save and close), and F3 works like btnSalvarContinue (save
            // and stay open).
            if (e.Key == Key.F2)
                saveForm(close: true);
            else if (e.Key == Key.F3)
                saveForm(close: false);
        }
        #endregion

        #region eventos

        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(close: true);
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(close: false);
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty code box triggers no lookup. Otherwise the record for the typed code
            // replaces selObject, and fillForm shows it only if its Codigo is positive.
            if (txtCodigo.Text.isNotEmpty())
            {
                selObject = OperacaoBLL.get(txtCodigo.getIntValue());
                fillForm();
            }
        }

        private void fillTipoOperacao()
        {
            // Only the value "S" counts as exit, and any other value is treated as entry.
            if (cbTipoOperacao.getStringValue().Equals('S'.ToString()))
            {
                llyTipoSaida.Visibility = Visibility.Visible;
                llyTipoEntrada.Visibility = Visibility.Collapsed;
                llyTipoBaixaEstoque.Visibility = Visibility.Visible;
                chkBaixaParcial.IsEnabled = true;
            }
            else
            {
                llyTipoSaida.Visibility = Visibility.Collapsed;
                llyTipoEntrada.Visibility = Visibility.Visible;
                llyTipoBaixaEstoque.Visibility = Visibility.Collapsed;
                // Entries cannot use partial stock write-off, so the box is both unchecked and
                // disabled.
                chkBaixaParcial.IsChecked = chkBaixaParcial.IsEnabled = false;
            }
        }

        private void cbTipoOperacao_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            fillTipoOperacao();
        }

        private void chkEstoque_Checked(object sender, RoutedEventArgs e)
        {
            habilitaCbTipoBaixaEstoque(habilita: true);
        }

        private void habilitaCbTipoBaixaEstoque(bool habilita)
        {
            if (habilita)
                llyTipoBaixaEstoque.IsEnabled = true;
            else
            {
                llyTipoBaixaEstoque.IsEnabled = false;
                // Disabling the panel also resets the write-off combo to its first item.
                cbTipoBaixaEstoque.SelectedIndex = 0;
            }
        }

        private void habilitachkNotaSemReceb(bool habilita)
        {
            if (habilita)
                chkNotaSemReceb.IsEnabled = true;
            else
            {
                chkNotaSemReceb.IsEnabled = false;
                // Disabling also unchecks the box, so a hidden true value is not saved.
                chkNotaSemReceb.IsChecked = false;
            }
        }

        private void habilitaTicketOS(bool habilita)
        {
            if (habilita)
                llyTicketOS.IsEnabled = true;
            else
            {
                llyTicketOS.IsEnabled = false;
                // Index -1 clears the selection, so saveForm then reads a null SelectedItem.
                cbTicketOS.SelectedIndex = -1;
            }
        }

        private void chkEstoque_Unchecked(object sender, RoutedEventArgs e)
        {
            habilitaCbTipoBaixaEstoque(habilita: false);
        }

        private void chkNota_Checked(object sender, RoutedEventArgs e)
        {
            habilitachkNotaSemReceb(habilita: true);
        }

        private void chkNota_Unchecked(object sender, RoutedEventArgs e)
        {
            // chkNota is already unchecked here, so the result depends on the other three boxes.
            // For example, with only chkCupomFiscal checked the box stays enabled, and with none
            // checked it is disabled and cleared.
            bool c = chkCupomFiscal.IsChecked.Value || chkNota.IsChecked.Value || chkPermiteEmitirCfe.IsChecked.Value || chkPermiteEmitirNFSe.IsChecked.Value;
            habilitachkNotaSemReceb(c);
        }

        private void chkPermiteOSS_Checked(object sender, RoutedEventArgs e)
        {
            habilitaTicketOS(habilita: true);
        }

        private void chkPermiteOSS_Unchecked(object sender, RoutedEventArgs e)
        {
            habilitaTicketOS(habilita: false);
        }

        #endregion

        /// <summary>
        /// The method is empty, so disposing the window releases nothing of its own.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
