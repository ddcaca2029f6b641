/*
 * Code-behind for the employee edit window. It loads an employee into the controls, lets the user
 * pick related records, and writes everything back on save. The employee being edited is held in
 * selObj. Cash register, vehicle and permission group are kept in separate fields and copied into
 * selObj only in saveForm. Function, sector and work schedule are written straight onto selObj.
 * Each related record has the same set of handlers: a fill method that shows its code and name, a
 * LostFocus handler that looks it up by the typed code, a search dialog opened by button or Down
 * arrow, and in some cases a dialog that creates a new record. On close the parent list is
 * refreshed.
 */
using BLL;
using BLL.BuscaCep;
using BLL.Configs;
using DevExpress.Xpf.Editors;
using Entity;
using Entity.Configs;
using Entity.BuscaCep;
using MibeVio.Configuracoes.FuncionarioUIs.FuncionarioFuncaoUIs;
using MibeVio.Configuracoes.FuncionarioUIs.FuncionarioSetorUIs;
using MibeVio.Configuracoes.FuncionarioUIs.JornadaTrabalhoUIs;
using MibeVio.Configuracoes.FuncionarioUIs.PermissaoUIs;
using MibeVio.Financeiro.CaixaUIs;
using MibeVio.Outros.GourmetUIs.VeiculoUIs;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Util.Extensions;
using Entity.Enumerators;
using Util.Enumerators;

namespace MibeVio.Configuracoes.FuncionarioUIs
{
    /// <summary>
    /// Interaction logic for FuncionarioUI.xaml
    /// </summary>
    public partial class FuncionarioUI
    {
        /// <summary>
        /// Parent list window that is told to refresh its grid when this window closes. It may be
        /// null, and win_Closed checks for that.
        /// </summary>
        private Funcionario_View formPai;
        /// <summary>
        /// The employee being edited. clearForm, the code lookups and the constructor replace it. A
        /// value with an empty Ide means no saved employee is loaded, and several handlers branch
        /// on that.
        /// </summary>
        private Funcionario selObj = new Funcionario();
        /// <summary>
        /// Cash register picked for the employee. It is copied into selObj.CaixaPadrao only when
        /// saving, so changes made here stay local until then.
        /// </summary>
        private Caixa selCaixa = new Caixa();
        /// <summary>
        /// Vehicle picked for the employee. Like selCaixa, it reaches selObj only in saveForm.
        /// </summary>
        private Veiculo selVeiculo = new Veiculo();
        /// <summary>
        /// Permission group picked for the employee. It reaches selObj.Permissao_Grupo only in
        /// saveForm.
        /// </summary>
        private Permissao_Grupo selPermissaoGrupo = new Permissao_Grupo();

        /// <summary>
        /// Parameterless delegate used to queue TextEdit.SelectAll on the dispatcher from the focus
        /// handler.
        /// </summary>
        private delegate void SimpleDelegate();

        /// <summary>
        /// Opens the window for a new employee. The form is left in the cleared state that
        /// initializeWindow produces.
        /// </summary>
        public FuncionarioUI(Funcionario_View pai)
        {
            initializeWindow();
            formPai = pai;
        }
        /// <summary>
        /// Opens the window for an existing employee. The assignment to selObj must come after
        /// initializeWindow, because initializeWindow calls clearForm, and clearForm replaces
        /// selObj with a new Funcionario.
        /// </summary>
        public FuncionarioUI(Funcionario funcionario, Funcionario_View pai)
        {
            initializeWindow();
            selObj = funcionario;
            fillForm(selObj);
            formPai = pai;
        }
        /// <summary>
        /// Shared setup for both constructors. It checks the user and the view permission, logs the
        /// access, fills the combo boxes and clears the form. Because of that last step, callers
        /// that load an employee must do so afterwards.
        /// </summary>
        private void initializeWindow()
        {
            // Runs before InitializeComponent, so the current-user check happens before any
            // control is built.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            // View permission is checked after the controls exist and before the access is logged.
            CommonBLL.valPermissao(
                Tela.Funcionario,
                BLL.Tipo.Exibir
            );
            LogBLL.save(
                BLL.Tipo.Exibir,
                Tela.Funcionario.logAcessou(),
                Tela.Funcionario
            );
            // The combo items have to be added before clearForm, because clearForm selects default
            // entries by value in cbShortcutData, cbeSexo and cbeFormaPagamentoSalario.
            cbShortcutData.fillShortcutData();
            cbeSexo.Items.AddRange(Util.Enum<Sexo>.toItemCombobox.ToArray());
            cbeFormaPagamentoSalario.Items.AddRange(Util.Enum<Funcionario.FormaPagamentoFuncionario>.toItemCombobox.ToArray());
            clearForm();

            // A class handler applies to every TextEdit instance, not only the ones in this
            // window. SelectAll is queued with BeginInvoke so it runs after the focus change has
            // been processed and is not undone by it.
            EventManager.RegisterClassHandler(typeof(TextEdit), UIElement.GotFocusEvent,
            new RoutedEventHandler(delegate (object s, RoutedEventArgs e) {
                TextEdit te = (TextEdit)s;
                te.Dispatcher.BeginInvoke(new SimpleDelegate(te.SelectAll));
            }));
        }

        /// <summary>
        /// Reloads the full employee from the code typed in txtCodigo and shows it. An empty code
        /// does nothing. Failures only show their message in the status bar.
        /// </summary>
        private void fillForm()
        {
            try
            {
                if (txtCodigo.DisplayText.isNotEmpty())
                {
                    selObj = FuncionarioBLL.getFullFuncionario(txtCodigo.getIntValue());
                    fillForm(selObj);
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Copies every field of the given employee into the controls. The whole body is skipped
        /// when Ide is empty, so a Funcionario that was never saved leaves the form as it is.
        /// </summary>
        private void fillForm(Funcionario funcionario)
        {
            try
            {
                if (!funcionario.Ide.Equals(Guid.Empty))
                {
                    txtCodigo.Text = funcionario.Codigo.ToString();
                    txtNome.Text = funcionario.Nome;
                    txtApelido.Text = funcionario.Apelido;
                    // The password box is given the stored CryptoSenha value as it is, and
                    // saveForm writes the password box's content back to CryptoSenha.
                    txtSenha.Password = funcionario.CryptoSenha;
                    txtEndereco.Text = funcionario.Endereco;
                    txtNum.Text = funcionario.Num;
                    txtComp.Text = funcionario.Comp;
                    txtBairro.Text = funcionario.Bairro;
                    txtCidade.Text = funcionario.Cidade;
                    txtUF.Text = funcionario.UF;
                    txtCep.Text = funcionario.CEP;
                    txtCPF.Text = funcionario.CPF;
                    txtRG.Text = funcionario.RG;
                    txtTelefone.Text = funcionario.Telefone;
                    txtIde.Text = funcionario.Ide.ToString();
                    txtCargo.Text = funcionario.Cargo;
                    chkLiberado.IsChecked = funcionario.Liberado;
                    chkVendedor.IsChecked = funcionario.Vendedor;
                    chkTecnico.IsChecked = funcionario.Tecnico;
                    chkGarcom.IsChecked = funcionario.Garcom;
                    chkCaixa.IsChecked = funcionario.Caixa;
                    chkInativo.IsChecked = funcionario.Inativo;
                    chkExibirAgenda.IsChecked = funcionario.ExibirAgendaInicial;
                    txtComissaoVenda.EditValue = funcionario.ComissaoVenda;
                    txtComissaoServico.EditValue = funcionario.ComissaoServico;
                    txtDescontoMaximo.EditValue = funcionario.DescontoMaximo;
                    chkAutorizaDesconto.IsChecked = funcionario.AutorizaDesconto;
                    // Each related record is stored in its field and then its fill method is
                    // called. The fill methods read from the fields, not from the parameter, so
                    // this order matters.
                    selCaixa = funcionario.CaixaPadrao;
                    fillCaixa();
                    chkEntregador.IsChecked = funcionario.Entregador;
                    selVeiculo = funcionario.Veiculo;
                    fillVeiculo();
                    selPermissaoGrupo = funcionario.Permissao_Grupo;
                    txtLinhas.EditValue = funcionario.Linhas;
                    cbTheme.selectIndexFromStringValue(funcionario.Theme.ToString());
                    cbShortcutData.selectIndexFromStringValue(funcionario.DefaultShortcutData.ToString());
                    txtUserMercos.EditValue = funcionario.UserMercos;
                    txtUserIdMercos.EditValue = funcionario.IdMercos;
                    // toDateTimeOrNull lets the date editor show an empty value rather than a date
                    // for an unset birth date. CnhValidade below is handled the same way.
                    txtNascimento.EditValue = funcionario.Nascimento.toDateTimeOrNull();
                    fillPermissaoGrupo();
                    cbeSexo.selectIndexFromIntValue(funcionario.Sexo);
                    txtPis.EditValue = funcionario.Pis;
                    txtTituloEleitor.EditValue = funcionario.TituloEleitor;
                    txtCnh.EditValue = funcionario.Cnh;
                    txtCnhCategoria.EditValue = funcionario.CnhCategoria;
                    txtCnhValidade.EditValue = funcionario.CnhValidade.toDateTimeOrNull();
                    txtCtps.EditValue = funcionario.Ctps;
                    txtCtpsSerie.EditValue = funcionario.CtpsSerie;
                    txtCtpsUf.EditValue = funcionario.CtpsUf;
                    txtEmail.EditValue = funcionario.Email;
                    cbeFormaPagamentoSalario.selectIndexFromIntValue(funcionario.FormaPagamentoSalario);
                    cbeTipoContaSalario.selectIndexFromIntValue(funcionario.TipoContaSalario);
                    txtBancoSalario.EditValue = funcionario.BancoSalario;
                    txtAgenciaSalario.EditValue = funcionario.AgenciaSalario;
                    txtContaSalario.EditValue = funcionario.ContaSalario;
                    txtCartaoPonto.EditValue = funcionario.CartaoPonto;
                    // fillFuncionarioFuncao, fillFuncionarioSetor and
                    // fillFuncionarioJornadaTrabalho read from selObj, so the values are copied
                    // onto selObj first. When the parameter is selObj itself, these assignments
                    // change nothing.
                    selObj.FuncionarioFuncao = funcionario.FuncionarioFuncao;
                    fillFuncionarioFuncao();
                    selObj.FuncionarioSetor = funcionario.FuncionarioSetor;
                    fillFuncionarioSetor();
                    selObj.JornadaTrabalho = funcionario.JornadaTrabalho;
                    fillFuncionarioJornadaTrabalho();
                    // Once an employee is shown, its code is locked. This also makes
                    // newCodigo_Click do nothing until clearForm re-enables the field.
                    txtCodigo.IsEnabled = false;
                }
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }
        /// <summary>
        /// Resets the form for a new employee. selObj is replaced first because the checkbox
        /// default and the function and sector fill methods below read from the new instance.
        /// </summary>
        public void clearForm()
        {
            selObj = new Funcionario();
            txtCodigo.Text = string.Empty;
            txtNome.Text = string.Empty;
            txtApelido.Text = string.Empty;
            txtSenha.Password = string.Empty;
            txtEndereco.Text = string.Empty;
            txtNum.Text = string.Empty;
            txtComp.Text = string.Empty;
            txtBairro.Text = string.Empty;
            txtCidade.Text = string.Empty;
            txtUF.Text = string.Empty;
            txtCep.Text = string.Empty;
            txtCPF.Text = string.Empty;
            txtRG.Text = string.Empty;
            txtTelefone.Text = string.Empty;
            txtCargo.Text = string.Empty;
            txtIde.Text = string.Empty;
            chkLiberado.IsChecked = true;
            chkVendedor.IsChecked = false;
            chkTecnico.IsChecked = false;
            chkGarcom.IsChecked = false;
            chkCaixa.IsChecked = false;
            chkInativo.IsChecked = false;
            // Takes the default from a new Funcionario instead of a fixed value, unlike the
            // checkboxes above it.
            chkExibirAgenda.IsChecked = selObj.ExibirAgendaInicial;
            txtComissaoServico.Text = string.Empty;
            txtComissaoVenda.Text = string.Empty;
            txtDescontoMaximo.Text = string.Empty;
            chkAutorizaDesconto.IsChecked = false;
            bStatus.Content = string.Empty;
            // Default row count for a new employee is 50.
            txtLinhas.EditValue = 50;
            selCaixa = new Caixa();
            fillCaixa();
            chkEntregador.IsChecked = false;
            selVeiculo = new Veiculo();
            fillVeiculo();
            selPermissaoGrupo = new Permissao_Grupo();
            fillPermissaoGrupo();
            txtCodigo.IsEnabled = true;
            cbTheme.SelectedIndex = 0;
            cbShortcutData.selectIndexFromIntValue((int)AtalhoData.Mes_Atual);
            txtUserIdMercos.EditValue = 0;
            txtUserMercos.EditValue = string.Empty;
            txtNascimento.EditValue = null;
            cbeSexo.selectIndexFromIntValue((int)Sexo.N);
            txtPis.EditValue = string.Empty;
            txtTituloEleitor.EditValue = string.Empty;
            txtCnh.EditValue = string.Empty;
            txtCnhCategoria.EditValue = string.Empty;
            txtCnhValidade.EditValue = string.Empty;
            txtCtps.EditValue = string.Empty;
            txtCtpsSerie.EditValue = string.Empty;
            txtCtpsUf.EditValue = string.Empty;
            txtEmail.EditValue = string.Empty;
            cbeFormaPagamentoSalario.selectIndexFromIntValue((int)Funcionario.FormaPagamentoFuncionario.Pix);
            cbeTipoContaSalario.selectIndexFromIntValue((int)Funcionario.TipoContaFuncionario.Corrente);
            txtBancoSalario.EditValue = string.Empty;
            txtAgenciaSalario.EditValue = string.Empty;
            txtContaSalario.EditValue = string.Empty;
            txtCartaoPonto.EditValue = string.Empty;
            fillFuncionarioFuncao();
            fillFuncionarioSetor();
            // The work schedule is cleared by writing the text directly. Its label is not reset
            // here, unlike function and sector, which go through their fill methods.
            txtFuncionarioJornadaTrabalho.EditValue = string.Empty;
            // The fingerprint capture button is shown only when the configured reader model is
            // something other than NENHUM.
            btnCapturarDigital.Visibility = (!Venda_Rapida_PDV_ConfigBLL.getModeloLeitorDigital().Equals(Venda_Rapida_PDV_Config.MODELO_LEITOR_DIGITAL.NENHUM.toInt()) ? Visibility.Visible : Visibility.Collapsed);
            txtCodigo.Focus();
        }
        /// <summary>
        /// Copies the controls into selObj, checks permission, logs, and saves in a transaction.
        /// With close true the window closes after a successful save. Any exception on the way
        /// shows its message in bStatus and leaves the window open.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                bStatus.Content = "Aguarde salvando...";
                // Running an empty delegate synchronously at Background priority lets the
                // dispatcher first handle pending work of higher priority. That includes
                // rendering, so the status text shows before the save blocks the UI thread.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background,
                    new ThreadStart(delegate { }));

                // getIntValue reads the code typed or generated in txtCodigo. In bridge mode
                // newCodigo_Click puts "0" here.
                selObj.Codigo = txtCodigo.getIntValue();
                selObj.Nome = txtNome.Text;
                selObj.Apelido = txtApelido.Text;
                selObj.CryptoSenha = txtSenha.Password;
                selObj.Endereco = txtEndereco.Text;
                selObj.Num = txtNum.Text;
                selObj.Comp = txtComp.Text;
                selObj.Bairro = txtBairro.Text;
                selObj.Cidade = txtCidade.Text;
                selObj.UF = txtUF.Text;
                selObj.CEP = txtCep.Text;
                selObj.CPF = txtCPF.Text;
                selObj.RG = txtRG.Text;
                selObj.Telefone = txtTelefone.Text;
                selObj.Cargo = txtCargo.Text;
                selObj.Liberado = chkLiberado.IsChecked.Value;
                selObj.Vendedor = chkVendedor.IsChecked.Value;
                selObj.Tecnico = chkTecnico.IsChecked.Value;
                selObj.Garcom = chkGarcom.IsChecked.Value;
                selObj.Caixa = chkCaixa.IsChecked.Value;
                selObj.Inativo = chkInativo.IsChecked.Value;
                selObj.ExibirAgendaInicial = chkExibirAgenda.IsChecked.Value;
                // The three percentage and amount fields are parsed from their displayed text with
                // App.getDecimalTextBox, not from EditValue.
                selObj.ComissaoVenda = App.getDecimalTextBox(txtComissaoVenda.DisplayText);
                selObj.ComissaoServico = App.getDecimalTextBox(txtComissaoServico.DisplayText);
                selObj.DescontoMaximo = App.getDecimalTextBox(txtDescontoMaximo.DisplayText);
                selObj.AutorizaDesconto = chkAutorizaDesconto.IsChecked.Value;
                selObj.Linhas = txtLinhas.getIntValue();
                selObj.CaixaPadrao = selCaixa;
                selObj.Veiculo = selVeiculo;
                // Unlike the other checkboxes, this one guards against a null IsChecked and treats
                // it as false.
                selObj.Entregador = chkEntregador.IsChecked != null && chkEntregador.IsChecked.Value;
                selObj.Permissao_Grupo = selPermissaoGrupo;
                // Theme and DefaultShortcutData are stored as the integer form of the combo's
                // string value, the same string fillForm selects by.
                selObj.Theme = StringExtension.toInt(cbTheme.getStringValue());
                selObj.DefaultShortcutData = StringExtension.toInt(cbShortcutData.getStringValue());
                selObj.UserMercos = txtUserMercos.DisplayText;
                selObj.Nascimento = txtNascimento.getDateTimeValue();
                selObj.Sexo = cbeSexo.getIntValue();
                selObj.Pis = txtPis.DisplayText;
                selObj.TituloEleitor = txtTituloEleitor.DisplayText;
                selObj.Cnh = txtCnh.DisplayText;
                selObj.CnhCategoria = txtCnhCategoria.DisplayText;
                selObj.CnhValidade = txtCnhValidade.getDateTimeValue();
                selObj.Ctps = txtCtps.DisplayText;
                selObj.CtpsSerie = txtCtpsSerie.DisplayText;
                selObj.CtpsUf = txtCtpsUf.DisplayText;
                selObj.Email = txtEmail.DisplayText;
                selObj.FormaPagamentoSalario = cbeFormaPagamentoSalario.getIntValue();
                selObj.BancoSalario = txtBancoSalario.DisplayText;
                selObj.TipoContaSalario = cbeTipoContaSalario.getIntValue();
                selObj.AgenciaSalario = txtAgenciaSalario.DisplayText;
                selObj.ContaSalario = txtContaSalario.DisplayText;
                selObj.CartaoPonto = txtCartaoPonto.DisplayText;

                // The save permission is checked only after all fields are copied, so selObj
                // already holds the edited values even if the save does not go ahead.
                CommonBLL.valPermissao(
                    Tela.Funcionario,
                    BLL.Tipo.Gravar
                );
                LogBLL.save(
                    BLL.Tipo.Gravar,
                    Tela.Funcionario.logGravou(selObj.Codigo.ToString()),
                    Tela.Funcionario
                );

                FuncionarioBLL.saveTransaction(selObj);

                // After saving, the code is locked as if an existing employee had been loaded. The
                // Ide box is updated only when the saved object has a non-empty Ide.
                txtCodigo.IsEnabled = false;
                if (!selObj.Ide.Equals(Guid.Empty))
                    txtIde.Text = selObj.Ide.ToString();
                bStatus.Content = "Gravado.";
                if (close)
                    Close();
            }
            catch (Exception e)
            {
                bStatus.Content = e.getExceptionMessage();
            }
        }

        /// <summary>
        /// Runs when the code field loses focus. It looks the code up and loads a matching
        /// employee. In bridge mode it rejects a typed code that matches no employee.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new lookup happens only while no employee is loaded (empty Ide) and the code
                // text is not empty. Otherwise selObj is kept as it is before the Codigo test below.
                if (selObj.Ide.isEmpty() && txtCodigo.DisplayText.isNotEmpty())
                    selObj = FuncionarioBLL.getFullFuncionario(txtCodigo.getIntValue());

                // A positive Codigo means either the lookup above found someone or an employee was
                // already loaded. fillForm() then reloads from the database by the text in
                // txtCodigo.
                if (selObj.Codigo.isGreaterThanZero())
                {
                    fillForm();
                    bStatus.Content = string.Empty;
                }
                // Example: in bridge mode, typing 15 where no employee 15 exists leaves
                // selObj.Codigo at 0. The message is shown and the code text is cleared, so the
                // fillForm() call below finds an empty code and loads nothing.
                if (txtCodigo.DisplayText.isNotEmpty() && Login.get.ModoBridge && selObj.Codigo.isZero())
                {
                    bStatus.Content = "Código não gerado enquanto em modo bridge";
                    txtCodigo.Text = string.Empty;
                }

                fillForm();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Fills in a new code only while the code field is still editable, which means no employee
        /// is loaded. In bridge mode no code is generated and "0" is written instead.
        /// </summary>
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.IsEnabled)
            {
                if (!Login.get.ModoBridge)
                    txtCodigo.Text = FuncionarioBLL.nextCodigo().ToString();
                else
                {
                    txtCodigo.Text = "0";
                    bStatus.Content = "Código não gerado enquanto em modo bridge";
                }
                txtNome.Focus();
            }
        }
        /// <summary>
        /// Keyboard shortcuts: F2 saves and closes, F3 saves and keeps the window open, F5 clears
        /// the form for a new entry.
        /// </summary>
        private void DXRibbonWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }
        /// <summary>
        /// Refreshes the parent list on every close, whether or not anything was saved.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateGrid();
        }

        /// <summary>
        /// When the window opens with a code already filled in (an existing employee), focus skips
        /// the code field and goes to the name.
        /// </summary>
        private void DXWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (txtCodigo.Text.Length > 0)
                txtNome.Focus();
        }
        private void btnSalvar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }
        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }
        /// <summary>
        /// Shows the selected cash register. A Codigo of 0 means none is selected, and the code box
        /// is left blank instead of showing "0".
        /// </summary>
        private void fillCaixa()
        {
            txtCaixa.Text = selCaixa.Codigo.ToString();
            lblCaixa__Nome.Label = selCaixa.Nome;
            if (selCaixa.Codigo == 0)
                txtCaixa.Text = string.Empty;
        }
        /// <summary>
        /// Opens the cash register search filtered by the given text. After the dialog closes it
        /// takes whatever selectedObject holds, regardless of the dialog's return value. It then
        /// shows it the same way fillCaixa does.
        /// </summary>
        private void callSearchCaixa(string start_filtro)
        {
            using (CaixaUI_Search search = new CaixaUI_Search(start_filtro))
            {
                var p = search.ShowDialog();
                selCaixa = search.selectedObject;
                txtCaixa.Text = selCaixa.Codigo.ToString();
                lblCaixa__Nome.Label = selCaixa.Nome;
                if (search.selectedObject.Codigo == 0)
                    txtCaixa.Text = string.Empty;
            }
        }
        private void txtCaixa_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                callSearchCaixa(txtCaixa.Text);
            }
        }
        /// <summary>
        /// Resolves the typed cash register code. Empty or non-numeric text clears the selection,
        /// so "abc" ends with a new Caixa and blank fields. A numeric code is looked up. If the
        /// result has Codigo 0, its name is still shown but the code text is cleared.
        /// </summary>
        private void txtCaixa_LostFocus(object sender, RoutedEventArgs e)
        {
            bStatus.Content = string.Empty;
            if (!string.IsNullOrEmpty(txtCaixa.Text))
            {
                int ckintrue;
                if (int.TryParse(txtCaixa.Text, out ckintrue))
                {
                    selCaixa = CaixaBLL.get(int.Parse(txtCaixa.Text));
                    lblCaixa__Nome.Label = selCaixa.Nome;
                    if (selCaixa.Codigo == 0)
                        txtCaixa.Text = string.Empty;
                }
                else
                {
                    selCaixa = new Caixa();
                    lblCaixa__Nome.Label = string.Empty;
                    txtCaixa.Text = string.Empty;
                }
            }
            else
            {
                selCaixa = new Caixa();
                lblCaixa__Nome.Label = string.Empty;
                txtCaixa.Text = string.Empty;
            }
        }
        private void searchCaixa_Click(object sender, RoutedEventArgs e)
        {
            callSearchCaixa(txtCaixa.Text);
        }

        /// <summary>
        /// Down arrow opens the vehicle search. ExceptionFP messages go to the status bar, and any
        /// other exception is shown in a message box.
        /// </summary>
        private void txtVeiculo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Down)
                    callSearchVeiculo();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Opens the vehicle search filtered by the current text and takes its SelObject after it
        /// closes. Exceptions are rethrown as they are to the calling handler, which decides how to
        /// show them.
        /// </summary>
        private void callSearchVeiculo()
        {
            try
            {
                using (VeiculoUI_Search search = new VeiculoUI_Search(txtVeiculo.Text))
                {
                    var p = search.ShowDialog();
                    selVeiculo = search.SelObject;
                    fillVeiculo();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Same resolution rules as the cash register field: empty or non-numeric text gives a new
        /// Veiculo, and a numeric code is looked up. Errors here show only ex.Message in a message
        /// box.
        /// </summary>
        private void txtVeiculo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtVeiculo.Text))
                {
                    int ckintrue;
                    if (int.TryParse(txtVeiculo.Text, out ckintrue))
                        selVeiculo = VeiculoBLL.get(int.Parse(txtVeiculo.Text));
                    else
                        selVeiculo = new Veiculo();
                }
                else
                    selVeiculo = new Veiculo();

                fillVeiculo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// EditValue is set first and then Text is cleared when Codigo is 0, so a vehicle that is
        /// not selected shows a blank box.
        /// </summary>
        private void fillVeiculo()
        {
            txtVeiculo.EditValue = selVeiculo.Codigo.ToString();
            lblVeiculo__Nome.Label = selVeiculo.getNome;
            if (selVeiculo.Codigo.Equals(0))
                txtVeiculo.Text = string.Empty;
        }
        private void searchVeiculo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                callSearchVeiculo();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// Opens the vehicle registration dialog and takes its obj as the selection once it closes.
        /// </summary>
        private void newVeiculo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (VeiculoUI frmVeiculo = new VeiculoUI())
                {
                    frmVeiculo.ShowDialog();
                    selVeiculo = frmVeiculo.obj;
                    fillVeiculo();
                }
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
        /// <summary>
        /// emptyIfZero shows a blank code box when no function is selected.
        /// </summary>
        private void fillFuncionarioFuncao()
        {
            txtFuncionarioFuncao__Codigo.Text = selObj.FuncionarioFuncao.Codigo.emptyIfZero();
            lblNomeFuncionarioFuncao.Label = selObj.FuncionarioFuncao.Nome;
        }
        /// <summary>
        /// Opens the function registration dialog and takes its funcao as the employee's function
        /// after it closes.
        /// </summary>
        private void newCodigoFuncionarioFuncao_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (FuncionarioFuncaoUI frm = new FuncionarioFuncaoUI())
                {
                    frm.ShowDialog();
                    selObj.FuncionarioFuncao = frm.funcao;
                    fillFuncionarioFuncao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Looks the function up by the typed code each time the field loses focus, and replaces
        /// the current one with the result.
        /// </summary>
        private void txtCodigoFuncionarioFuncao_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selObj.FuncionarioFuncao = FuncionarioFuncaoBLL.get(txtFuncionarioFuncao__Codigo.getIntValue());
                fillFuncionarioFuncao();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchFuncionarioFuncao_Click(object sender, RoutedEventArgs e) => callSearchFuncionarioFuncao(txtFuncionarioFuncao__Codigo.DisplayText);
        /// <summary>
        /// Opens the function search filtered by startFiltro and assigns its
        /// FuncionarioFuncaoSelecionado to selObj once it closes.
        /// </summary>
        private void callSearchFuncionarioFuncao(string startFiltro)
        {
            try
            {
                using (FuncionarioFuncaoUISearch search = new FuncionarioFuncaoUISearch(startFiltro))
                {
                    search.ShowDialog();
                    selObj.FuncionarioFuncao= search.FuncionarioFuncaoSelecionado;
                    fillFuncionarioFuncao();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shows the sector code, blank when zero, and the sector name from selObj.
        /// </summary>
        private void fillFuncionarioSetor()
        {
            txtFuncionarioSetorCodigo.EditValue = selObj.FuncionarioSetor.Codigo.emptyIfZero();
            lblNomeFuncionarioSetor.Label = selObj.FuncionarioSetor.Nome;
        }
        /// <summary>
        /// Opens the sector search filtered by the given text and assigns its selection to selObj
        /// once it closes.
        /// </summary>
        private void callSearchFuncionarioSetor(string filtro)
        {
            try
            {
                using (FuncionarioSetorUISearch search = new FuncionarioSetorUISearch(filtro))
                {
                    search.ShowDialog();
                    selObj.FuncionarioSetor = search.funcionarioSetorSelecionado;
                    fillFuncionarioSetor();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchFuncionarioSetor_Click(object sender, RoutedEventArgs e) => callSearchFuncionarioSetor(txtFuncionarioSetorCodigo.getStringValue());
        /// <summary>
        /// Looks the sector up by the typed code each time the field loses focus, and replaces the
        /// current one with the result.
        /// </summary>
        private void txtFuncionarioSetorCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selObj.FuncionarioSetor = FuncionarioSetorBLL.get(txtFuncionarioSetorCodigo.getIntValue());
                fillFuncionarioSetor();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Opens the sector registration dialog and takes its funcionarioSetor as the employee's
        /// sector.
        /// </summary>
        private void newFuncionarioSetor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FuncionarioSetorUI frm = new FuncionarioSetorUI();
                frm.ShowDialog();
                selObj.FuncionarioSetor = frm.funcionarioSetor;
                fillFuncionarioSetor();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// The vehicle group can be edited only while the employee is marked as a delivery person.
        /// </summary>
        private void chkEntregador_Checked(object sender, RoutedEventArgs e)
        {
            grbVeiculo.IsEnabled = true;
        }
        /// <summary>
        /// Unchecking also drops the chosen vehicle, so the next save stores an empty Veiculo.
        /// </summary>
        private void chkEntregador_Unchecked(object sender, RoutedEventArgs e)
        {
            grbVeiculo.IsEnabled = false;
            selVeiculo = new Veiculo();
            fillVeiculo();
        }

        /// <summary>
        /// Shows the permission group code, blank when Codigo is 0, and its name.
        /// </summary>
        private void fillPermissaoGrupo()
        {
            txtGrupo.EditValue = selPermissaoGrupo.Codigo.ToString();
            lblGrupo__Nome.Label = selPermissaoGrupo.Nome;
            if (selPermissaoGrupo.Codigo.Equals(0))
                txtGrupo.Text = string.Empty;
        }
        /// <summary>
        /// Opens the permission group search filtered by the current text and takes its selObject
        /// after it closes. Exceptions are rethrown as they are to the caller.
        /// </summary>
        private void callSearchPermissaoGrupo()
        {
            try
            {
                using (Permissao_GrupoUI_Search search = new Permissao_GrupoUI_Search(txtGrupo.Text))
                {
                    var p = search.ShowDialog();
                    selPermissaoGrupo = search.selObject;
                    fillPermissaoGrupo();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void searchGrupo_Click(object sender, RoutedEventArgs e)
        {
            callSearchPermissaoGrupo();

        }
        /// <summary>
        /// Same resolution rules as the vehicle field: empty or non-numeric text gives a new
        /// Permissao_Grupo, and a numeric code is looked up. ExceptionFP goes to the status bar and
        /// other exceptions go to a message box.
        /// </summary>
        private void txtGrupo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtGrupo.Text))
                {
                    int ckintrue;
                    if (int.TryParse(txtGrupo.Text, out ckintrue))
                        selPermissaoGrupo = Permissao_GrupoBLL.get(int.Parse(txtGrupo.Text));
                    else
                        selPermissaoGrupo = new Permissao_Grupo();
                }
                else
                    selPermissaoGrupo = new Permissao_Grupo();

                fillPermissaoGrupo();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void txtGrupo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
                callSearchPermissaoGrupo();
        }

        /// <summary>
        /// Clears the form for a new employee, the same as F5.
        /// </summary>
        private void btnNovo_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void btnCapturarDigital_Click(object sender, RoutedEventArgs e) => captureDigital();
        /// <summary>
        /// Opens the fingerprint capture window for the current selObj. Only ExceptionFP is caught
        /// here.
        /// </summary>
        private void captureDigital()
        {
            try
            {
                var captureDigital = new FuncionarioCapturarDigitalUI(selObj);
                captureDigital.ShowDialog();
            }
            catch (Util.Exceptions.ExceptionFP ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void SearchCep_Click(object sender, RoutedEventArgs e) => searchEnderecoByCep();
        /// <summary>
        /// Fills the address from the postal code. The outer finally always hides the splash
        /// screen, even on the empty-code path where it was never shown.
        /// </summary>
        private void searchEnderecoByCep()
        {
            try
            {
                try
                {
                    // Only digits count, so a code made only of separators such as "-" counts as
                    // empty. In that case focus goes back to the postal code field.
                    if (txtCep.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty())
                        txtCep.focusAndSelectAll();
                    else
                    {
                        App.setSplashScreen("Buscando endereço. Aguarde...", true);
                        fillEnderecoByApi(BLL.BuscaCep.EnderecoBLL.getEnderecoByCep(txtCep.DisplayText));
                    }
                }
                catch (Exception ex)
                {
                    bStatus.Content = ex.getExceptionMessage();
                }
            }
            finally
            {
                App.hideSplashScreen();
            }
        }
        /// <summary>
        /// Copies the address parts returned by the lookup into the form. The street number and the
        /// postal code field are not changed.
        /// </summary>
        private void fillEnderecoByApi(Endereco endereco)
        {
            txtEndereco.EditValue = endereco.logradouro;
            txtComp.EditValue = endereco.complemento;
            txtBairro.EditValue = endereco.bairro;
            txtCidade.EditValue = endereco.localidade;
            txtUF.EditValue = endereco.uf;

            // A non-empty cep in the result sends focus to the number field, the next thing the
            // user has to type.
            if (endereco.cep.isNotEmpty())
                txtNum.Focus();
        }

        /// <summary>
        /// Opens the cash register registration dialog and takes its selObj. When that has Codigo
        /// 0, the code editor's EditValue is also cleared after fillCaixa.
        /// </summary>
        private void newCaixa_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (CaixaUI frmCaixa = new CaixaUI())
                {
                    frmCaixa.ShowDialog();
                    selCaixa = frmCaixa.selObj;
                    fillCaixa();
                    if (frmCaixa.selObj.Codigo.isZero())
                        txtCaixa.EditValue = string.Empty;
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Down arrow opens the function search, using the current code text as the starting
        /// filter.
        /// </summary>
        private void txtFuncionarioFuncao__Codigo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchFuncionarioFuncao(txtFuncionarioFuncao__Codigo.getStringValue());
        }
        /// <summary>
        /// Down arrow opens the sector search, using the current code text as the starting filter.
        /// </summary>
        private void txtFuncionarioSetorCodigo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchFuncionarioSetor(txtFuncionarioSetorCodigo.getStringValue());
        }

        /// <summary>
        /// Shows the work schedule code, blank when zero, with its Descricao as the label.
        /// </summary>
        private void fillFuncionarioJornadaTrabalho()
        {
            txtFuncionarioJornadaTrabalho.EditValue = selObj.JornadaTrabalho.Codigo.emptyIfZero();
            lblJornadaTrabalho.Label = selObj.JornadaTrabalho.Descricao;
        }
        /// <summary>
        /// Looks the work schedule up by the typed code each time the field loses focus, and
        /// replaces the current one on selObj.
        /// </summary>
        private void txtCodigoFuncionarioJornadaTrabalho_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                selObj.JornadaTrabalho = JornadaTrabalhoBLL.get(txtFuncionarioJornadaTrabalho.getIntValue());
                fillFuncionarioJornadaTrabalho();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void searchFuncionarioJornadaTrabalho_Click(object sender, RoutedEventArgs e) => callSearchFuncionarioJornadaTrabalho(txtFuncionarioJornadaTrabalho.getStringValue());
        /// <summary>
        /// Opens the work schedule search filtered by startFiltro and assigns its
        /// selJornadaTrabalho to selObj once it closes.
        /// </summary>
        private void callSearchFuncionarioJornadaTrabalho(string startFiltro)
        {
            try
            {
                using (JornadaTrabalhoUISearch search = new JornadaTrabalhoUISearch(startFiltro))
                {
                    search.ShowDialog();
                    selObj.JornadaTrabalho = search.selJornadaTrabalho;
                    fillFuncionarioJornadaTrabalho();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }
        /// <summary>
        /// Unlike the other lookup fields, this one reacts to the Down key on KeyUp rather than
        /// PreviewKeyDown.
        /// </summary>
        private void txtFuncionarioJornadaTrabalho_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchFuncionarioJornadaTrabalho(txtFuncionarioJornadaTrabalho.getStringValue());
        }
    }

}
