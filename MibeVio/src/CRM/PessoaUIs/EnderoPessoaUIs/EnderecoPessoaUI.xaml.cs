/*
 * Edits one address of a person in a window with two modes. The parameterless and EnderecoPessoa
 * constructors show the Salvar button: on save the form is copied into SelObject, checked with
 * isValidAdd, and the window closes with a true DialogResult. The Cli_For constructor shows Salvar
 * e Selecionar instead, which builds a new address tied to that client, validates it and saves it.
 * A CEP lookup fills the street, district, city and UF, and a city search dialog fills the city
 * and UF. Either path, and leaving the city box, refreshes the IBGE code boxes through
 * getCodigoIbge, while errors are caught and shown in bStatus.
 */
using BLL.BuscaCep;
using DevExpress.Xpf.Core;
using Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Extensions;

namespace MibeVio.CRM.PessoaUIs.EnderoPessoaUIs
{
    public partial class EnderecoPessoaUI : ThemedWindow
    {
        /// <summary>
        /// Address being edited or created, read by callers after a true DialogResult. In the
        /// Cli_For mode it stays null until callSalvarAndSelecionar builds it.
        /// </summary>
        public EnderecoPessoa SelObject { get; set; }
        /// <summary>
        /// Last city returned by the city search dialog, copied into the city and UF boxes by
        /// fillCidade.
        /// </summary>
        private Cidades selCidade = new Cidades();
        /// <summary>
        /// Owner of a new address in the Cli_For mode, whose Ide becomes Pessoa__Ide on save. In
        /// the other modes it is an empty Cli_For that nothing reads, since callSalvarAndSelecionar
        /// is reachable only when its button is visible.
        /// </summary>
        private Cli_For selCliente = new Cli_For();
        #region InstanceForm
        /// <summary>
        /// Abre o form para cadastro de um endereco
        /// </summary>
        public EnderecoPessoaUI()
        {
            SelObject = new EnderecoPessoa();
            initializeWindow();
        }
        /// <summary>
        /// Abre o form para editar um endereco selecionado na lista view
        /// </summary>
        /// <param name="endereco">endereco a ser editado</param>
        public EnderecoPessoaUI(EnderecoPessoa endereco)
        {
            SelObject = endereco;
            initializeWindow();
            // Runs after initializeWindow because the controls it fills exist only once
            // InitializeComponent has run.
            fillForm();
        }
        /// <summary>
        /// Abre o form para cadastro de um endereco e seleciona ele apos salvo
        /// </summary>
        public EnderecoPessoaUI(Cli_For cliente)
        {
            selCliente = cliente;
            // Passing false hides Salvar and shows Salvar e Selecionar, so callSalvarAndSelecionar
            // is the only save path in this mode.
            initializeWindow(false);
        }
        private void initializeWindow(bool cadastro = true)
        {
            ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            InitializeComponent();
           
            cbDescricao.ItemsSource = EnderecoPessoa.tiposPadraoEndereco();

            configButtons(cadastro);
            cbDescricao.focusAndSelectAll();
        }

        private void configButtons(bool cadastro)
        {
            // A cadastro value of true shows only Salvar, and false shows only Salvar e
            // Selecionar. The F2 and F3 shortcuts check these visibilities, so this flag also
            // decides which shortcut works.
            btnSalvar.Visibility = cadastro ? Visibility.Visible : Visibility.Collapsed;
            btnSalvarESelecionar.Visibility = cadastro ? Visibility.Collapsed : Visibility.Visible;
        }

        private void fillForm()
        {
            chkInativo.EditValue = SelObject.Inativo;
            cbDescricao.EditValue = SelObject.Descricao;
            txtCep.EditValue = SelObject.Cep;
            
            txtLogradouro.EditValue = SelObject.Logradouro;
            txtNumero.EditValue = SelObject.Numero;
            txtComplemento.EditValue = SelObject.Complemento;
            txtBairro.EditValue = SelObject.Bairro;
            txtReferencia.EditValue = SelObject.PontoReferencia;
            txtCidade.EditValue = SelObject.Cidade;
            txtUF.EditValue = SelObject.Uf;

            // The IBGE codes are not copied from SelObject here, so they are recomputed from the
            // loaded city and UF.
            getCodigoIbge();
        }
        #endregion
        #region MetodosRegras

        private void searchEnderecoByCep()
        {
            // The finally block hides the splash screen on every path, including the empty-CEP
            // branch that never showed it and a lookup that throws.
            try
            {
                // Strips everything but digits to test for an empty CEP, so input made only of
                // separators counts as empty and sends focus back to the CEP box without a lookup.
                // The raw DisplayText, separators included, is what goes to the lookup.
                if (txtCep.DisplayText.removeCaracteresExcetoOnlyNumero().isEmpty()) txtCep.focusAndSelectAll();
                else
                {
                    App.setSplashScreen("Buscando endereço. Aguarde...", true);
                    fillEnderecoByApi(EnderecoBLL.getEnderecoByCep(txtCep.DisplayText));
                }
            }
            catch (Exception e) { bStatus.Content = e.getExceptionMessage(); }
            finally { App.hideSplashScreen(); }
            
        }

        private void fillEnderecoByApi(Entity.BuscaCep.Endereco endereco)
        {
            // Overwrites the street, complement, district, city and UF with the lookup result,
            // leaving the number and reference as typed.
            txtLogradouro.EditValue = endereco.logradouro;
            txtComplemento.EditValue = endereco.complemento;
            txtBairro.EditValue = endereco.bairro;
            txtCidade.EditValue = endereco.localidade;
            txtUF.EditValue = endereco.uf;
            getCodigoIbge();
            // Focus moves to the number box only when the result carries a CEP; otherwise focus
            // stays where it was.
            if (endereco.cep.isNotEmpty()) txtNumero.Focus();
        }

        private void getCodigoIbge()
        {
            // The lookup needs both city and UF text; if either is blank, both code boxes are
            // cleared.
            if (txtCidade.DisplayText.isNotEmpty() && txtUF.DisplayText.isNotEmpty())
            {
                var cidade = BLL.CidadesBLL.get(txtUF.Text, txtCidade.Text);
                // A Cod_Cidade of zero or less counts as not found and blanks both boxes. The UF
                // code also depends on the city code, so a result with Cod_Cidade 0 leaves the UF
                // box empty whatever its Cod_UF holds.
                txtCodCidadeIbge.EditValue = cidade.Cod_Cidade.isGreaterThanZero() ?  cidade.Cod_Cidade.ToString() : string.Empty;
                txtCodUfIbge.Text = cidade.Cod_Cidade.isGreaterThanZero() ? cidade.Cod_UF.ToString() : string.Empty;
            }
            else
            {
                txtCodCidadeIbge.EditValue = string.Empty;
                txtCodUfIbge.EditValue = string.Empty;
            }
        }

        private void callSearchCidade(string filtro)
        {
            try
            {
                // The search window is disposed after use. Its selObj is copied however the dialog
                // was closed, and fillCidade writes it into the boxes and focuses the city.
                using (var cidades = new CidadesUIs.CidadesSearch(filtro))
                {
                    cidades.ShowDialog();
                    selCidade = cidades.selObj;
                    fillCidade();
                }
            }
            catch (Exception e) { bStatus.Content = e.getExceptionMessage(); }
        }

        private void fillCidade()
        {
            txtCidade.EditValue = selCidade.Cidade;
            txtUF.EditValue = selCidade.UF;
            txtCidade.focusAndSelectAll();
        }
        #endregion

        #region metodoSalvar
        private void saveForm()
        {
            try
            {
                SelObject.Ide = SelObject.Ide.genGuidIfEmpty();
                SelObject.Inativo = chkInativo.IsChecked.Value;
                // Values come from DisplayText, not EditValue, so what is stored is the text as
                // shown in each control.
                SelObject.Descricao = cbDescricao.DisplayText;
                SelObject.Logradouro = txtLogradouro.DisplayText;
                SelObject.Numero = txtNumero.DisplayText;
                SelObject.Complemento = txtComplemento.DisplayText;
                SelObject.Bairro = txtBairro.DisplayText;
                SelObject.PontoReferencia = txtReferencia.DisplayText;
                SelObject.Cidade = txtCidade.DisplayText;
                SelObject.Uf = txtUF.DisplayText;
                SelObject.Cep = txtCep.DisplayText;

                // Validation runs only after every field is set. If it throws, DialogResult stays
                // unset and the window stays open with the message in bStatus. This method itself
                // calls no save.
                BLL.EnderecoPessoaBLL.isValidAdd(SelObject);
                DialogResult = true;
            }
            catch (Exception e) { bStatus.Content = e.getExceptionMessage(); }
        }


        #endregion
        #region TrataEventos

        private void BtnSalvar_Click(object sender, RoutedEventArgs e) => saveForm();

        private void BtnSalvarESelecionar_Click(object sender, RoutedEventArgs e) => callSalvarAndSelecionar();

        private void callSalvarAndSelecionar()
        {
            try
            {
                // Always builds a fresh entity with a new Guid linked to selCliente, so this path
                // creates an address and never edits an existing SelObject.
                SelObject = new EnderecoPessoa();
                SelObject.Ide = Guid.NewGuid();
                SelObject.Pessoa__Ide = selCliente.Ide;
                SelObject.Descricao = cbDescricao.DisplayText;
                SelObject.Cep = txtCep.DisplayText;
               
                SelObject.Logradouro = txtLogradouro.DisplayText;
                SelObject.Numero = txtNumero.DisplayText;
                SelObject.Complemento = txtComplemento.DisplayText;
                SelObject.Bairro = txtBairro.DisplayText;
                SelObject.PontoReferencia = txtReferencia.DisplayText;
                SelObject.Cidade = txtCidade.DisplayText;
                SelObject.Uf = txtUF.DisplayText;
                SelObject.Inativo = chkInativo.IsChecked.Value;

                // Validation comes first, so if it throws, save is skipped and the window stays
                // open showing the error.
                BLL.EnderecoPessoaBLL.isValidSelecionar(SelObject);
                BLL.EnderecoPessoaBLL.save(SelObject);

                // A true DialogResult closes the window and tells the caller that SelObject has
                // been saved.
                DialogResult = true;
            }
            catch (Exception e) { bStatus.Content = e.getExceptionMessage(); }
        }

        private void BtnCancelar_Click(object sender, RoutedEventArgs e) => this.Close();

        private void SearchCep_Click(object sender, RoutedEventArgs e) => searchEnderecoByCep();

        private void SearchCidade_Click(object sender, RoutedEventArgs e) => callSearchCidade(txtCidade.DisplayText);

        private void TxtCidade_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // Arrow Down in the city box opens the city search, filtered by the text typed so
                // far.
                if (e.Key.Equals(Key.Down)) callSearchCidade(txtCidade.DisplayText);
            }
            catch (Exception i) { bStatus.Content = i.getExceptionMessage(); }
        }

        private void TxtCidade_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the city box refreshes the IBGE codes for the current city and UF.
            try { getCodigoIbge(); }
            catch (Exception e2) { bStatus.Content = e2.getExceptionMessage(); }
        }

        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 and F3 act only when their button is visible in this mode. F9 runs the CEP
            // lookup, and Escape closes without a DialogResult.
            if (e.Key.Equals(Key.F2) && btnSalvar.Visibility.Equals(Visibility.Visible)) saveForm();
            else if (e.Key.Equals(Key.F3) && btnSalvarESelecionar.Visibility.Equals(Visibility.Visible)) callSalvarAndSelecionar();
            else if (e.Key.Equals(Key.F9)) searchEnderecoByCep();
            else if (e.Key.Equals(Key.Escape)) this.Close();
        }
        #endregion
    }

}
