/*
 * Loads the client/supplier settings record into checkboxes, editors and a combo, and writes the
 * control values back into that same object and saves it on confirm. The constructor applies the
 * user's theme, checks load permission and logs access, all before fillForm reads any data. The
 * configTela field is shared between the two steps: fillForm replaces it with the stored record
 * and saveForm changes that instance in place, so any property without a control keeps its loaded
 * value. Saving is triggered by the confirm button or F2, while Escape and the cancel button close
 * the window without saving.
 */
using BLL;
using Entity;
using Util.Extensions;

using DevExpress.Xpf.WindowsUI;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Entity.Configs;


namespace MibeVio.CRM
{
    public partial class ClienteUI_Config : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Starts as a new instance so the field is never null; fillForm replaces it with the
        /// stored record.
        /// </summary>
        CliForConfig configTela = new CliForConfig();

        public ClienteUI_Config()
        {
            // The theme is set on the window before InitializeComponent builds its controls.
            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this, Login.get.User.getTheme());
            
            InitializeComponent();

            BLL.CommonBLL.valPermissao(Tela.CliForConfig, Tipo.Carregar);
            BLL.LogBLL.save(Tipo.Carregar, Tela.CliForConfig.logAcessou(), Tela.CliForConfig);

            fillForm();
        }

        private void fillForm()
        {
            configTela = BLL.Configs.CliForConfigBLL.get();

            chkObrigatorioFantasia.IsChecked = configTela.ObrigatorioFantasia;
            chkObrigatorioEnderecoAndNumero.IsChecked = configTela.ObrigatorioEnderecoAndNumero;
            chkObrigatorioBairro.IsChecked = configTela.ObrigatorioBairro;
            chkObrigatorioCidade.IsChecked = configTela.ObrigatorioCidade;
            chkObrigatorioUf.IsChecked = configTela.ObrigatorioUf;
            chkObrigatorioCep.IsChecked = configTela.ObrigatorioCep;
            chkObrigatorioCpfOrCnpj.IsChecked = configTela.ObrigatorioCpfOrCnpj;
            // The checkbox named chkObrigatorioRg is bound to ObrigatorioInscricao, and saveForm
            // writes it back to the same property.
            chkObrigatorioRg.IsChecked = configTela.ObrigatorioInscricao;
            chkObrigatorioTelefone.IsChecked = configTela.ObrigatorioTelefone;
            chkObrigatorioEmail.IsChecked = configTela.ObrigatorioEmail;
            chkObrigatorioNascimento.IsChecked = configTela.ObrigatorioNascimento;

            chkObrigatorioCelular.IsChecked = configTela.ObrigatorioCelular;
            chkObrigatorioDiaBase.IsChecked = configTela.ObrigatorioDiaBase;
            chkObrigatorioLimiteCredito.IsChecked = configTela.ObrigatorioLimiteCredito;

            // EditValue takes the stored numbers directly, but saveForm reads them back from Text
            // through toInt.
            txtValidadeConsultaSpc.EditValue = configTela.ValidadeConsultaSpc;
            txtPercentualSalario.EditValue = configTela.PercentualSalario;
            chkObrigatorioInformacoesSpc.IsChecked = configTela.ObrigatorioInformacoesSpc;

            chkReceituario.IsChecked = configTela.HabilitarReceituario;

            // The combo is selected by matching the stored string, and saveForm stores
            // getStringValue, so the value round-trips as a string.
            cbeFisicaJuridica.selectIndexFromStringValue(configTela.PadraoFisicaJuridica);

            chkPermiteCnpjRepetido.IsChecked = configTela.PermiteCnpjRepetido;

            chkReceituarioHabilitarPreenchimentoAutomatico.IsChecked = configTela.ReceituarioHabilitarPreenchimentoAutomatico;

            chkBloquearGeradorCodigo.IsChecked = configTela.BloquearGeradorCodigo;
        }

        private void saveForm()
        {
            try
            {
                // IsChecked is a nullable bool, so this cast throws if a checkbox is in the null
                // state; the exception goes to the catch below and nothing is saved.
                configTela.ObrigatorioFantasia = (bool)chkObrigatorioFantasia.IsChecked;
                configTela.ObrigatorioEnderecoAndNumero = (bool)chkObrigatorioEnderecoAndNumero.IsChecked;
                configTela.ObrigatorioBairro = (bool)chkObrigatorioBairro.IsChecked;
                configTela.ObrigatorioCidade = (bool)chkObrigatorioCidade.IsChecked;
                configTela.ObrigatorioUf = (bool)chkObrigatorioUf.IsChecked;
                configTela.ObrigatorioCep = (bool)chkObrigatorioCep.IsChecked;
                configTela.ObrigatorioCpfOrCnpj = (bool)chkObrigatorioCpfOrCnpj.IsChecked;
                configTela.ObrigatorioInscricao = (bool)chkObrigatorioRg.IsChecked;
                configTela.ObrigatorioTelefone = (bool)chkObrigatorioTelefone.IsChecked;
                configTela.ObrigatorioEmail = (bool)chkObrigatorioEmail.IsChecked;
                configTela.ObrigatorioNascimento = (bool)chkObrigatorioNascimento.IsChecked;

                configTela.ObrigatorioCelular = (bool)chkObrigatorioCelular.IsChecked;

                configTela.ObrigatorioDiaBase = (bool)chkObrigatorioDiaBase.IsChecked;
                configTela.ObrigatorioLimiteCredito = (bool)chkObrigatorioLimiteCredito.IsChecked;

                // Text is parsed, so the saved number comes from what the editor displays, not
                // from EditValue.
                configTela.ValidadeConsultaSpc = txtValidadeConsultaSpc.Text.toInt();
                configTela.ObrigatorioInformacoesSpc = (bool)chkObrigatorioInformacoesSpc.IsChecked;
                configTela.PercentualSalario = txtPercentualSalario.Text.toInt();
                configTela.ObrigatorioInformacoesSpc = (bool)chkObrigatorioInformacoesSpc.IsChecked;

                configTela.HabilitarReceituario = (bool)chkReceituario.IsChecked;

                configTela.PadraoFisicaJuridica = cbeFisicaJuridica.getStringValue();

                configTela.PermiteCnpjRepetido = (bool)chkPermiteCnpjRepetido.IsChecked;

                 configTela.ReceituarioHabilitarPreenchimentoAutomatico = (bool)chkReceituarioHabilitarPreenchimentoAutomatico.IsChecked;

                configTela.BloquearGeradorCodigo = (bool)chkBloquearGeradorCodigo.IsChecked;

                // Persisting happens only after every field has been copied, so an exception in
                // any earlier assignment skips the save and keeps the window open.
                BLL.Configs.CliForConfigBLL.save(configTela);

                // The window closes only after a successful save; the message tells the user to
                // reopen the screen for the settings to take effect.
                MessageBox.Show("Para que as configurações sejam aplicadas feche e abra a tela novamente");
                this.Close();
            }
            catch (Exception ex)
            {
                // Errors go to the status bar instead of a dialog, and the window stays open so
                // the user can correct the input.
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            saveForm();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DXWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 acts as the keyboard shortcut for confirm and Escape for cancel, matching the two
            // buttons.
            if (e.Key.Equals(Key.F2)) saveForm();
            else if (e.Key.Equals(Key.Escape)) this.Close();
        }
    }
}
