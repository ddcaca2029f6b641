/*
 * A WPF window that lets a terminal switch bridge mode on or off and reset its bridge token, each
 * behind a numeric password checked against the branch's stored bridge password. On construction
 * it loads the bridge configuration, copies its activation flag into the login session, shows the
 * matching buttons and activation date, and reads the password of the configured default branch
 * or, if none, of the logged-in branch. Activate and deactivate share one handler that asks for
 * confirmation, saves the toggled state, refreshes the buttons and reloads the configuration. The
 * button handlers report errors in the status bar instead of rethrowing.
 */
using DevExpress.Xpf.Bars;
using System;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using Entity;
using Entity.Configs;
using BLL.Configs;
using DevExpress.Xpf.Editors;
using BLL;
using static Entity.Extensions;
using static Util.Extensions.GuidExtension;
using static Util.Extensions.IntExtension;

#nullable enable

namespace MibeVio.Configuracoes
{
    public partial class Bridge_AtivarUI : ThemedWindow
    {
        /// <summary>
        /// Filled by getModoBridge before any other member reads it; null! only silences the
        /// nullable warning until then.
        /// </summary>
        public Bridge_Config selObject = null!;
        private bool primeiroLogin;
        /// <summary>
        /// Holds the typed password only while a handler runs; ativaBridge puts it back to 0 when
        /// it finishes.
        /// </summary>
        public int senha = 0;
        /// <summary>
        /// Stays 0 when the branch's stored value does not parse as an integer, and 0 is treated as
        /// "no password registered", so no input can match it.
        /// </summary>
        public int SenhaFilial = 0;

        /// <summary>
        /// The flag is only passed on to saveAtivacao when the activation is saved.
        /// </summary>
        public Bridge_AtivarUI(bool _primeiroLogin)
        {
            primeiroLogin = _primeiroLogin;
            initializeWindow();
        }

        public void initializeWindow()
        {
            InitializeComponent();
            // Must run before updateControls, which reads selObject.
            getModoBridge();
            updateControls(selObject.DataAtivacao, selObject.Ativado);
            // Example: FilialPadrao 3 uses branch 3; FilialPadrao 0 falls back to the logged-in
            // branch's code.
            int pFilial = Bridge_ConfigBLL.get(false).FilialPadrao != 0 ? Bridge_ConfigBLL.get(false).FilialPadrao : Login.get.Filial.Codigo;
            
            int.TryParse(FilialBLL.get(pFilial)!.CryptoSenhaBridge, out SenhaFilial);
            txtSenha.Focus();

        }

        private void getModoBridge()
        {
            try
            {
                // Any failure while loading is replaced by one generic exception, and the original
                // error is dropped.
                selObject = Bridge_ConfigBLL.get(false);
                Login.get.ModoBridge = selObject.Ativado;
            }
            catch
            {
                throw new Exception("Bridge não configurado corretamente");
            }
        }

        private void salvarAtivacao()
        {
            DateTime data =
                Bridge_ConfigBLL.saveAtivacao(selObject.Ativado, primeiroLogin);
            // selObject still holds the state from before the save, so the negated flag gives the
            // new state; e.g. it was active, so the Ativar button is shown. getModoBridge then
            // reloads selObject.
            updateControls(data, !selObject.Ativado);
            this.getModoBridge();
        }

        private void ativaBridge()
        {
            try
            {
                bStatus.Content = string.Empty;
                this.senha = txtSenha.getIntValue();
                // The password must match and be non-zero, so a branch without a parsable password
                // rejects every input.
                if (this.senha == SenhaFilial && this.senha != 0)
                {
                    string txtSim, txtInfo;
                    if(selObject.Ativado)
                    {
                        txtSim = "desativar";
                        txtInfo = "Ao desativar o modo bridge nesse terminal o sistema voltará a gerar sequência de venda e " +
                            "o terminal voltará a trabalhar em modo on-line. " +
                            "Se não tiver certeza sobre essa desativação, consulte nosso suporte.";
                    }
                    else
                    {
                        txtSim = "ativar";
                        txtInfo = "Ao ativar o modo bridge nesse terminal o sistema não ira gerar mais sequência de venda e " +
                            "o terminal passará a trabalhar em modo off-line, sincronizando as informações com o servidor " +
                            "periodicamente. " +
                            "Se não tiver certeza sobre essa ativação, consulte nosso suporte.";
                    }
                    MessageBoxResult messageBoxResult = MessageBox.Show(txtInfo + System.Environment.NewLine + System.Environment.NewLine + "Deseja realmente " + txtSim +
                        " o modo bridge?", "Aviso", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (messageBoxResult == MessageBoxResult.Yes)
                    {
                        // A token is generated only when switching on, not when switching off.
                        if(!selObject.Ativado)
                            Bridge_ConfigBLL.genTokenIfIsEmpty();
                        this.salvarAtivacao();
                    }
                }
                else
                    
                    if (SenhaFilial.Equals(0))
                        bStatus.Content = "Senha bridge não cadastrada na filial";
                    else
                        bStatus.Content = "Senha bridge incorreta";

            }
            catch(FormatException)
            {   bStatus.Content = "Senha bridge incorreta";                   }
            catch (Exception ex)
            {   bStatus.Content = Entity.Extensions.getExceptionMessage(ex);                    }
            finally
            { 
                // Runs whether the user confirmed, declined or hit an error, so the typed password
                // never stays in the field.
                senha = 0;
                txtSenha.Text = string.Empty;
                txtSenha.Focus();
            }
        }

        private void updateControls(DateTime data, bool atualSituacao)
        {
            if (atualSituacao)
            {
                biDesativar.IsVisible = true;
                biAtivar.IsVisible = false;
                // The reset button appears only while bridge mode is active and the session token
                // is not empty; otherwise its visibility is left as it was.
                if (Util.Extensions.GuidExtension.isNotEmpty(Login.get.TokenBridge))
                    biResetarToken.IsVisible = true;
            }
            else
            {
                biResetarToken.IsVisible = false;
                biDesativar.IsVisible = false;
                biAtivar.IsVisible = true;
            }

            // A date in year 1900 means "never activated" and leaves the label blank.
            if (data.Year.Equals(1900))
                lblData_Ativacao.Text = string.Empty;
            else
                lblData_Ativacao.Text = data.ToShortDateString();
        }

        /// <summary>
        /// Both buttons run the same handler, which picks the direction from selObject.Ativado.
        /// </summary>
        private void biAtivar_ItemClick(object sender, ItemClickEventArgs e)
            => this.ativaBridge();

        private void biDesativar_ItemClick(object sender, ItemClickEventArgs e)
            => this.ativaBridge();

        private void biResetarToken_ItemClick(object sender, ItemClickEventArgs e)
        {
            bStatus.Content = string.Empty;
            try
            {
                this.senha = txtSenha.getIntValue();
                // Same check as ativaBridge. Here the field is cleared only after a confirmed
                // reset.
                if (this.senha.Equals(this.SenhaFilial) && this.senha.isNotZero())
                {
                    if (MessageBox.Show("Ao gerar um novo token os movimentos pendentes de sincronia com token antigo não serão sincronizados. Será necessário reinicar o bridge (caso esteja aberto) para que a modificação tenha efeito. Tem certexa que deseja gerar o novo token?", "Resetar token",
                        MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.Yes))
                    {
                        Bridge_ConfigBLL.resetToken();
                        bStatus.Content = "Token resetado com sucesso.";
                        senha = 0;
                        txtSenha.Text = string.Empty;
                    }
                }
                else
                {
                    // Mismatches are thrown so the catch below shows them through the same message
                    // path as other errors.
                    if (this.SenhaFilial.Equals(0))
                        throw new Exception("Senha bridge não cadastrada na filial");
                    else
                        throw new Exception("Senha bridge incorreta");
                }
            }
            catch (Exception ex)
            {   bStatus.Content = Entity.Extensions.getExceptionMessage(ex);                    }
        }
    }
}
