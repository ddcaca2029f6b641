/*
 * Dialog that collects the customer's CPF or CNPJ for a quick sale, and optionally a plate,
 * mileage and note, before the sale is finished. On confirm, the plate, mileage and note are
 * merged into the Movimento's observation. The document is then looked up among DIVERSOS
 * customers; if it is not found, a new consumer record is created and saved. The result is left in
 * selObject for the caller. F2 or the new-customer button opens the customer search instead.
 * Errors are shown through the owning Venda_RapidaUI, and closing is blocked when the permission
 * check for a sale without a customer throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Util;
using Entity;
using BLL;
using MibeVio;
using MibeVio.CRM;
using Util.Extensions;
using Util.Exceptions;
using Entity.Configs;
using DevExpress.Xpf.Grid;
using static BLL.CommonBLL;
using System.Windows.Interop;
using System.Windows.Threading;
using static Entity.Cli_For;
using static Entity.Configs.Cli_For_Search_Config;

namespace PDV {
    /// <summary>
    /// Interaction logic for Venda_Rapida_SolicitaCPFUI.xaml
    /// </summary>
    public partial class Venda_Rapida_SolicitaCPFUI {
        Venda_RapidaUI vendaRapidaUI;
        private Movimento selMovimento;
        public Cli_For selObject = new Cli_For();
        /// <summary>
        /// Makes DXWindow_KeyUp ignore the first key release after construction; it is set again
        /// when a close goes through.
        /// </summary>
        private Boolean skipKeyInitializeWindow = true;
        /// <summary>
        /// Set when confirmForm fails; the next confirm then only clears it and resets selObject
        /// instead of trying again.
        /// </summary>
        private Boolean flagErro = false;
        private CliForConfig configTela = new CliForConfig();

        public Venda_Rapida_SolicitaCPFUI(Venda_RapidaUI vendaRapidaUI, Movimento mov) {
            this.skipKeyInitializeWindow = true;
            this.InitializeComponent();
            this.vendaRapidaUI = vendaRapidaUI;
            this.selMovimento = mov;
            this.rdbFisica.IsChecked = true;
            // The base height of 210 grows by 150 per optional section, so enabling both vehicle
            // data and note gives 510.
            this.Height = 210;
            if (Login.get.PDV.Solicita_Dados_Condutor_E_Veiculo) {
                this.Height += 150;
                this.layGroupPlacaAndKM.Visibility = Visibility.Visible;
            }
            if (Login.get.PDV.SolicitarObservacao) {
                this.Height += 150;
                this.txtObservacao.Visibility = Visibility.Visible;
                // The note field starts from the movement's current observation, so the existing
                // text can be edited.
                this.txtObservacao.EditValue = mov.Observacao;
            }
            if (!Login.get.PDV.Solicita_Dados_Condutor_E_Veiculo && !Login.get.PDV.SolicitarObservacao)
                this.Title = "Informar CPF/CNPJ";
            // Focus is set at ContextIdle priority, after pending layout work; the plate field
            // comes first when vehicle data is asked for.
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.ContextIdle,
                new Action(delegate () {
                    if (Login.get.PDV.Solicita_Dados_Condutor_E_Veiculo)
                        this.txtPlaca.Focus();
                    else
                        this.txtCPF.Focus();
                })
            );
        }
        /// <summary>
        /// Chama tela de clientes
        /// </summary>
        private void btnNewCli_For_Click(object sender, RoutedEventArgs e) {
            try {
                this.calladdCliente();
            } catch(Exception ex) {
                this.vendaRapidaUI.mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Warning, true);
                this.txtCPF.Focus();
            }
        }
        private void rdbFisica_Checked(object sender, RoutedEventArgs e) {
            // The old mask is removed first so the value can be rewritten through filterChar
            // before the new mask applies.
            this.removeMaskCPF();
            this.txtCPF.Mask = "###.###.###-##";
            this.txtCPF.MaskType = DevExpress.Xpf.Editors.MaskType.Simple;
            this.txtCPF.Focus();
        }
        private void rdbJuridica_Checked(object sender, RoutedEventArgs e) {
            this.removeMaskCPF();
            this.txtCPF.Mask = "##.###.###/####-##";
            this.txtCPF.MaskType = DevExpress.Xpf.Editors.MaskType.Simple;
            this.txtCPF.Focus();
        }
        private void removeMaskCPF() {
            this.txtCPF.MaskType = DevExpress.Xpf.Editors.MaskType.None;
            this.txtCPF.Mask = String.Empty;
            this.txtCPF.EditValue = this.txtCPF.DisplayText.filterChar();
        }
        private void txtObservacao_KeyUp(object sender, KeyEventArgs e) {
            try {
                if (e.Key.Equals(Key.Enter))
                    this.confirmForm();
            } catch (Exception ex) {
                this.vendaRapidaUI.mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Warning, true);
                this.txtObservacao.Focus();
            }
        }
        /// <summary>
        /// Builds the observation from non-empty parts, each ending in " -". For plate "ABC1234",
        /// km "100" and no note this gives "PLACA: ABC1234 -KM: 100 -", which is passed to
        /// formatMaxLenght with its length minus 2, the size of that final " -".
        /// </summary>
        private void criarObservacao(string placa, string km, string obs) {
            string stPlaca = placa.isEmpty() ? string.Empty : "PLACA: " + placa + " -";
            string stKm = km.isEmpty() ? string.Empty : "KM: " + km + " -";
            // A note already starting with "Obs: " is not prefixed again.
            string stObs = obs.isEmpty() ? string.Empty 
                : (obs.StartsWith("Obs: ")) ? obs + " -" : "Obs: " + obs + " -";

            string stObservacao = stPlaca + stKm + stObs;

            // When all three parts are empty, the movement's observation is left unchanged.
            if (stObservacao.isNotEmpty())
                selMovimento.Observacao = stObservacao.formatMaxLenght(stObservacao.Length - 2) ?? "";        
        }
        private void confirmForm() {
            try {
                // After a failed attempt, this call only clears the flag and resets selObject to
                // an empty customer, leaving the window open; the following confirm runs normally.
                if (this.flagErro) {
                    this.flagErro = false;
                    this.selObject = new Cli_For();
                    return;
                }
                var placa = string.Empty;
                var km = string.Empty;
                var observacao = string.Empty;
                var cpfOrCnpj = string.Empty;
                if (Login.get.PDV.Solicita_Dados_Condutor_E_Veiculo || Login.get.PDV.SolicitarObservacao) {
                    placa = this.txtPlaca.Text;
                    km = this.txtKM.Text;
                    observacao = this.txtObservacao.Text;
                    this.criarObservacao(placa, km, observacao);
                }
                cpfOrCnpj = this.txtCPF.Text;
                // An empty document closes the dialog with DialogResult true and no customer;
                // DXWindow_Closing then applies the permission check.
                if(cpfOrCnpj.isEmpty()) {
                    this.DialogResult = true;
                    return;
                }
                // Looks up the document among DIVERSOS customers; a result with an empty Ide means
                // not found.
                selObject = Cli_ForBLL.getByCpfOrCnpj(cpfOrCnpj, TIPO.DIVERSOS.toStringDescription());
                if (selObject.Ide.isEmpty()) {
                    this.selObject.CNPJ = cpfOrCnpj;
                    // The document is validated on the lookup result before a new record is built,
                    // and a failure throws before the save.
                    Cli_ForBLL.validCpfCnpjRepetidoAndValido(this.selObject, true);
                    // The new consumer record takes the next code, the person type from the radio
                    // buttons, the branch's UF, and the name "Consumidor - " plus the document.
                    this.selObject = new Cli_For() {
                        Codigo = Cli_ForBLL.nextCodigo(),
                        FisicaJuridica = (this.rdbJuridica.IsChecked.Equals(true)) 
                                            ? FISICA_JURIDICA.JURIDICA.toStringDescription() 
                                            : FISICA_JURIDICA.FISICA.toStringDescription(),
                        Tipo = TIPO.DIVERSOS.toStringDescription(),
                        Nome = "Consumidor - " + cpfOrCnpj,
                        CNPJ = cpfOrCnpj,
                        UF = Login.get.Filial.UF
                    };
                    Cli_ForBLL.saveWithValidPermission(this.selObject, Entity.Cli_For.VALIDACAO_CADASTRO_CLIENTE.SEMPRE);
                }
                this.DialogResult = true;
            } catch(Exception) {
                // Each caller catches the rethrown error, shows the message and keeps the window
                // open.
                this.flagErro = true;
                throw;
            }
        }
        /// <summary>
        /// Efetua o addCliente.
        /// </summary>
        private void calladdCliente() {
            try {
                // Uses DisplayText here, whereas confirmForm reads Text.
                var cpfOrCnpj = this.txtCPF.DisplayText;
                selObject = Cli_ForBLL.getByCpfOrCnpj(cpfOrCnpj, TIPO.DIVERSOS.toStringDescription());
                // The search window opens only when no customer exists, pre-filled with the
                // document, UF and person type; an existing customer closes the dialog at once.
                if (selObject.Ide.isEmpty()) {
                    this.selObject = new Cli_For() {
                        CNPJ = this.txtCPF.DisplayText,
                        UF = Login.get.Filial.UF,
                        FisicaJuridica = (this.rdbJuridica.IsChecked.Equals(true))
                                            ? FISICA_JURIDICA.JURIDICA.toStringDescription()
                                            : FISICA_JURIDICA.FISICA.toStringDescription()
                    };
                    var cliSearch = new MibeVio.CRM.Cliente_SearchUI(selObject, this.selMovimento, true, true, TIPO.DIVERSOS, WINDOWS_CLI_FOR_SEARCH.VENDA_RAPIDA, false) {
                        Owner = this
                    };
                    // Only a true result takes the customer chosen in the search window and closes
                    // this dialog; otherwise selObject keeps the pre-filled record.
                    bool retUI = (bool)cliSearch.ShowDialog();
                    if (retUI) {
                        this.selObject = (Cli_For)cliSearch.selectedObject;
                        DialogResult = true;
                    }
                } else 
                    DialogResult = true;
            } catch(Exception) {
                // On failure, selObject falls back to the movement's current customer before the
                // error reaches the caller.
                this.selObject = this.selMovimento.Cli_For;
                throw;
            }
        }
        private void DXWindow_KeyUp(object sender, KeyEventArgs e) {
            try {
                if(skipKeyInitializeWindow) {
                    skipKeyInitializeWindow = false;
                    return;
                }
                // F2 runs calladdCliente directly; an error from any key is shown as a warning and
                // focus returns to the CPF field.
                if(e.Key.Equals(Key.Escape))
                    this.Close();
                else if(e.Key.Equals(Key.F2))
                    this.calladdCliente();
                else if(e.Key.Equals(Key.F5))
                    this.rdbFisica.IsChecked = true;
                else if(e.Key.Equals(Key.F6))
                    this.rdbJuridica.IsChecked = true;
            } catch (Exception ex) {
                this.vendaRapidaUI.mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Warning, true);
                this.txtCPF.Focus();
            }
        }
        private void DXWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            try {
                // Closing without a customer Ide runs the permission check; if the check throws,
                // the close is cancelled and the message is shown in the status bar.
                if (this.selObject.Ide.isEmpty()) 
                    CommonBLL.valPermissaoNegativa(Tela.NaoPermiteFinalizarVendaSemCpfCnpj, Tipo.PDV);
                skipKeyInitializeWindow = true;
            } catch (Exception ex) {
                e.Cancel = true;
                this.bStatus.Content = ex.getExceptionMessage();
            }
        }
        private void txtCPF_KeyUp(object sender, KeyEventArgs e) {
            try {
                // Enter on the document field goes to the note when notes are asked for, and
                // otherwise confirms; confirm errors surface here as a warning.
                if(e.Key.Equals(Key.Enter)) {
                    if (Login.get.PDV.SolicitarObservacao)
                        this.txtObservacao.Focus();
                    else 
                       this.confirmForm();
                }
            } catch (Exception ex) {
                this.vendaRapidaUI.mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Warning, true);
                this.txtCPF.Focus();
            }
        }
        /// <summary>
        /// Enter moves from plate to mileage, and txtKM_KeyUp then moves on to the document field,
        /// following the order of the vehicle section.
        /// </summary>
        private void txtPlaca_KeyUp(object sender, KeyEventArgs e) {
            try {
                if (e.Key.Equals(Key.Enter))
                    this.txtKM.Focus();
            } catch (Exception ex) {
                this.vendaRapidaUI.mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Warning, true);
                this.txtPlaca.Focus();
            }
        }
        private void txtKM_KeyUp(object sender, KeyEventArgs e) {
            try {
                if (e.Key.Equals(Key.Enter))
                    this.txtCPF.Focus();
            } catch (Exception ex) {
                this.vendaRapidaUI.mensagemPdv(ex.getExceptionMessage(), "", MessageBoxImage.Warning, true);
                this.txtKM.Focus();
            }
        }
    }
}
