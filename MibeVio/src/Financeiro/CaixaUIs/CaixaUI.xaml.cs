/*
 * A ribbon window for creating and editing one Caixa record: its code, its name, a destination
 * Caixa and a long set of on/off options shown as checkboxes. Both constructors run
 * initializeWindow, which does the user checks, logs the access and resets the form; the
 * constructor that takes a Caixa then loads it into the controls through fillForm. selObj holds
 * the record being edited and selCaixaDestino holds the chosen destination. saveForm copies the
 * controls onto a freshly fetched record and hands it to CaixaBLL.saveTransaction. After a save or
 * a load the code box is locked and cloning through CaixaUIClonar becomes available.
 */
using BLL;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;
using MibeVio.Financeiro.CaixaUIs;
using System.Windows.Controls;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Interaction logic for CaixaUI.xaml
    /// </summary>
    public partial class CaixaUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// The record being edited. carregaCaixa and saveForm replace it with a new object from
        /// CaixaBLL.get rather than updating it in place.
        /// </summary>
        public Entity.Caixa selObj;
        /// <summary>
        /// The destination Caixa. saveForm stores only its Codigo, in Caixa_Destino. A fresh
        /// Entity.Caixa here means no destination is chosen.
        /// </summary>
        private Entity.Caixa selCaixaDestino;

        public void Dispose()
        {
          
        }

        /// <summary>
        /// Opens an empty form for a new record.
        /// </summary>
        public CaixaUI()
        {
            initializeWindow();
            selObj = new Entity.Caixa();
            selCaixaDestino = new Entity.Caixa();
        }

        /// <summary>
        /// Opens the form on an existing record. fillForm copies it into the controls only when its
        /// Codigo is greater than zero; otherwise the cleared defaults stay on screen.
        /// </summary>
        public CaixaUI(Entity.Caixa caixa)
        {
            initializeWindow();
            selObj = caixa;
            fillForm();
        }

        /// <summary>
        /// InitializeComponent has to run before clearForm, because clearForm writes to the named
        /// controls it creates. The permission check uses Tipo.Incluir whether the window is
        /// creating or editing.
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);
            BLL.CommonBLL.verifBlockedByModoBridge();
            InitializeComponent();
            BLL.CommonBLL.valPermissao(Tela.Caixa, Tipo.Incluir);
            LogBLL.save(Tipo.Incluir, Tela.Caixa.logAcessou(), Tela.Caixa);
            clearForm();
        }

        /// <summary>
        /// Puts the window back into new-record state. The code box is unlocked, the destination is
        /// emptied, the checkboxes get their defaults (money check, the summaries and the change
        /// fund are on; the other payment checks, delivery, bridge, the closing blocks, email and
        /// iFood are off) and Clone is hidden.
        /// </summary>
        private void clearForm()
        {
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            bStatus.Content = string.Empty;
            selCaixaDestino = new Entity.Caixa();
            fillCaixaDestino();

            chkConfDinheiro.IsChecked = true;
            chkConfCheque.IsChecked = false;
            chkConfCartao.IsChecked = false;
            chkConfParc_Boleto.IsChecked = false;
            chkConfParc_Carne.IsChecked = false;
            chkConfParc_Carteira.IsChecked = false;
            chkConfOutros.IsChecked = false;
            chkResumoPorVendedor.IsChecked = true;
            chkResumoPorModoConsumo.IsChecked = true;
            chkResumoMovimentosEmAberto.IsChecked = true;
            chkDetalhamentoCancelamentoMovimento.IsChecked = true;
            chkDetalhamentoCancelamentoItem.IsChecked = true;
            chkIsencaoTaxaServico.IsChecked = true;
            chkResumoProdutosVendidos.IsChecked = true;
            chkInfoSobrePessoas.IsChecked = true;
            chkComputado.IsChecked = true;
            chkFundoDeTroco.IsChecked = true;
            chkResumoVendas.IsChecked = true;
            chkResumoCaixa.IsChecked = true;
            chkResumoFormaPagamento.IsChecked = true;
            chkResumoFormaPagamentoTrocoAbateDinheiro.IsChecked = true;
            chkDetalhamentoRetiradas.IsChecked = true;
            chkResumoDelivery.IsChecked = false;
            chkCaixaPadraoBridge.IsChecked = false;
            chkBloquearFechamentoMesaAberto.IsChecked = false;
            chkBloquearFechamentoPedidoAberto.IsChecked = false;
            chkBloquearFechamentoDeliveryAberto.IsChecked = false;
            chkTotalTaxaEntrega.IsChecked = false;
            chkEnviarEmail.IsChecked = false;
            chkVendasIfood.IsChecked = false;

            // Clone is offered only for a record that has been saved or loaded.
            btnClonar.Visibility = Visibility.Collapsed;
            txtCodigo.Focus() ;
        }
        /// <summary>
        /// Saves the form. With close set to true the window closes on success; with false it stays
        /// open for further edits.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                // The stored record with the typed code is fetched first, so any fields this form
                // does not show keep their stored values. The code is then written onto the object
                // again, so a fetched object that has no code still receives it.
                selObj = CaixaBLL.get( txtCodigo.getIntValue() );
                selObj.Codigo = txtCodigo.getIntValue();
                selObj.Nome = txtNome.Text;
                selObj.Data_Alteracao = DateTime.Now;
                // A destination that was never chosen saves the Codigo of an empty Caixa.
                selObj.Caixa_Destino = selCaixaDestino.Codigo;
                // IsChecked.Value throws InvalidOperationException when a checkbox is in the null
                // (indeterminate) state. That exception lands in the catch below, and nothing is
                // saved.
                selObj.Confere_Dinheiro = chkConfDinheiro.IsChecked.Value;
                selObj.Confere_Cheque = chkConfCheque.IsChecked.Value;
                selObj.Confere_Cartao = chkConfCartao.IsChecked.Value;
                selObj.Confere_Parcelamento_Boleto = chkConfParc_Boleto.IsChecked.Value;
                selObj.Confere_Parcelamento_Carne = chkConfParc_Carne.IsChecked.Value;
                selObj.Confere_Parcelamento_Carteira = chkConfParc_Carteira.IsChecked.Value;
                selObj.Confere_Outros = chkConfOutros.IsChecked.Value;
                selObj.Resumo_Vendedor = chkResumoPorVendedor.IsChecked.Value;
                selObj.Resumo_Modo_Consumo = chkResumoPorModoConsumo.IsChecked.Value;
                selObj.Resumo_Movimento_Aberto = chkResumoMovimentosEmAberto.IsChecked.Value;
                selObj.Detalhamento_Cancelamento_Mov = chkDetalhamentoCancelamentoMovimento.IsChecked.Value;
                selObj.Detalhamento_Cancelamento_Item = chkDetalhamentoCancelamentoItem.IsChecked.Value;
                selObj.Isencao_Taxa_Servico = chkIsencaoTaxaServico.IsChecked.Value;
                selObj.Resumo_Produtos_Vendidos = chkResumoProdutosVendidos.IsChecked.Value;
                selObj.Informacao_Sobre_Pessoas = chkInfoSobrePessoas.IsChecked.Value;
                selObj.Computado = chkComputado.IsChecked.Value;
                selObj.Fundo_Troco = chkFundoDeTroco.IsChecked.Value;
                selObj.Resumo_Vendas = chkResumoVendas.IsChecked.Value;
                selObj.Resumo_Caixa = chkResumoCaixa.IsChecked.Value;
                selObj.ResumoFormaPagamento = chkResumoFormaPagamento.IsChecked.Value;
                selObj.ResumoFormaPagamentoTrocoAbateDinheiro = chkResumoFormaPagamentoTrocoAbateDinheiro.IsChecked.Value;
                selObj.DetalhamentoRetiradas = chkDetalhamentoRetiradas.IsChecked.Value;
                selObj.ResumoDelivery = chkResumoDelivery.IsChecked.Value;
                selObj.CaixaPadraoBridge = chkCaixaPadraoBridge.IsChecked.Value;
                selObj.BloquearFechamentoMesaAberto = chkBloquearFechamentoMesaAberto.IsChecked.Value;
                selObj.BloquearFechamentoPedidoAberto = chkBloquearFechamentoPedidoAberto.IsChecked.Value;
                selObj.BloquearFechamentoDeliveryAberto = chkBloquearFechamentoDeliveryAberto.IsChecked.Value;
                selObj.ResumoTotalTaxaEntrega = chkTotalTaxaEntrega.IsChecked.Value;
                selObj.EnviarEmailFechamento = chkEnviarEmail.IsChecked.Value;
                selObj.VendasIfood = chkVendasIfood.IsChecked.Value;

                CaixaBLL.saveTransaction(selObj);

                // Once saved, the code identifies a stored record, so the code box is locked and
                // cloning is enabled.
                txtCodigo.IsEnabled = false;
                btnClonar.Visibility = Visibility.Visible;
                bStatus.Content = "Gravado com sucesso!";
                if (close) this.Close();
            }
            catch (Exception ex)
            {
                // Any failure, whether in the fetch, the copy or saveTransaction, is shown in the
                // status bar and not rethrown. The window and the code box stay as they were.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// The F2, F3 and F5 keys in MetroWindow_KeyUp do the same as these three buttons.
        /// </summary>
        private void btnGravar_Click(object sender, RoutedEventArgs e) => saveForm(true);
        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => saveForm(false);
        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();

        /// <summary>
        /// Does nothing unless selObj has a positive code. Otherwise it locks the code box, shows
        /// Clone, fetches the destination by Caixa_Destino and copies every option into the
        /// checkboxes.
        /// </summary>
        private void fillForm()
        {
            if (selObj.Codigo.isGreaterThanZero())
            {
                txtCodigo.Text = selObj.Codigo.ToString();
                txtNome.Text = selObj.Nome;
                txtCodigo.IsEnabled = false;
                btnClonar.Visibility = Visibility.Visible;
                selCaixaDestino = CaixaBLL.get(selObj.Caixa_Destino);
                fillCaixaDestino();

                fillChecks();
            }
        }

        /// <summary>
        /// Runs when the code box loses focus. Typing 5 for an existing record fills the form and
        /// locks the code. If the fetched object has no positive code, fillForm leaves the screen
        /// alone, so the typed code stays and can be saved as a new record.
        /// </summary>
        private void carregaCaixa()
        {
            if (txtCodigo.Text.isNotEmpty())
            {
                selObj = CaixaBLL.get(txtCodigo.getIntValue());
                fillForm();
            }
        }

        private void fillCaixaDestino()
        {
            // emptyIfZero leaves the box blank when no destination is set.
            txtCaixaDestino.Text = selCaixaDestino.Codigo.emptyIfZero();
            lblCaixaDestino__Nome.Label = selCaixaDestino.Nome;
        }

        /// <summary>
        /// Reverses the copy in saveForm, pairing each checkbox with the same property.
        /// </summary>
        private void fillChecks()
        {
            chkConfDinheiro.IsChecked = selObj.Confere_Dinheiro;
            chkConfCheque.IsChecked = selObj.Confere_Cheque;
            chkConfCartao.IsChecked = selObj.Confere_Cartao;
            chkConfParc_Boleto.IsChecked = selObj.Confere_Parcelamento_Boleto;
            chkConfParc_Carne.IsChecked = selObj.Confere_Parcelamento_Carne;
            chkConfParc_Carteira.IsChecked = selObj.Confere_Parcelamento_Carteira;
            chkConfOutros.IsChecked = selObj.Confere_Outros;
            chkResumoPorVendedor.IsChecked = selObj.Resumo_Vendedor;
            chkResumoPorModoConsumo.IsChecked = selObj.Resumo_Modo_Consumo;
            chkResumoMovimentosEmAberto.IsChecked = selObj.Resumo_Movimento_Aberto;
            chkDetalhamentoCancelamentoMovimento.IsChecked = selObj.Detalhamento_Cancelamento_Mov;
            chkDetalhamentoCancelamentoItem.IsChecked = selObj.Detalhamento_Cancelamento_Item;
            chkIsencaoTaxaServico.IsChecked = selObj.Isencao_Taxa_Servico;
            chkResumoProdutosVendidos.IsChecked = selObj.Resumo_Produtos_Vendidos;
            chkInfoSobrePessoas.IsChecked = selObj.Informacao_Sobre_Pessoas;
            chkComputado.IsChecked = selObj.Computado;
            chkFundoDeTroco.IsChecked = selObj.Fundo_Troco;
            chkResumoVendas.IsChecked = selObj.Resumo_Vendas;
            chkResumoCaixa.IsChecked = selObj.Resumo_Caixa;
            chkResumoFormaPagamento.IsChecked = selObj.ResumoFormaPagamento;
            chkResumoFormaPagamentoTrocoAbateDinheiro.IsChecked = selObj.ResumoFormaPagamentoTrocoAbateDinheiro;
            chkDetalhamentoRetiradas.IsChecked = selObj.DetalhamentoRetiradas;
            chkResumoDelivery.IsChecked = selObj.ResumoDelivery;

            chkCaixaPadraoBridge.IsChecked = selObj.CaixaPadraoBridge;
            chkBloquearFechamentoMesaAberto.IsChecked = selObj.BloquearFechamentoMesaAberto;
            chkBloquearFechamentoPedidoAberto.IsChecked = selObj.BloquearFechamentoPedidoAberto;
            chkBloquearFechamentoDeliveryAberto.IsChecked = selObj.BloquearFechamentoDeliveryAberto;
            chkTotalTaxaEntrega.IsChecked = selObj.ResumoTotalTaxaEntrega;
            chkEnviarEmail.IsChecked = selObj.EnviarEmailFechamento;
            chkVendasIfood.IsChecked = selObj.VendasIfood;
        }

        /// <summary>
        /// Opens the search dialog modally, prefiltered with start_filtro. After it closes,
        /// whatever it left in selectedObject becomes the destination, with no check here; the
        /// using block disposes the dialog afterwards.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            using (CaixaUI_Search form = new CaixaUI_Search(start_filtro))
            {
                form.ShowDialog();
                selCaixaDestino = form.selectedObject;
                fillCaixaDestino();
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) => carregaCaixa();

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, F5 clears the form, and F7
            // clones the record.
            if (e.Key.Equals(Key.F2)) saveForm(true);
            else if (e.Key.Equals(Key.F3)) saveForm(false);
            else if (e.Key.Equals(Key.F5)) clearForm();
            else if (e.Key.Equals(Key.F7)) cloneForm();
        }

        /// <summary>
        /// Works only while the code box is unlocked, that is, for a record not yet saved or
        /// loaded. It fills in CaixaBLL.nextCodigo and moves on to the name.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = CaixaBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        /// <summary>
        /// The Down arrow opens the destination search, prefiltered with the current text.
        /// </summary>
        private void txtCaixaDestino_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCaixa(txtCaixaDestino.Text);
            }
        }

        /// <summary>
        /// Resolves the typed destination when the box loses focus. A number is looked up: for
        /// example, 7 with no matching Caixa returns Codigo 0, so the text is cleared but the label
        /// still gets that object's Nome. Non-numeric text such as abc, or an empty box, resets the
        /// destination to an empty Caixa and blanks both the box and the label.
        /// </summary>
        private void txtCaixaDestino_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCaixaDestino.Text))
            {
                if (int.TryParse(txtCaixaDestino.Text, out int caixa_destino))
                {
                    selCaixaDestino = CaixaBLL.get(int.Parse(txtCaixaDestino.Text));
                    lblCaixaDestino__Nome.Label = selCaixaDestino.Nome;
                    if (selCaixaDestino.Codigo == 0) txtCaixaDestino.Text = string.Empty;
                }
                else
                {
                    selCaixaDestino = new Entity.Caixa();
                    lblCaixaDestino__Nome.Label = string.Empty;
                    txtCaixaDestino.Text = string.Empty;
                }
            }
            else
            {
                selCaixaDestino = new Entity.Caixa();
                lblCaixaDestino__Nome.Label = string.Empty;
                txtCaixaDestino.Text = string.Empty;
            }
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e) => callSearchCaixa(txtCaixaDestino.Text);
        private void btnClonar_Click(object sender, RoutedEventArgs e) => cloneForm();
        /// <summary>
        /// Works only when the code box is locked. It first saves the screen without closing, so
        /// the clone starts from what is shown. It then reloads the record by code and opens
        /// CaixaUIClonar as a non-modal window. saveForm reports its own errors in the status bar,
        /// so the reload and the clone window still follow a save that failed.
        /// </summary>
        private void cloneForm()
        {
            try
            {
                if (!txtCodigo.IsEnabled)
                {
                    saveForm(false);
                    CaixaUIClonar clonar = new CaixaUIClonar(CaixaBLL.get(txtCodigo.getIntValue()));
                    clonar.Show();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

    }
}
