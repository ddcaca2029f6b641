/*
 * Edits one Setor record in a window: a code field and a name field are loaded from and saved
 * through BLL.SetorBLL, with a permission check and a log entry on access and on each save.
 * Leaving the code field loads any existing record with that code and locks the field. Keys and
 * buttons share saveForm, which either closes the window or keeps it open. On close, the parent
 * view's grid is refreshed so it shows the changes.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;
using Entity;
using static Entity.Keys;
using System;
using System.Windows;
using System.Windows.Input;
using Util.Exceptions;

namespace MibeVio.Outros.GourmetUIs.SetorUIs
{
    public partial class SetorUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Parent list view, which may be null; win_Closed refreshes its grid only when it is set.
        /// </summary>
        private Setor_View formPai;

        public void Dispose()
        {
        }

        /// <summary>
        /// Record being edited. clearForm and fillForm replace it, so it is not always the instance
        /// passed to the constructor.
        /// </summary>
        public Setor obj = new Setor();

        public SetorUI(Setor_View pai)
        {
            formPai = pai;
            initializeWindow();
        }

        public SetorUI(Setor o, Setor_View pai)
        {
            // initializeWindow must run first, because it calls clearForm, which resets obj;
            // assigning o afterwards keeps the record that was passed in.
            initializeWindow();
            obj = o;
            // txtCodigo is empty after clearForm, so fillForm skips the lookup and only copies o's
            // fields into the editors.
            fillForm();
            formPai = pai;
            txtCodigo.IsEnabled = false;
        }

        private void initializeWindow()
        {
            App.valCurrentUserActive(TIPO_SERIAL.GOURMET);

            InitializeComponent();

            //Verificar se o usuário tem acesso a essa tela
            BLL.CommonBLL.valPermissao(Tela.Setor, BLL.Tipo.Acessar);

            BLL.LogBLL.save(BLL.Tipo.Acessar, Tela.Setor.logAcessou(), Tela.Setor);
            clearForm();

            // A class handler runs for every TextEdit in the application, not only this window's.
            // SelectAll is queued through the Dispatcher so that it runs after focus handling has
            // finished.
            EventManager.RegisterClassHandler(typeof(DevExpress.Xpf.Editors.TextEdit),
                                                UIElement.GotFocusEvent,
                                                new RoutedEventHandler(
                                                    (s, e) => ((DevExpress.Xpf.Editors.TextEdit)s).Dispatcher.BeginInvoke(new SimpleDelegate(((DevExpress.Xpf.Editors.TextEdit)s).SelectAll))
                                                )
                                              );
        }

        private void clearForm()
        {
            txtCodigo.IsEnabled = true;

            txtCodigo.EditValue = null;

            txtNome.EditValue = null;

            obj = new Setor();
            fillForm();

            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }

        private void saveForm(bool close)
        {
            try
            {
                // Runs before any field is copied into obj, so an oversized code never reaches
                // obj.Codigo.
                validForm();

                obj.Codigo = txtCodigo.getIntValue();
                obj.Nome = txtNome.DisplayText;

                //Verificar se o usuário tem acesso a essa tela
                BLL.CommonBLL.valPermissao(Tela.Setor, BLL.Tipo.Inserir);

                BLL.SetorBLL.save(obj);

                BLL.LogBLL.save(BLL.Tipo.Inserir, Tela.Setor.logGravou("Ide: " + obj.Ide.ToString() + " Codigo: " + obj.Codigo.ToString() + " Setor: " + obj.Nome + " Data Alteracao: " + obj.Data_Alteracao.ToString()), Tela.Setor);

                bStatus.Content = "Gravado";

                if (close)
                    this.Close();
            }
            catch (ExceptionFP ex)
            {
                // ExceptionFP messages go to the status bar. Any other exception is shown in a
                // message box.
                bStatus.Content = ex.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }

        private void btnGravar_Click(object sender, RoutedEventArgs e)
        {
            saveForm(true);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            clearForm();
        }

        private void fillForm()
        {
            // Typing a code looks up that record. For example, entering 7 and leaving the field
            // calls get(7); if the result's Codigo is 7, the field is locked and the name is
            // filled in.
            if (!string.IsNullOrEmpty(txtCodigo.Text))
            {
                int intCod;
                if (int.TryParse(txtCodigo.Text, out intCod))
                    obj = BLL.SetorBLL.get(intCod);

                if (obj.Codigo > 0)
                    txtCodigo.IsEnabled = false;
            }

            // A Codigo of 0 or less means no stored record, so the editors are left as they are.
            if (obj.Codigo > 0)
            {
                txtCodigo.Text = obj.Codigo.ToString();
                txtNome.Text = obj.Nome;
            }
        }

        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and keeps the window open, and F5 clears the form.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is offered only while the code field is editable, which means no existing
            // record is loaded.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = BLL.SetorBLL.nextCodigo().ToString();

                txtNome.Focus();
            }
        }

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateGrid();
        }

        private delegate void SimpleDelegate();

        private void validForm()
        {
            // The text is read as a decimal, so a code above int.MaxValue can be detected instead
            // of overflowing.
            if (App.getDecimalTextBox(txtCodigo.DisplayText) > int.MaxValue)
                throw new ExceptionFP("O código está maior que o valor máximo");
        }
    }
}
