/*
 * Collects a Caixa, an opening amount and the logged-in user's password in a dialog, then fills a
 * Financeiro_Caixa_Mov and passes it to Financeiro_Caixa_MovBLL.zerarCaixaEAbrir. The Caixa is
 * either fixed by the user's Caixa_Padrao or typed, looked up on focus loss, or picked from
 * CaixaUI_Search. The confirm button stays disabled until validaSenha matches the password, and F2
 * checks that same enabled flag. In touch mode, mouse presses on the fields open on-screen
 * keyboards. Callers read selObject and abrirConfiguracoes after the dialog closes.
 */
using BLL;
using DevExpress.Xpf.Core;
using Entity;
using MibeVio.Financeiro.CaixaUIs.CommonUIs;
using MibeVio.KeyboardsUIs;
using System;
using System.Windows;
using System.Windows.Input;
using Util;
using static BLL.Financeiro_Caixa_MovBLL;

namespace MibeVio.Financeiro.CaixaUIs
{
    /// <summary>
    /// Interaction logic for AberturaCaixa.xaml
    /// </summary>
    public partial class AberturaCaixa : DXWindow
    {
        #region Variaveis
        
        /// <summary>
        /// Filled only in confirmForm. The caller reads it once DialogResult is true and
        /// abrirConfiguracoes is false.
        /// </summary>
        public Financeiro_Caixa_Mov selObject;

        /// <summary>
        /// Set only by callConfigurar. It also sets DialogResult to true, so callers need this flag
        /// to tell a configuration request apart from a completed opening.
        /// </summary>
        public bool abrirConfiguracoes;
        
        private Funcionario user { get; set; }

        /// <summary>
        /// The current Caixa. buscaCaixa resets it to a new Caixa when the text is empty or not
        /// numeric, so it is an empty object rather than a cleared reference.
        /// </summary>
        private Caixa selCaixa;

        /// <summary>
        /// Gates every touch keyboard helper. When false, the PreviewMouseDown handlers do nothing.
        /// </summary>
        private bool modoTouch;

        #endregion
        #region Construtores
        /// <summary>
        /// Permission decides whether the print checkbox can be unticked. Initial focus is settled
        /// at the end: iniciaInfoCaixa always leaves focus on txtCaixa, so the layCaixa.IsEnabled
        /// check here moves it to the amount when the Caixa is fixed.
        /// </summary>
        public AberturaCaixa(Funcionario user, bool touch = false,bool showConfig = false)
        {
            InitializeComponent();
            chkImprimir.IsEnabled = CommonBLL.valPermissaoBool(Tela.DesmarcarOpçãoImprimirPDV);
            this.selObject = new Financeiro_Caixa_Mov();            
            this.user = user;
            this.modoTouch = touch;
            iniciaInfoCaixa();
            this.abrirConfiguracoes = false;
            this.btnConfig.Visibility = showConfig ? Visibility.Visible : Visibility.Collapsed;

            if (layCaixa.IsEnabled)
                txtCaixa.Focus();
            else
                txtValorTotal.Focus();
        }
        #endregion

        #region Metodos Principais
        /// <summary>
        /// A non-zero Caixa_Padrao locks the Caixa layout group, so the user cannot change which
        /// Caixa is opened.
        /// </summary>
        private void iniciaInfoCaixa() {
            if (user.Caixa_Padrao != 0) {
                selCaixa = user.CaixaPadrao;
                fillCaixa();
                layCaixa.IsEnabled = false;
                txtValorTotal.Focus();
            }
            txtCaixa.Focus();
        }
        /// <summary>
        /// A Caixa with Codigo 0 shows an empty code box instead of "0", while its Nome is still
        /// copied to the label.
        /// </summary>
        private void fillCaixa() {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;
            if (selCaixa.Codigo == 0)
                txtCaixa.Text = string.Empty;
        }
        /// <summary>
        /// Only reachable with btnConfirmar enabled, which means validaSenha succeeded. Every
        /// exception ends up in bStatus and leaves the window open.
        /// </summary>
        private void confirmForm()
        {            
            try
            {
                decimal valor = txtValorTotal.getDecimalValue();

                selObject.FilialObj = Login.get.copyFilial;
                selObject.CaixaObj = selCaixa;
                selObject.Abertura_UsuarioObj = Login.get.copyUser;
                selObject.Abertura = DateTime.Now;
                // The movement number is requested here, before the pending-values question, so it
                // is fetched even if the user then answers No.
                selObject.Mov_Caixa = Financeiro_Caixa_MovBLL.nextMov_Caixa();
                selObject.MachineName = Login.get.Machine_Name;

                bool zerarCaixa = needsZerarCaixa(selObject);
                // The message box appears only when zerarCaixa is true, because of
                // short-circuiting. Answering No skips the whole block: nothing is opened and the
                // dialog stays open.
                if ((zerarCaixa && MessageBox.Show("Existem valores pendentes de movimentos realizados no retaguarda neste caixa. Deseja zerar esses valores antes da abertura?",  "Zerar caixa",  MessageBoxButton.YesNo).Equals(MessageBoxResult.Yes)) || !zerarCaixa)
                {
                    if (zerarCaixa)
                        CommonBLL.valPermissaoNegativa(Tela.NaoPermiteZerarCaixaRetarguardaAbertura);
                    DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
                    Financeiro_Caixa_MovBLL.zerarCaixaEAbrir(zerarCaixa, selObject, valor);

                    // Printing has its own try, so a print error only updates bStatus.
                    // DialogResult is still set, and the opening stays done.
                    try
                    {
                        if (chkImprimir.IsChecked.Value)
                            TicketBLL.printTermica_ComprovanteFundoTroco(selObject, selObject.Abertura_UsuarioObj, valor);
                    }
                    catch (Exception ex){
                        bStatus.Content = "Erro ao imprimir: " + ex.getExceptionMessage();
                    }

                    // Setting DialogResult on a window shown with ShowDialog closes it.
                    this.DialogResult = true;

                }
            }
            catch (Exception erro) {
                bStatus.Content = erro.getExceptionMessage();
                return;
            }
            finally
            {
                // Runs on every path, including the early return and a No answer. The IsActive
                // check covers the case where the splash was never shown.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();
            }
        }
        /// <summary>
        /// Whatever the search window leaves in selectedObject replaces selCaixa, whether or not
        /// anything was picked.
        /// </summary>
        private void callSearchCaixa(string start_filtro) {
            using (CaixaUI_Search c = new CaixaUI_Search(start_filtro))
            {
                c.ShowDialog();
                selCaixa = c.selectedObject;
                fillCaixa();
            }
        }
        /// <summary>
        /// Example: "12" calls CaixaBLL.get(12), and a result with Codigo 0 clears the text. "abc"
        /// or an empty box resets selCaixa to a new Caixa and clears both the label and the text.
        /// </summary>
        private void buscaCaixa() {
            if ((!String.IsNullOrEmpty(txtCaixa.Text))) {
                int codigo;
                if ((int.TryParse(txtCaixa.Text, out codigo))) {                    
                    selCaixa = CaixaBLL.get(int.Parse(txtCaixa.Text));
                    lblCaixa__Nome.Label = selCaixa.Nome;
                    if (selCaixa.Codigo == 0) {
                        txtCaixa.Text = string.Empty;
                    }
                }
                else {
                    selCaixa = new Caixa();
                    lblCaixa__Nome.Label = string.Empty;
                    txtCaixa.Text = string.Empty;
                }
            }
            else {
                selCaixa = new Caixa();
                lblCaixa__Nome.Label = string.Empty;
                txtCaixa.Text = string.Empty;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The Down arrow opens the search window, using the typed text as the starting filter.
        /// </summary>
        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Down) {
                callSearchCaixa(txtCaixa.Text);
            }
        }
        /// <summary>
        /// The lookup runs on focus loss, so the Return handler in txtCaixa_KeyDown triggers it
        /// just by moving focus to the amount.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e) {
            buscaCaixa();
        }
        private void txtSenha_KeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.Key == Key.Return)
                    validaSenha();
            }
            catch (Exception erro)  {
                bStatus.Content = erro.getExceptionMessage();
            }
        }
            
        /// <summary>
        /// Both strings are upper-cased before comparing, so letter case does not matter. A
        /// mismatch selects the typed text for retyping and throws. Callers show the message:
        /// bStatus for the keyboard path, a MessageBox for the touch path.
        /// </summary>
        private void validaSenha() {
            try {
                if (user.CryptoSenha.ToUpper().Equals(txtSenha.Password.ToUpper()))  {
                    btnConfirmar.IsEnabled = true;
                    btnConfirmar.Focus();
                    bStatus.Content = string.Empty;                    
                }
                else {
                    txtSenha.SelectAll();
                    throw new Exception("A senha está incorreta");
                }
            }
            catch (Exception erro)  {
                throw erro;
            }
        }

        #endregion

        /// <summary>
        /// Escape cancels from any field. F2 confirms only once the password has been accepted.
        /// </summary>
        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2 && btnConfirmar.IsEnabled)
                confirmForm();
            else if (e.Key == Key.Escape)
            {
                this.DialogResult = false;
                this.Close();
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            confirmForm();
        }

        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.Text);
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void txtCaixa_KeyDown(object sender, KeyEventArgs e)
        {
            // Empty text keeps focus on the Caixa box, so the user cannot move on to the amount
            // without a code.
            if (e.Key == Key.Return && !txtCaixa.Text.Equals(String.Empty))
                txtValorTotal.Focus();
        }

        private void txtValorTotal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                txtSenha.Focus();
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e) => callConfigurar();
        /// <summary>
        /// Public so callers can trigger the same configuration exit without the button.
        /// </summary>
        public void callConfigurar()
        {
            abrirConfiguracoes = true;
            this.DialogResult = true;
            this.Close();
        }

        #region Touch

        private void txtCaixa_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoVirtual();
        }

        private void txtValorTotal_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoNumerico();
        }

        private void txtSenha_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            callTecladoSenha();
        }

        private void callTecladoVirtual()
        {
            try
            {
                if (this.modoTouch)
                    Common.startVirtualKeyboard();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void callTecladoNumerico()
        {
            if (this.modoTouch)
            {
                // The amount changes only when the keypad closes with DialogResult true.
                // Cancelling keeps the previous value.
                Teclado_Numerico c = new Teclado_Numerico("n2");
                c.ShowDialog();

                if (c.DialogResult == true)
                    txtValorTotal.EditValue = c.Valor;
            }
        }

        private void callTecladoSenha()
        {
            if (this.modoTouch)
            {
                // The returned password goes straight to validaSenha, so a correct entry enables
                // and focuses btnConfirmar with no Return key needed.
                Teclado_Password c = new Teclado_Password();
                c.ShowDialog();

                if (c.DialogResult == true)
                {
                    txtSenha.Text = c.password;
                    try
                    {
                        validaSenha();
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.getExceptionMessage());
                    }
                }
            }
        }

        #endregion

        private void btiDinheiro_Click(object sender, RoutedEventArgs e) => callCalcularCampo();
        private void callCalcularCampo()
        {
            try
            {
                // The counting window is owned by this dialog. Its total replaces the amount only
                // when ShowDialog returns true.
                using (var uiContagemDinheiro = new ContagemDinheiroUI() { Owner = this })
                {

                    if (uiContagemDinheiro.ShowDialog().Value)
                        txtValorTotal.EditValue = uiContagemDinheiro.getValorTotal();
                }
            }
            catch (Exception erro)
            {
                bStatus.Content = erro.getCompleteExceptionMessage();
            }
        }

        private void txtValorTotal_KeyUp(object sender, KeyEventArgs e)
        {
            // F3 in the amount field opens the same counting window as btiDinheiro.
            if (e.Key.Equals(Key.F3))
                callCalcularCampo();
        }
    }
}
