/*
 * A modal window for adding or editing one partner (sócio) of a branch, including the optional
 * attorney (procurador) data. The constructors check the license, bridge mode and the open-screen
 * permission and log the access, then reset the form or load an existing FilialSocio into the
 * controls. Two helpers keep the attorney fields consistent with the person/company choice and the
 * IE type, and they run whenever those combos change. Saving copies every control back into
 * filialSocio and passes it with the branch to FilialSocioBLL, which returns the updated branch.
 * The partner's person record comes from a code lookup, a search dialog or a new-customer dialog,
 * and the attorney document can be checked against Receita or a state Sintegra site.
 */
using DevExpress.Xpf.Core;
using Util.Extensions;
using System;
using System.Windows;
using System.Windows.Input;
using Util.CustomClasses;
using BLL;
using BLL.ReceitaWs;
using Entity.Enumerators;
using Entity;
using Entity.Configs;
using static Entity.Extensions;
using System.Windows.Controls;
using MibeVio.CRM;
using MibeVio.Estoque;

namespace MibeVio.Configuracoes.FilialUIs
{
    public partial class FilialSocioUI : ThemedWindow, IDisposable
    {
        public void Dispose()
        {

        }

        /// <summary>
        /// Branch that owns the partner; saveForm replaces it with the branch returned by
        /// FilialSocioBLL after each successful save.
        /// </summary>
        private Entity.Filial filial = new Entity.Filial();

        /// <summary>
        /// Partner being edited, shared by every method here; clearForm swaps it for a fresh
        /// instance, so any reference held before a reset no longer matches the form.
        /// </summary>
        private Entity.FilialSocio filialSocio = new Entity.FilialSocio();
        /// <summary>
        /// Constructor for a new partner: the branch is stored and the form starts from clearForm's
        /// defaults.
        /// </summary>
        public FilialSocioUI(Entity.Filial filial)
        {
            this.filial = filial;

            initializeWindow();
            clearForm();
        }

        /// <summary>
        /// Constructor for editing: initializeWindow runs clearForm, which replaces filialSocio, so
        /// the partner must be assigned after it and before fillForm or the passed record would be
        /// lost.
        /// </summary>
        public FilialSocioUI(Entity.Filial filial, Entity.FilialSocio filialSocio)
        {
            initializeWindow();

            this.filial = filial;
            this.filialSocio = filialSocio;

            fillForm();
        }

        /// <summary>
        /// Builds the XAML controls and runs the access checks before anything else; any of these
        /// calls failing throws out of the constructor, so the window is never shown.
        /// </summary>
        private void initializeWindow()
        {
            InitializeComponent();

            App.valCurrentUserActive(Entity.Keys.TIPO_SERIAL.MIBEVIO);
            CommonBLL.verifBlockedByModoBridge();
            CommonBLL.valPermissao(Tela.FilialSocio, Tipo.ABRIR_TELA);
            LogBLL.save(Tipo.ABRIR_TELA, Tela.FilialSocio.logAcessou(), Tela.FilialSocio);

            // The partner-type combo is filled from the TipoDeSocio enum before clearForm selects
            // PF by its integer value, so the items must exist first.
            cbxTipoSocio.Items.AddRange(Util.Enum<FilialSocio.TipoDeSocio>.toItemCombobox.ToArray());
            clearForm();
        }


        /// <summary>
        /// Loads filialSocio into the controls; a partner without an Ide is treated as unsaved and
        /// leaves the cleared form untouched.
        /// </summary>
        private void fillForm()
        {
            if (filialSocio.Ide.isEmpty())
                return;

            fillSocio();

            cbxTipoSocio.SelectedIndex = filialSocio.TipoSocio.toInt();
            txtPercentualCapital.EditValue = filialSocio.PercentualCapital;
            txtValorCapital.EditValue = filialSocio.ValorCapital;
            txtValorProLabore.EditValue = filialSocio.ValorProLabore;
            txtEntrada.EditValue = filialSocio.Entrada.toDateTimeOrNull();
            txtExclusao.EditValue = filialSocio.Exclusao.toDateTimeOrNull();
            chkAdmistrador.IsChecked = filialSocio.Administrador;
            chkResponsável.IsChecked = filialSocio.ResponsavelCnpj;
            txtProcuradorNome.EditValue = filialSocio.ProcuradorNome;

            // The person/company helper clears the CPF/CNPJ and resets the IE type, so those two
            // values are written only after it runs.
            cbxProcuradorFisicaJuridica.SelectedIndex = filialSocio.ProcuradorFisicaJuridica;
            mudarTextodosLabelsDePessoaFisicaOuJuridica();

            txtProcuradorCNPJ.EditValue = filialSocio.ProcuradorCpfCnpj;
            cbxProcuradorTipo_IE.selectIndexFromStringValue(filialSocio.ProcuradorTipoIe);
            // The visibility helper clears the inscription field, which is why the RG/IE and its
            // details are filled after this call.
            mudarVisibilidadeDoLabelSeForJuridica();

            txtProcuradorInscricao.EditValue = filialSocio.ProcuradorRgIe;
            txtProcuradorRgOrgaoExpeditor.EditValue = filialSocio.ProcuradorRgOrgaoExpeditor;
            txtProcuradorRgUfExpeditor.EditValue = filialSocio.ProcuradorRgUfExpeditor;
            txtProcuradorRgEmissao.EditValue = filialSocio.ProcuradorRgEmissao.toDateTimeOrNull();
        }
        /// <summary>
        /// Switches the attorney section between person and company; a missing selection is
        /// replaced by an empty ItemCombobox instead of dereferencing null.
        /// </summary>
        private void mudarTextodosLabelsDePessoaFisicaOuJuridica()
        {
            // Person ("F"): CPF mask, RG label, RG details shown, IE type forced to Isento and its
            // picker and the Sefaz button hidden. Otherwise: CNPJ mask, IE label, RG details
            // hidden, IE type set to Não Contribuinte and Sefaz lookup available.
            if ((cbxProcuradorFisicaJuridica.SelectedItem as ItemCombobox ?? new ItemCombobox()).Value.Equals("F"))
            {
                lblCNPJ.Label = "CPF";
                lblProcuradorRG.Label = "RG";

                txtProcuradorInscricao.IsEnabled = true;
                // Any change of type wipes the typed document, since a CPF does not fit the CNPJ
                // mask and the reverse.
                txtProcuradorCNPJ.EditValue = string.Empty;
                txtProcuradorCNPJ.Mask = "###.###.###-##";

                cbxProcuradorTipo_IE.selectIndexFromStringValue(Cli_For.TIPO_IE.Isento.toStringDescription());
                lblProcuradorTipo_IE.Visibility = Visibility.Collapsed;
                btnProcuradorSearchInfoSefaz.Visibility = Visibility.Collapsed;
                grpProcuradorRgDetalhe.Visibility = Visibility.Visible;
            }
            else
            {
                lblCNPJ.Label = "CNPJ";
                lblProcuradorRG.Label = "IE";

                txtProcuradorCNPJ.EditValue = string.Empty;
                txtProcuradorCNPJ.Mask = "##.###.###/####-##";

                cbxProcuradorTipo_IE.selectIndexFromStringValue(Cli_For.TIPO_IE.Não_Contribuinte.toStringDescription());
                lblProcuradorTipo_IE.Visibility = Visibility.Visible;
                btnProcuradorSearchInfoSefaz.Visibility = Visibility.Visible;
                grpProcuradorRgDetalhe.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Raised on every selection change, including the ones made from code in fillForm and
        /// clearForm.
        /// </summary>
        private void cbFisica_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            mudarTextodosLabelsDePessoaFisicaOuJuridica();
        }

        private void mudarVisibilidadeDoLabelSeForJuridica()
        {
            try
            {
                txtProcuradorInscricao.EditValue = string.Empty;

                // The IE/RG field is shown for a person (física), and for a company (jurídica)
                // whose Tipo IE is Contribuinte, as in the customer window. In every other
                // combination it is collapsed, and the inscription is always cleared before this
                // check.
                if (cbxProcuradorFisicaJuridica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()) || (cbxProcuradorFisicaJuridica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.JURIDICA.toStringDescription()) && cbxProcuradorTipo_IE.getStringValue().Equals(Cli_For.TIPO_IE.CONTRIBUINTE.toStringDescription())))
                    lblProcuradorRG.Visibility = Visibility.Visible;
                else
                    lblProcuradorRG.Visibility = Visibility.Collapsed;

            }
            catch (Exception ex)
            {
                // Failures here are shown in the status bar with the full exception chain instead
                // of propagating to the combo event.
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        private void cbxProcuradorTipo_IE_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            mudarVisibilidadeDoLabelSeForJuridica();
        }

        /// <summary>
        /// Copies every control into filialSocio and hands it to FilialSocioBLL; on any exception
        /// the message goes to the status bar and the window stays open, since Close is only
        /// reached after a successful save.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {
                // A new partner gets a GUID on its first save; an edited partner keeps its Ide,
                // and a second save without clearing reuses the same one.
                filialSocio.Ide = filialSocio.Ide.genGuidIfEmpty();
                filialSocio.TipoSocio = cbxTipoSocio.getIntValue();
                filialSocio.PercentualCapital = txtPercentualCapital.getDecimalValue();
                filialSocio.ValorCapital = txtValorCapital.getDecimalValue();
                filialSocio.ValorProLabore = txtValorProLabore.getDecimalValue();
                filialSocio.Entrada = txtEntrada.getDateTimeValue();
                filialSocio.Exclusao = txtExclusao.getDateTimeValue();
                filialSocio.Administrador = chkAdmistrador.IsChecked.Value;
                filialSocio.ResponsavelCnpj = chkResponsável.IsChecked.Value;
                filialSocio.ProcuradorNome = txtProcuradorNome.getStringValue();
                // The person/company choice is stored as the combo index, matching how fillForm
                // restores it.
                filialSocio.ProcuradorFisicaJuridica = cbxProcuradorFisicaJuridica.SelectedIndex;
                filialSocio.ProcuradorCpfCnpj = txtProcuradorCNPJ.getStringValue();
                filialSocio.ProcuradorTipoIe = cbxProcuradorTipo_IE.getStringValue();
                filialSocio.ProcuradorRgIe = txtProcuradorInscricao.getStringValue();
                filialSocio.ProcuradorRgOrgaoExpeditor = txtProcuradorRgOrgaoExpeditor.getStringValue();
                filialSocio.ProcuradorRgUfExpeditor = txtProcuradorRgUfExpeditor.getStringValue();
                filialSocio.ProcuradorRgEmissao = txtProcuradorRgEmissao.getDateTimeValue();
                filial = FilialSocioBLL.validaAndAddSocioFilial(filial, filialSocio);

                // Reached only if validation and the add did not throw.
                bStatus.Content = "Salvo com sucesso!";

                if (close)
                    this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void saveFormAndClose()
        {
            saveForm(true);
        }

        /// <summary>
        /// Starts a new partner: filialSocio is replaced and the controls return to defaults
        /// (partner type PF, person/company empty, IE type Não Contribuinte).
        /// </summary>
        private void clearForm()
        {
            try
            {
                filialSocio = new FilialSocio();

                txtSocio.EditValue = string.Empty;
                cbxTipoSocio.SelectedIndex = Entity.FilialSocio.TipoDeSocio.PF.toInt();
                txtPercentualCapital.EditValue = string.Empty;
                txtValorCapital.EditValue = string.Empty;
                txtValorProLabore.EditValue = string.Empty;
                txtEntrada.EditValue = string.Empty;
                txtExclusao.EditValue = string.Empty;
                chkAdmistrador.IsChecked = false;
                chkResponsável.IsChecked = false;
                txtProcuradorNome.EditValue = string.Empty;
                cbxProcuradorFisicaJuridica.SelectedIndex = Cli_For.FISICA_JURIDICA.VAZIO.toInt();
                txtProcuradorCNPJ.EditValue = string.Empty;
                cbxProcuradorTipo_IE.selectIndexFromStringValue(Cli_For.TIPO_IE.Não_Contribuinte.toStringDescription());
                txtProcuradorInscricao.EditValue = string.Empty;
                txtProcuradorRgOrgaoExpeditor.EditValue = string.Empty;
                txtProcuradorRgUfExpeditor.EditValue = string.Empty;
                txtProcuradorRgEmissao.EditValue = string.Empty;

                // Both helpers are rerun so labels, masks and visibility match the default
                // selections just set.
                mudarTextodosLabelsDePessoaFisicaOuJuridica();
                mudarVisibilidadeDoLabelSeForJuridica();
                txtSocio.focusAndSelectAll();
            }

            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Shortcuts: F2 saves and closes, F3 saves and stays open, F5 clears for a new partner,
        /// Escape closes without saving.
        /// </summary>
        private void ThemedWindow_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key.Equals(Key.F2))
                    saveFormAndClose();

                else if (e.Key.Equals(Key.F3))
                    saveForm(false);

                else if (e.Key.Equals(Key.F5))
                    clearForm();

                else if (e.Key.Equals(Key.Escape))
                    this.Close();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void biNovo_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clearForm();
        }

        private void biSalvarContinue_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveForm(false);
        }

        private void biSalvar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            saveFormAndClose();
        }

        /// <summary>
        /// Shows the selected person's code (blank when it is zero) and name; filialSocio.Pessoa is
        /// read directly, so it is expected to be set.
        /// </summary>
        private void fillSocio()
        {
            txtSocio.EditValue = filialSocio.Pessoa.Codigo.emptyIfZero();
            lblSocio__Nome.Label = filialSocio.Pessoa.Nome;
        }

        /// <summary>
        /// Opens a modal customer search seeded with the typed text, then assigns whatever
        /// selectedObject holds once the dialog closes and refreshes the fields.
        /// </summary>
        private void callSearchSocio(string start_filtro)
        {
            try
            {
                using (Cliente_SearchUI ui = new Cliente_SearchUI(start_filtro, Cli_For.TIPO.CLIENTE, Cli_For_Search_Config.WINDOWS_CLI_FOR_SEARCH.PESSOA))
                {
                    ui.ShowDialog();

                    filialSocio.Pessoa = ui.selectedObject;
                    fillSocio();
                }
            }

            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void searchSocio_Click(object sender, RoutedEventArgs e)
        {
            callSearchSocio(txtSocio.getStringValue());
        }

        /// <summary>
        /// Leaving the code field reloads the person by the typed number through Cli_ForBLL; lookup
        /// errors are reported in the status bar.
        /// </summary>
        private void txtSocio_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                filialSocio.Pessoa = Cli_ForBLL.get(txtSocio.getLongValue());
                fillSocio();
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Down arrow in the code field opens the search instead of moving the cursor.
        /// </summary>
        private void txtSocio_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Down))
                callSearchSocio(txtSocio.getStringValue());
        }

        /// <summary>
        /// Checks the partner's person record (not the attorney's text) for a duplicate or invalid
        /// CPF/CNPJ and only reports the result.
        /// </summary>
        private void txtCNPJ_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                Cli_ForBLL.validCpfCnpjRepetidoAndValido(filialSocio.Pessoa, true);
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void BtnSearchInfoReceita_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteCnpjReceita();
        }

        /// <summary>
        /// Empty document digits just move focus to the field.
        /// </summary>
        private void searchInformacaoClienteCnpjReceita()
        {
            try
            {
                if (txtProcuradorCNPJ.getStringValue().removeCaracteresExcetoOnlyNumero().isEmpty())
                    txtProcuradorCNPJ.Focus();

                else
                {
                    // For a person, the digits-only CPF is copied to the clipboard and the public
                    // CPF status page is opened in the default browser for manual lookup.
                    if (cbxProcuradorFisicaJuridica.getStringValue().Equals(Cli_For.FISICA_JURIDICA.FISICA.toStringDescription()))
                    {
                        Clipboard.SetDataObject(txtProcuradorCNPJ.getStringValue().removeCaracteresExcetoOnlyNumero());
                        System.Diagnostics.Process.Start(@"https://servicos.receita.fazenda.gov.br/Servicos/CPF/ConsultaSituacao/ConsultaPublica.asp");
                    }
                    else
                    {
                        // For a company, a splash screen covers the ReceitaWs lookup, and name and
                        // inscription are filled from the result.
                        DXSplashScreen.Show<SplashScreen_View>(WindowStartupLocation.CenterScreen);
                        fillFormDadosReceita(ReceitaWsBLL.getDadosCliente(txtProcuradorCNPJ.getStringValue()));

                        if (DXSplashScreen.IsActive)
                            DXSplashScreen.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The splash is closed here too, so a failed lookup does not leave it on screen.
                if (DXSplashScreen.IsActive)
                    DXSplashScreen.Close();

                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Only non-empty values from the lookup overwrite the form; blank ones keep what the user
        /// typed.
        /// </summary>
        private void fillFormDadosReceita(Cli_For obj)
        {
            if (obj.Nome.isNotEmpty())
                this.txtProcuradorNome.EditValue = obj.Nome;

            if (obj.Inscricao.isNotEmpty())
                this.txtProcuradorInscricao.EditValue = obj.Inscricao;
        }

        private void BtnSearchInfoSefaz_Click(object sender, RoutedEventArgs e)
        {
            searchInformacaoClienteIeSefaz();
        }

        /// <summary>
        /// Validates the document and UF with ReceitaWsBLL before anything is opened; a failed
        /// check throws and stops here.
        /// </summary>
        private void searchInformacaoClienteIeSefaz()
        {
            try
            {
                ReceitaWsBLL.isValidInformacaoIeSintegra(txtProcuradorCNPJ.getStringValue(), txtProcuradorRgUfExpeditor.getStringValue());

                Clipboard.SetDataObject(txtProcuradorCNPJ.getStringValue().removeCaracteresExcetoOnlyNumero());
                // The UF text is parsed as a SintegraUrl member name and that member's description
                // is opened; Enum.Parse is case-sensitive here and throws for an unknown or empty
                // UF, which ends in the status bar.
                System.Diagnostics.Process.Start(((Enum)Enum.Parse(typeof(SintegraUrl), txtProcuradorRgUfExpeditor.getStringValue())).toStringDescription());
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getCompleteExceptionMessage();
            }
        }

        /// <summary>
        /// Registers a new customer in a modal ClienteUI and takes its selectedObject as the
        /// partner's person.
        /// </summary>
        private void newSocio_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (ClienteUI ui = new ClienteUI())
                {
                    ui.ShowDialog();
                    filialSocio.Pessoa = ui.selectedObject;
                    fillSocio();
                }
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

    }
}
