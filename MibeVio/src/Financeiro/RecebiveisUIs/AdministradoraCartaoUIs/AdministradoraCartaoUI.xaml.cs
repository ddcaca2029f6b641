/*
 * Shows and edits one card-administrator record, kept in selectedObject, which every save writes
 * into. Both constructors run initializeWindow, which checks the active user and view permission,
 * logs the access and then resets the form; the constructor that takes a record fills the form
 * afterwards. Leaving the code field loads a stored record by that code. Saving validates, copies
 * the controls into selectedObject, checks write permission, logs and persists. The supplier
 * (Cli_For) is attached by code or through a search dialog, and fillFornecedor shows it in the
 * supplier field and label.
 */
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;
using Util.Extensions;

namespace MibeVio.Financeiro.RecebiveisUIs.AdministradoraCartaoUIs
{
    public partial class AdministradoraCartaoUI : IDisposable
    {
        /// <summary>
        /// clearForm replaces this with a fresh object, and fillForm() replaces it when the typed
        /// code exists; saveForm writes into whichever object is current at that moment.
        /// </summary>
        public AdministradoraCartao selectedObject;
        public void Dispose(){}
        #region Initialize
        public AdministradoraCartaoUI(AdministradoraCartao o)
        {
            // This must come first: initializeWindow ends in clearForm, which overwrites
            // selectedObject, so the passed record is only assigned after it.
            initializeWindow();
            selectedObject = o;
            fillForm(selectedObject);
        }

        public AdministradoraCartaoUI() => initializeWindow();
        #endregion
        private void initializeWindow()
        {
            // The user and view-permission checks and the access log run on every opening, before
            // the controls are built.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            BLL.CommonBLL.valPermissao(Tela.AdministradoraCartao, BLL.Tipo.Visualizar);
            BLL.LogBLL.save(BLL.Tipo.Visualizar, Tela.AdministradoraCartao.logAcessou(), Tela.AdministradoraCartao);
            BLL.CommonBLL.verifBlockedByModoBridge();
            // clearForm touches the controls, so it has to follow InitializeComponent.
            clearForm();
            // Select all Text in TextBox when on Focus
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) => ((DevExpress.Xpf.Editors.TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((DevExpress.Xpf.Editors.TextEdit)s).SelectAll))));
            // Select all Text in SpinEdit when on Focus
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.SpinEdit), UIElement.GotFocusEvent, new RoutedEventHandler((s, e) => ((DevExpress.Xpf.Editors.SpinEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((DevExpress.Xpf.Editors.SpinEdit)s).SelectAll))));
        }
        #region delegate
        /// <summary>
        /// Wraps SelectAll so it can be queued with Dispatcher.BeginInvoke, which runs the
        /// selection after the focus handling has finished.
        /// </summary>
        private delegate void SimpleDelegate();
        #endregion
        private void clearForm()
        {
            // The fresh record gets an empty Cli_For so that fillFornecedor can read its Codigo,
            // Nome and Ide at once.
            selectedObject = new AdministradoraCartao();
            selectedObject.Cli_For = new Cli_For();
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtNome.Text = string.Empty;
            cbTipo.SelectedIndex = 0;
            txtAdquirente.EditValue = string.Empty;
            txtDias.EditValue = string.Empty;
            txtTaxa.EditValue = 0.00m;
            chkInativo.IsChecked = false;
            chkDebitoPreDatado.IsChecked = false;
            // fillTipoCartao below recomputes this from the selected type, so the panel stays
            // visible only when index 0 is the debit type.
            llyDebitoPreDatado.Visibility = Visibility.Visible;
            chkVoucher.IsChecked = false;
            chkPix.IsChecked = false;
            fillTipoCartao();
            fillFornecedor();
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }

        /// <summary>
        /// The checks run in order, and the first failure writes its message, focuses the field and
        /// returns false. The code must lie in 1..9998 inclusive: for example 0 and 9999 are
        /// rejected, while 1 and 9998 pass.
        /// </summary>
        private bool validForm()
        {
            if (Util.Extensions.StringExtension.isEmpty(txtCodigo.DisplayText))
            {
                bStatus.Content = "Código é obrigatório.";
                txtCodigo.Focus();
                return false;
            }else if(txtCodigo.getIntValue() < 1 || txtCodigo.getIntValue() > 9998)
            {
                bStatus.Content = "Código deve ser maior que 1 e menor que 9998.";
                txtCodigo.Focus();
                return false;
            }
            else if (Util.Extensions.StringExtension.isEmpty(txtNome.DisplayText))
            {
                bStatus.Content = "Nome é obrigatório.";
                txtNome.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// close is true for Gravar/F2 and false for save-and-continue/F3; validation failures
        /// simply return, leaving the message in bStatus.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                if (validForm())
                {
                    selectedObject.Codigo = txtCodigo.getIntValue();
                    selectedObject.Nome = txtNome.Text;
                    selectedObject.DataAlteracao = DateTime.Now;
                    selectedObject.Tipo = cbTipo.getStringValue();
                    selectedObject.Adquirente = txtAdquirente.getStringValue();
                    selectedObject.Dias = txtDias.DisplayText.toInt();
                    selectedObject.Taxa = txtTaxa.DisplayText.toDecimal();
                    selectedObject.Inativo = chkInativo.IsChecked.Value;
                    // The pre-dated flag is only kept for the debit type; for any other type it is
                    // stored as false even if the box is ticked.
                    selectedObject.DebitoPreDatado = selectedObject.Tipo.Equals(AdministradoraCartao.TIPO_CARTAO.Debito.toStringDescription()) ? chkDebitoPreDatado.IsChecked.Value :false;
                    selectedObject.Voucher = chkVoucher.IsChecked.Value;
                    selectedObject.Pix = chkPix.IsChecked.Value;
                    // The write permission is checked only after the values are copied, but before
                    // the log entry and the persistence call.
                    BLL.CommonBLL.valPermissao(Tela.AdministradoraCartao, BLL.Tipo.Gravar);
                    BLL.LogBLL.save(BLL.Tipo.Gravar, Tela.AdministradoraCartao.logGravou(selectedObject.Codigo.ToString()), Tela.AdministradoraCartao);
                    BLL.AdministradoraCartaoBLL.save(selectedObject);
                    // Once saved, the code is locked, so later saves from this window go to the
                    // same code.
                    txtCodigo.IsEnabled = false;
                    bStatus.Content = "Gravado.";
                    if (close)
                        Close();
                }
            }
            catch (ExceptionFP ex)
            {
                // Business errors (ExceptionFP) go to the status bar; anything else opens a
                // message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        #region FillForm
        /// <summary>
        /// This does nothing unless obj.Codigo &gt; 0, so an unknown code leaves the typed form as
        /// it is. The supplier is loaded into selectedObject, not obj, so callers set
        /// selectedObject to obj first, as the constructor and fillForm() do.
        /// </summary>
        private void fillForm(AdministradoraCartao obj)
        {
            if (obj.Codigo > 0)
            {
                txtCodigo.Text = obj.Codigo.ToString();
                txtNome.Text = obj.Nome;
                cbTipo.selectIndexFromStringValue(obj.Tipo);
                txtAdquirente.EditValue = obj.Adquirente;
                txtDias.EditValue = obj.Dias;
                txtTaxa.EditValue = obj.Taxa;
                chkInativo.IsChecked = obj.Inativo;
                chkDebitoPreDatado.IsChecked = obj.DebitoPreDatado;
                chkVoucher.IsChecked = obj.Voucher;
                chkPix.IsChecked = obj.Pix;
                selectedObject.Cli_For = BLL.Cli_ForBLL.get(obj.Cli_For__Ide);
                fillFornecedor();
                txtCodigo.IsEnabled = false;
            }
        }

        private void fillForm()
        {
            if (Util.Extensions.StringExtension.isNotEmpty(txtCodigo.DisplayText))
            {
                // When the lookup returns Codigo 0 (not found), selectedObject keeps its current
                // object and fillForm(o) skips filling.
                AdministradoraCartao o = BLL.AdministradoraCartaoBLL.get(txtCodigo.getIntValue());
                if (o.Codigo > 0)
                    selectedObject = o;
                fillForm(o);
            }
        }
        #endregion
        #region Event
        private void btnGravar_Click(object sender, RoutedEventArgs e) => saveForm(true);

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e) => saveForm(false);

        private void btnLimpar_Click(object sender, RoutedEventArgs e) => clearForm();

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e) => fillForm();

        /// <summary>
        /// F2 saves and closes, F3 saves and stays open, F5 clears the form, matching the buttons.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // New codes are only offered while the code is editable, that is before a record is
            // loaded or saved.
            if (txtCodigo.IsEnabled == true)
            {
                txtCodigo.EditValue = BLL.AdministradoraCartaoBLL.nextCodigo();
                txtNome.Focus();
            }
        }

        private void fillTipoCartao()
        {
            // The panel is collapsed by default and shown only when the selected type's text
            // equals the debit description.
            llyDebitoPreDatado.Visibility = Visibility.Collapsed;
            if(cbTipo.getStringValue().Equals(AdministradoraCartao.TIPO_CARTAO.Debito.toStringDescription()))
                llyDebitoPreDatado.Visibility = Visibility.Visible;
        }

        private void CbTipo_SelectedIndexChanged(object sender, RoutedEventArgs e) => fillTipoCartao();

        private void callFornecedorSearch(string start_filtro)
        {
            // The search window is modal and owned by this window; whatever it holds in
            // selectedObject when closed becomes the supplier.
            using (CRM.Cliente_SearchUI f = new CRM.Cliente_SearchUI(start_filtro,Cli_For.TIPO.Fornecedor, Entity.Configs.Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.Financeiro__Cadastro__TituloUI))
            {
                f.Owner = this;
                f.ShowDialog();
                selectedObject.Cli_For = f.selectedObject;
                fillFornecedor();
            }
        }

        private void txtFornecedor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callFornecedorSearch(txtFornecedor.DisplayText);
        }

        private void txtFornecedor_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            // The typed supplier code is resolved as a long, and the result replaces the current
            // supplier.
            selectedObject.Cli_For = BLL.Cli_ForBLL.get(txtFornecedor.getLongValue());
            fillFornecedor();
        }

        private void searchFornecedor_Click(object sender, RoutedEventArgs e) => callFornecedorSearch(txtFornecedor.DisplayText);

        private void fillFornecedor()
        {
            txtFornecedor.EditValue = selectedObject.Cli_For.Codigo.ToString();
            lblFornecedor__Nome.Label = selectedObject.Cli_For.Nome;
            // A supplier with an empty Ide shows an empty code field instead of its default code.
            if(selectedObject.Cli_For.Ide.isEmpty())
                txtFornecedor.EditValue = string.Empty;
        }
        #endregion
    }
}
