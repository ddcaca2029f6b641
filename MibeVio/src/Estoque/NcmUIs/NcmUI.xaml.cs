/*
 * Editor window for a single Ncm record. Every constructor first runs the shared start-up: user
 * check, XAML load, mode check, permission check, access log and a blank form. Each constructor
 * then either remembers the parent list view, loads a given record into the fields, or turns on
 * close-after-save mode. Saving copies the fields into obj and passes it to NcmBLL.save. Typing a
 * code and leaving that field loads the record with that code. When the window closes, the parent
 * list view, if one was given, reloads its grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf.Editors;
using BLL;
using Util.Exceptions;
using Util.Extensions;
using Entity;

namespace MibeVio.Estoque.NcmUIs
{
    /// <summary>
    /// Interaction logic for NcmUI.xaml
    /// </summary>
    public partial class NcmUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {

        public void Dispose()
        {
     
        }

        /// <summary>
        /// Parent list view whose grid is reloaded on close; it stays null when the window is
        /// opened through the bool constructor.
        /// </summary>
        private Ncm_View formPai = null;
        /// <summary>
        /// When true, every successful save re-reads the record by its code into obj and closes the
        /// window, whichever save action was used.
        /// </summary>
        bool closeOnSave = false;
        public NcmUI(Ncm_View pai)
        {
            initializeWindow();
            formPai = pai;
        }
        public NcmUI(Entity.Ncm o, Ncm_View pai)
        {
            initializeWindow();
            // obj has to be assigned after initializeWindow, because its clearForm call replaces
            // obj with a new empty Ncm.
            obj = o;
            fillForm();
            formPai = pai;
        }

        public NcmUI(bool close)
        {
            initializeWindow();
            obj = new Entity.Ncm();
            closeOnSave = close;
        }

        void initializeWindow()
        {
            App.valCurrentUserActive(Login.get.TipoSerial);

            // InitializeComponent must run before clearForm below, which sets and focuses controls
            // created by the XAML.
            this.InitializeComponent();
            BLL.CommonBLL.verifBlockedByModoBridge();

            CommonBLL.valPermissao(Tela.Ncm, BLL.Tipo.ACESSOU); LogBLL.save(BLL.Tipo.ACESSOU, Tela.Ncm.logAcessou(), Tela.Ncm);

            clearForm();
        }
        public Entity.Ncm obj = new Entity.Ncm();
        void clearForm()
        {
            txtCodigo.Text = string.Empty;
            txtCodigo.IsEnabled = true;
            txtCategoria.Text = string.Empty;
            txtDescricao.Text = string.Empty;
            txtInicioVigencia.Text = string.Empty;
            txtFimVigencia.Text = string.Empty;

            obj = new Entity.Ncm();
            bStatus.Content = string.Empty;
            txtCodigo.Focus();
        }
        /// <summary>
        /// close only matters when closeOnSave is false. ExceptionFP messages go to the status
        /// label, and any other exception is shown in a message box.
        /// </summary>
        void saveForm(bool close)
        {
            try
            {
                obj.Codigo = txtCodigo.Text;
                obj.Categoria = txtCategoria.Text;
                obj.Descricao = txtDescricao.Text;
                obj.InicioVigencia = this.txtInicioVigencia.getDateTimeValue();
                obj.FimVigencia = this.txtFimVigencia.getDateTimeValue();
                
                NcmBLL.save(obj);
                

                // After a successful save the code field is locked, so the code of the saved
                // record can no longer be edited in this form.
                txtCodigo.IsEnabled = false;
                bStatus.Content = "Gravado.";
                if (closeOnSave)
                {
                    obj = NcmBLL.get(obj.Codigo);
                    this.Close();
                }
                else
                    if (close) this.Close();

            }
            catch (ExceptionFP f)
            {
                bStatus.Content = f.getExceptionMessage();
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

        private void btnSalvarContinue_Click(object sender, RoutedEventArgs e)
        {
            saveForm(false);
        }

        private void btnLimpar_Click(object sender, RoutedEventArgs e)
        {
            this.clearForm();
        }

        void fillForm()
        {
            // A record with an empty code leaves the fields untouched, so a blank or new Ncm does
            // not overwrite what the user typed.
            if (!obj.Codigo.Equals(string.Empty))
            {
                txtCodigo.Text = obj.Codigo;
                txtCategoria.Text = obj.Categoria;
                txtDescricao.Text = obj.Descricao;
                this.txtInicioVigencia.EditValue = obj.InicioVigencia.toDateTimeOrNull();
                this.txtFimVigencia.EditValue = obj.FimVigencia.toDateTimeOrNull();
                txtCodigo.IsEnabled = false;
            }
        }



        /// <summary>
        /// Leaving the code field with text in it turns the form into an edit of the record stored
        /// under that code.
        /// </summary>
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCodigo.Text))
            {
                obj = NcmBLL.get(txtCodigo.Text);
                fillForm();
            }
        }

        /// <summary>
        /// These keys mirror the buttons: F2 saves and closes, F3 saves and stays open, F5 clears
        /// the form.
        /// </summary>
        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                saveForm(true);
            else
                if (e.Key == Key.F3)
                saveForm(false);
            else
                if (e.Key == Key.F5)
                clearForm();
        }

        private void DXRibbonWindow_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                this.formPai.updateGrid();
        }

    }
}
