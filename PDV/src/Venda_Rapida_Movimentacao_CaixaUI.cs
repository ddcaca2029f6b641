/*
 * A modal cash-movement dialog collects an amount, a description, and optionally a supplier and an
 * account plan. On success it stores them in public fields and sets DialogResult to true so the
 * caller can read them. The constructor's entrada flag decides the layout: entrada shows the
 * description and confirm actions at once, while the other mode starts with feature buttons, and
 * callRetiradaComConta later reveals the supplier and plan fields. Every confirm path (buttons,
 * F2, F3, Ctrl+G, Ctrl+L, Return) calls confirmForm, which runs validForm and, for
 * Retirada_Com_Contas, validGerarConta. Validation errors are thrown as ExceptionFP and shown
 * through mensagemPdv or the status bar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.WindowsUI;
using Entity;

using ExceptionFP = Util.Exceptions.ExceptionFP;

namespace PDV
{
    /// <summary>
    /// Interação lógica para Venda_Rapida_Movimentacao_CaixaUI.xaml
    /// </summary>
    public partial class Venda_Rapida_Movimentacao_CaixaUI : DevExpress.Xpf.Core.DXWindow, IDisposable
    {
        /// <summary>
        /// Set only after confirmForm's checks pass; the caller reads it together with dcmRecebido,
        /// descricao and imprimir once DialogResult is true.
        /// </summary>
        public Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa tipoMovimentacao;
        public decimal dcmRecebido = 0;
        /// <summary>
        /// Replaced by a new Cli_For whenever a lookup or search fails or is cancelled;
        /// validGerarConta treats Codigo 0 as no supplier chosen.
        /// </summary>
        public Entity.Cli_For selFornecedor = new Entity.Cli_For();
        public Entity.PlanoConta1 selPlano_Conta = new Entity.PlanoConta1();
        /// <summary>
        /// Fixed at construction; chooses the layout and whether F2, Return and the confirm button
        /// produce Entrada_Original or Retirada_Com_Contas.
        /// </summary>
        bool entrada;
        /// <summary>
        /// Starts true and is overwritten from chkImprimir on every confirm.
        /// </summary>
        public bool imprimir = true;
        public string descricao;

        public Venda_Rapida_Movimentacao_CaixaUI(bool entrada)
        {
            this.InitializeComponent();
            // Without the permission the checkbox is disabled, so the user cannot change imprimir
            // from its shown state.
            this.chkImprimir.IsEnabled = BLL.CommonBLL.valPermissaoBool(Entity.Tela.DesmarcarOpçãoImprimirPDV, BLL.Tipo.Form);
            // Must be assigned before configBotoes, because configTela reads it to pick the
            // visible panels.
            this.entrada = entrada;
            configBotoes();
        }

        private void configBotoes()
        {
            // Only labels, shortcut text and images are set here; the shortcuts themselves are
            // handled in DXWindow_KeyUp, so both places must change together.
            this.btnRetirada.Content = new ButtonsPDV() { Descricao = "Enviar para caixa destino", Shortcut = "F3", getUriImagemTipo = "/Resources/img/pdv/airplane.png" };
            this.btnRetiradaComConta.Content = new ButtonsPDV() { Descricao = "Gerar Conta", Shortcut = "CTRL + G", getUriImagemTipo = "/Resources/img/pdv/auction.png" };
            this.btnGerarCredito.Content = new ButtonsPDV() { Descricao = "Gerar crédito cliente", Shortcut = "CTRL + L", getUriImagemTipo = "/Resources/img/pdv/user-plus.png" };
            this.configTela();
        }

        private void configTela()
        {
            // All three panels are collapsed first and then one set is revealed; the key handlers
            // read these visibilities to decide which shortcuts are active.
            this.layInfoEntrada.Visibility = this.layBtnFeatures.Visibility = this.layBtnActions.Visibility = Visibility.Collapsed;

            if (this.entrada)
            {
                this.liDescricao.Visibility = layBtnActions.Visibility = Visibility.Visible;
            }
            else
            {
                // The non-entrada mode starts with only the feature buttons; the supplier and plan
                // fields stay hidden until callRetiradaComConta.
                this.layBtnFeatures.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Confirmar a movimentação de caixa
        /// </summary>
        private void confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa tipo)
        {
            try
            {
                // Any throw here or in validGerarConta happens before the fields are assigned, so
                // DialogResult stays unset and the window remains open for correction.
                this.validForm();
                this.imprimir = this.chkImprimir.IsChecked.Value;
                // Description, supplier and plan are required only for the account-generating
                // withdrawal.
                if (tipo.Equals(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Retirada_Com_Contas)) this.validGerarConta();
                this.descricao = this.txtDescricao.getStringValue();
                this.dcmRecebido = this.txtValorTotal.getDecimalValue();
                this.tipoMovimentacao = tipo;
                // Setting DialogResult on a modal window closes it and makes ShowDialog return
                // true.
                DialogResult = true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void validGerarConta()
        {
            // The checks run in order description, supplier, plan; the first missing field
            // receives focus and its message is thrown.
            if (String.IsNullOrEmpty(this.txtDescricao.Text))
            {
                txtDescricao.Focus();
                throw new ExceptionFP("Descrição é obrigatório");
            }

            if (this.selFornecedor.Codigo == 0)
            {
                this.txtFornecedor.Focus();
                throw new ExceptionFP("Fornecedor é obrigatório");
            }

            if (this.selPlano_Conta.Codigo == 0)
            {
                this.txtPlano.Focus();
                throw new ExceptionFP("Plano de Contas é obrigatório");
            }
        }


        /// <summary>
        /// Valida o formulário
        /// </summary>
        private void validForm()
        {
            // Rejects zero and negative amounts, so a typed 0 fails before any other check.
            if (this.txtValorTotal.getDecimalValue() <= 0) throw new ExceptionFP("Valor deve ser maior que zero");
            // Checks the cash movement of the logged-in session; if it is closed, every movement
            // type is blocked.
            if (BLL.Financeiro_Caixa_MovBLL.isCloseCaixaMov(Entity.Login.get.CaixaMov.Ide)) throw new ExceptionFP("Não tem caixa aberto!");
        }

        /// <summary>
        /// Exibir os campos para finalizar uma retirada do caixa com contas
        /// </summary>
        private void callRetiradaComConta()
        {
            try
            {
                // After this swap, F2 and Return on the amount field confirm as
                // Retirada_Com_Contas, while F3, Ctrl+G and Ctrl+L stop responding because
                // layBtnFeatures is collapsed.
                this.layBtnFeatures.Visibility = Visibility.Collapsed;
                this.layInfoEntrada.Visibility = this.layBtnActions.Visibility = Visibility.Visible;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Click no botão de retirada do caixa para o caixa destino
        /// </summary>
        private void btnRetirada_Click(object sender, EventArgs e)
        {
            try
            {
                // ExceptionFP messages show as warnings and any other exception as an error; the
                // three button handlers follow this split.
                confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Retirada_Caixa_Destino);
            }
            catch (ExceptionFP ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Warning, true);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Click no botão de retirada do caixa com geração de conta
        /// </summary>
        private void btnRetiradaComConta_Click(object sender, EventArgs e)
        {
            try
            {
                callRetiradaComConta();
            }
            catch (ExceptionFP ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Warning, true);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Error, true);
            }
        }

        /// <summary>
        /// Click no botão de gerar crédito para o cliente
        /// </summary>
        private void btnGerarCredito_Click(object sender, EventArgs e)
        {
            try
            {
                confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Gerar_Credito_Cliente);
            }
            catch (ExceptionFP ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Warning, true);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Error, true);
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mode decides the type: entrada gives Entrada_Original, otherwise
                // Retirada_Com_Contas.
                if (this.entrada)
                    this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Entrada_Original);
                else
                    this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Retirada_Com_Contas);
            }
            catch (ExceptionFP ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Warning, true);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Error, true);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void Dispose()
        {

        }

        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtValorTotal.Focus();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Exactly one branch runs per key, each gated by panel visibility; every exception
                // here, validation messages included, is shown with the error icon.
                if (e.Key.Equals(Key.Escape)) this.Close();
                else if (e.Key == Key.F2 && this.layBtnActions.Visibility.Equals(Visibility.Visible))
                {
                    if (this.entrada)
                        this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Entrada_Original);
                    else
                        this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Retirada_Com_Contas);
                }
                else if (e.Key == Key.F3 && this.layBtnFeatures.Visibility.Equals(Visibility.Visible)) this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Retirada_Caixa_Destino);
                else if (e.Key == System.Windows.Input.Key.G && System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control
                    && this.layBtnFeatures.Visibility.Equals(Visibility.Visible)) this.callRetiradaComConta();
                else if (e.Key == System.Windows.Input.Key.L && System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control
                    && this.layBtnFeatures.Visibility.Equals(Visibility.Visible)) this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Gerar_Credito_Cliente);
            }
            catch (Exception ex)
            {
                mensagemPdv(ex.getExceptionMessage(), MessageBoxImage.Error, true);
            }
        }

        private void txtValorTotal_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Return acts only while the confirm actions are visible: in entrada mode it moves
                // to the description, otherwise it confirms Retirada_Com_Contas; errors go to the
                // status bar rather than a message box.
                if (e.Key == System.Windows.Input.Key.Return && this.layBtnActions.Visibility.Equals(Visibility.Visible))
                {
                    if (this.entrada)
                        this.txtDescricao.focusAndSelectAll();
                    else
                        this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Retirada_Com_Contas);
                }
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        #region buscar fornecedor
        private void txtFornecedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow opens the supplier search dialog.
            if (e.Key == Key.Down)
                callSearchFornecedor(this.txtFornecedor.Text);
        }

        private void searchFornecedor_Click(object sender, RoutedEventArgs e)
        {
            callSearchFornecedor(this.txtFornecedor.Text);
        }

        private void txtFornecedor_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // The typed code is looked up and access-checked; any failure resets selFornecedor
                // to an empty Cli_For, which validGerarConta then rejects.
                this.selFornecedor = BLL.Cli_ForBLL.get(this.txtFornecedor.getLongValue());
                BLL.Cli_ForBLL.isValidAcessarPessoa(this.selFornecedor);
                fillFornecedor();
            }
            catch (Exception ex)
            {
                this.selFornecedor = new Entity.Cli_For();
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void fillFornecedor()
        {
            // A Codigo of 0 is shown as an empty textbox instead of "0", and the name label takes
            // the entity's Nome.
            this.txtFornecedor.Text = this.selFornecedor.Codigo.ToString();
            this.lblCliente__Nome.Label = this.selFornecedor.Nome;
            if (selFornecedor.Codigo == 0) this.txtFornecedor.Text = string.Empty;
        }

        private void callSearchFornecedor(string start_filtro)
        {
            try
            {
                // The search is limited to suppliers and owned by this window, so it opens over
                // it.
                MibeVio.CRM.Cliente_SearchUI ui = new MibeVio.CRM.Cliente_SearchUI(new Entity.Cli_For(), new Entity.Movimento(), false, false, Entity.Cli_For.TIPO.FORNECEDOR, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.FORNECEDOR, false)
                {
                    Owner = this
                };
                bool? resultado = ui.ShowDialog();
                // Cancelling the search clears any previous selection instead of keeping it.
                if (resultado.Value)
                {
                    this.selFornecedor = ui.selectedObject;
                }
                else
                    this.selFornecedor = new Entity.Cli_For();

                this.fillFornecedor();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region buscard plano
        private void fillPlano()
        {
            this.txtPlano.Text = selPlano_Conta.Codigo.ToString();
            this.lblPlano__Nome.Label = selPlano_Conta.Nome;
            if (this.selPlano_Conta.Codigo == 0) this.txtPlano.Text = string.Empty;
        }

        private void callSearchPlano(string start_filtro)
        {
            // The plan held by the search window after it closes is used whatever ShowDialog
            // returned, and the window is disposed on leaving the using block.
            using (MibeVio.Financeiro.PlanoConta1UISearch uiSearch = new MibeVio.Financeiro.PlanoConta1UISearch(start_filtro, Entity.PlanoConta3.TIPO.REDUZIDO, Entity.Keys.TIPO.Financeiro))
            {
                bool? resultado = uiSearch.ShowDialog();
                this.selPlano_Conta = uiSearch.selObject;
                this.fillPlano();
            }
        }

        private void txtPlano_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                this.callSearchPlano(this.txtPlano.Text);
        }

        private void txtPlano_LostFocus(object sender, RoutedEventArgs e)
        {

            // Empty or non-numeric text clears the plan; numeric text such as "12" is looked up as
            // plan 12 of type REDUZIDO, and "abc" gives an empty PlanoConta1.
            if (!String.IsNullOrEmpty(this.txtPlano.Text))
            {
                if (Int32.TryParse(this.txtPlano.Text, out int result))
                    this.selPlano_Conta = BLL.PlanoConta1BLL.getTipo(this.txtPlano.getIntValue(), Entity.PlanoConta3.TIPO.REDUZIDO);
                else
                    this.selPlano_Conta = new Entity.PlanoConta1();
            }
            else
                this.selPlano_Conta = new Entity.PlanoConta1();
            this.fillPlano();
        }

        private void searchPlano_Click(object sender, RoutedEventArgs e)
        {
            this.callSearchPlano(this.txtPlano.Text);
        }

        #endregion


        /// <summary>
        /// Shows a WinUI message box owned by the containing window with an empty title; with
        /// okOnly it offers OK and returns true on OK, otherwise Yes/No and returns true on Yes.
        /// </summary>
        public bool mensagemPdv(string msg, MessageBoxImage img = MessageBoxImage.None, bool okOnly = false)
        {
            MessageBoxResult retorno;
            if (okOnly)
            {
                retorno = WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, msg,
                MessageBoxButton.OK, img, MessageBoxResult.None, MessageBoxOptions.None);
            }
            else
            {
                retorno = WinUIMessageBox.Show(Window.GetWindow(this), string.Empty, msg,
                MessageBoxButton.YesNo, img, MessageBoxResult.None, MessageBoxOptions.None);
            }
            if (okOnly)
                return retorno == MessageBoxResult.OK;
            return retorno == MessageBoxResult.Yes;
        }

        private void txtDescricao_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // While the supplier and plan fields are visible, Return moves to the supplier; in
                // entrada mode Return confirms as Entrada_Original.
                if (e.Key.Equals(Key.Return) && this.layInfoEntrada.Visibility.Equals(Visibility.Visible))
                    this.txtFornecedor.focusAndSelectAll();
                else if (e.Key.Equals(Key.Return) && this.entrada) this.confirmForm(Entity.Financeiro_CaixaWrapper.TipoMovimentacaoCaixa.Entrada_Original);
            }
            catch (Exception ex)
            {
                this.bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }
    }
}
