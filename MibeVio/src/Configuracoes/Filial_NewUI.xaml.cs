/*
 * Creates a new branch from a code and name typed by the user. Construction checks the user
 * session and the insert permission, logs the access, then clears the form. Leaving the code field
 * loads the entity for that code, and when that entity has a code above zero the fields and the
 * save button are disabled. Saving fills the entity for the code with the form values and passes
 * it to FilialBLL.createNewFilialTransaction while a splash screen is shown. Closing the window
 * refreshes the parent Filial_View list.
 */
namespace MibeVio.Configuracoes
{
    using BLL;
    using System;
    using Util.Exceptions;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Xpf.Ribbon;
    using BLL.Configs;
    using Entity.Configs;
    using static Entity.Extensions;
    using Entity;

    public partial class Filial_NewUI : DXRibbonWindow
    {
        #region "Vars. Globais"
        /// <summary>
        /// This field is static, so the entity from the last code lookup is shared by every
        /// instance of this window. clearForm resets it to a new Filial.
        /// </summary>
        static Entity.Filial selObj;
        /// <summary>
        /// This is the parent list window; it is refreshed when this window closes.
        /// </summary>
        Filial_View winPai;
        #endregion

        #region "Load/Save/Clear/Fill"

        public Filial_NewUI(Filial_View p)
        {
            winPai = p;
            initializeWindow();
        }

        /// <summary>
        /// Inicializa os componentes e valida se a tela pode ser acessada
        /// </summary>
        private void initializeWindow()
        {
            App.valCurrentUserActive(Entity.Login.get.TipoSerial);

            InitializeComponent();

            CommonBLL.valPermissao(Tela.Filial, Tipo.Inserir);
            // The access is logged only after the permission check, so it is skipped when that
            // check throws.
            LogBLL.save(Tipo.Inserir, Tela.Filial.logAcessou(), Tela.Filial);

            clearForm();
        }


        private void saveForm(bool close)
        {
            try
            {
                App.setSplashScreen("Aguarde estamos criando a filial...", true);

                // The save starts from the entity that FilialBLL.get returns for the typed code,
                // then overwrites its Codigo and Nome with the form values.
                Entity.Filial obj = FilialBLL.get(txtCodigo.getIntValue());
                obj.Codigo = txtCodigo.getIntValue();
                obj.Nome = txtNome.getStringValue();

                FilialBLL.createNewFilialTransaction(obj);
                // F3 passes false, so the window stays open after saving.
                if (close) this.Close();
            }
            catch (Exception exc)
            {
                // On failure the window stays open and the error is shown in the status bar.
                App.hideSplashScreen();
                bStatus.Content = exc.getExceptionMessage();
            }
            finally
            {
                App.hideSplashScreen();
            }
        }

        /// <summary>
        /// Preenche os campos a partir de um objeto Entity
        /// </summary>
        private void fillform()
        {
            // An entity without a positive code leaves the form untouched. A found entity locks
            // the form, and F2 and F3 also check btnGravar, so it cannot be saved from here.
            if (selObj.Codigo > 0)
            {
                txtCodigo.Text = selObj.Codigo.ToString();
                txtNome.Text = selObj.Nome;

                txtCodigo.IsEnabled = false;
                txtNome.IsEnabled = false;
                btnGravar.IsEnabled = false;
            }
        }

        /// <summary>
        /// Limpa os campos deixado pronto para uma nova inserção
        /// </summary>
        private void clearForm()
        {
            txtCodigo.Text = string.Empty;
            txtNome.Text = string.Empty;
            bStatus.Content = string.Empty;

            txtCodigo.IsEnabled = true;
            txtNome.IsEnabled = true;
            btnGravar.IsEnabled = true;

            // A new entity with no code means a later fillform call does nothing until a lookup
            // replaces it.
            selObj = new Entity.Filial();

            txtCodigo.Focus();
        }
        #endregion

        #region "Eventos"
        //###############################################
        //Eventos
        //###############################################
        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A suggested code is filled only while the code field is editable, not after a loaded
            // branch has locked the form.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = FilialBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }
        //###############################################
        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }
        //###############################################
        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }
        //###############################################
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty field skips the lookup and leaves the form as it is.
            if (!string.IsNullOrEmpty(txtCodigo.DisplayText))
            {
                selObj = FilialBLL.get(txtCodigo.getIntValue());
                fillform();
            }
        }

        private void bStatusRefresh(string status)
        {
            this.Dispatcher.Invoke(new Action(() => { this.bStatus.Content = status; }), null);
            App.DoEvents();
        }

        #endregion

        #region "Eventos do Teclado"
        /// <summary>
        /// Eventos para atalho do teclado
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays open, and F5 clears; both saves need the
            // save button to be enabled.
            if (e.Key == Key.F2)
            {
                if (btnGravar.IsEnabled) saveForm(true);
            }
            else if (e.Key == Key.F3)
            {
                if (btnGravar.IsEnabled) saveForm(false);
            }
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The parent list is refreshed on every close, whether or not anything was saved.
            winPai.updateLinq();
        }

        #endregion
    }
}
