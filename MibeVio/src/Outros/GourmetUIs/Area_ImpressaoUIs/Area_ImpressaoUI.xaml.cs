/*
 * Drives the window for creating or editing one Area_Impressao record, keyed by a numeric code and
 * holding a name. Every constructor runs the same setup (active-user check, screen permission
 * check, access log, blank form) before anything else. Leaving the code box loads any record with
 * that code. Saving looks the record up by code again, copies the form values onto it and hands it
 * to the BLL. When the window was opened from Area_Impressao_View, closing it refreshes that
 * view's grid.
 */
using DevExpress.Xpf.Grid;
using Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MibeVio.Outros.GourmetUIs.Area_ImpressaoUIs
{
    /// <summary>
    /// Interaction logic for Area_ImpressaoUI.xaml
    /// </summary>
    public partial class Area_ImpressaoUI : DevExpress.Xpf.Ribbon.DXRibbonWindow, IDisposable
    {
        bool closeOnSave;
        Area_Impressao_View formPai;

        public void Dispose()
        {

        }
        /// <summary>
        /// Record being edited; clearForm and saveForm both replace it.
        /// </summary>
        public Entity.Area_Impressao selObject = new Entity.Area_Impressao();
        public Area_ImpressaoUI(bool close)
        {
            selObject = new Entity.Area_Impressao();
            closeOnSave = close;
            initializeWindow();
        }
        /// <summary>
        /// Opens on a blank form with the list view kept so that closing this window refreshes its
        /// grid.
        /// </summary>
        public Area_ImpressaoUI(Area_Impressao_View pai)
        {
            initializeWindow();
            formPai = pai;
        }
        public Area_ImpressaoUI(Entity.Area_Impressao o, Area_Impressao_View pai)
        {
            // initializeWindow ends in clearForm, which replaces selObject, so the passed record
            // must be assigned after it or it would be lost.
            initializeWindow();
            selObject = o;
            formPai = pai;
            fillForm(selObject);
        }

        private void initializeWindow()
        {
            // clearForm touches the XAML controls, so it has to run after InitializeComponent.
            App.valCurrentUserActive();
            this.InitializeComponent();
            BLL.CommonBLL.valPermissao(Entity.Tela.Area_Impressao, BLL.Tipo.Acesso);
            BLL.LogBLL.save(BLL.Tipo.Acesso, Entity.Tela.Area_Impressao.logAcessou(), Entity.Tela.Area_Impressao);
            clearForm();
        }

        #region "Form Functions"
        private void fillForm(Entity.Area_Impressao o)
        {
            // A code of 0 or less is treated as a new record: the form stays blank and the code
            // stays editable.
            if (o.Codigo > 0)
            {
                txtCodigo.Text = o.Codigo.ToString();
                 txtNome.Text = o.Nome;

                // Once a record is loaded, its code is locked so it cannot be changed.
                txtCodigo.IsEnabled = false;
            }
        }

        private void fillForm()
        {
                if (!string.IsNullOrEmpty(txtCodigo.DisplayText))
                {
                    // The typed code is parsed as an int and used to fetch the stored record.
                    Entity.Area_Impressao o = BLL.Area_ImpressaoBLL.get(Int32.Parse(txtCodigo.DisplayText));
                    fillForm(o);
                }
        }
        private void clearForm()
        {
            selObject = new Entity.Area_Impressao();

            txtCodigo.Text = string.Empty;
            txtNome.Text = string.Empty;

            txtCodigo.IsEnabled = true;
            txtCodigo.Focus();
        }
        #endregion

        //Form Events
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
            clearForm();
        }

        private void MetroWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // F2 saves and closes, F3 saves and stays open for the next entry, and F5 clears the
            // form.
            if (e.Key == Key.F2)
                saveForm(true);
            else if (e.Key == Key.F3)
                saveForm(false);
            else if (e.Key == Key.F5)
                clearForm();
        }

        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateGrid();
        }

        //Fill Controls
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }


        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is only offered while the code box is editable, which means no existing
            // record is loaded.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = BLL.Area_ImpressaoBLL.nextCodigo().ToString();
                txtNome.Focus();
            }
        }

        private void saveForm(bool close)
        {
            try
            {
                // The record is fetched again by the typed code, so saving a code that already
                // exists updates that record and not the one loaded earlier.
                selObject = BLL.Area_ImpressaoBLL.get(txtCodigo.getIntValue());

                selObject.Codigo = txtCodigo.getIntValue();
                 selObject.Nome = txtNome.DisplayText;

                BLL.Area_ImpressaoBLL.save(selObject);

                bStatus.Content = "Gravado.";
                // The window closes only after a save succeeds, because any exception skips this
                // line.
                if (close)
                    this.Close();
            }
            catch (Util.Exceptions.ExceptionFP ext)
            {
                // Messages from ExceptionFP go to the status bar, and any other exception is shown
                // in a message box.
                bStatus.Content = ext.getExceptionMessage();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.getExceptionMessage());
            }
        }
    }
}
