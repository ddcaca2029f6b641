/*
 * Provides a window for creating or editing one country record (Pais) through the PaisBLL layer,
 * opened either blank, with a record to edit, or in pick-and-return mode. Every constructor runs
 * initializeWindow, which checks the user, permission and logs access before clearing the fields.
 * When the code field loses focus, an existing record is looked up and loaded. Saving re-reads the
 * record by code, overwrites its fields and persists it. Afterwards the window closes, stays open,
 * or hides so a caller can read selectedObject. Closing the window asks the parent list, if any,
 * to refresh.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Entity;
using BLL;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Bars;

namespace MibeVio.CRM.PaisesUIs
{
    public partial class PaisUI : DXRibbonWindow, IDisposable
    {
        /// <summary>
        /// Empty new Pais after clearForm; set to the saved record only in closeOnSave mode, for
        /// the opener to read after the window hides.
        /// </summary>
        public Pais selectedObject;
        
        /// <summary>
        /// Armazena se o form deverá ser fechado após salvar ou não.
        /// </summary>
        private bool closeOnSave;
        
        /// <summary>
        /// Parent list refreshed in win_Closed; stays null when opened through the Boolean
        /// constructor, so no refresh happens then.
        /// </summary>
        private Pais_View formPai;


        public void Dispose()
        {
            
        }

        /// <summary>
        /// Opens a blank form that refreshes the given list on close. clearForm inside
        /// initializeWindow replaces selectedObject again.
        /// </summary>
        public PaisUI(Pais_View pai)
        {
            selectedObject = new Pais();
            closeOnSave = false;
            formPai = pai;
            initializeWindow();
        }

        /// <summary>
        /// initializeWindow runs first because its clearForm empties the fields; filling before it
        /// would be wiped. fillForm does nothing unless the record's Ide is set.
        /// </summary>
        public PaisUI(Pais o, Pais_View pai) 
        {
            initializeWindow();
            selectedObject = o;
            fillForm(selectedObject);
            formPai = pai;
        }
        /// <summary>
        /// Pick mode: with close true, a successful save hides the window and exposes the saved
        /// record in selectedObject.
        /// </summary>
        public PaisUI(Boolean close)
        {
            selectedObject = new Pais();
            closeOnSave = close;
            initializeWindow();
        }
        private void initializeWindow() 
        {
            // The user check runs before InitializeComponent. clearForm touches the controls, so
            // it must come after InitializeComponent.
            App.valCurrentUserActive(Login.get.TipoSerial);
            InitializeComponent();
            CommonBLL.verifBlockedByModoBridge();
                        CommonBLL.valPermissao(Tela.Pais, Tipo.Acessar);
            LogBLL.save(Tipo.Acessar, Tela.Pais.logAcessou(), Tela.Pais);
            
            clearForm();
        }

        private void clearForm()
        {
            try
            {
                selectedObject = new Pais();
                
                txtCodigo.Text = string.Empty;
                txtCodigo.IsEnabled = true;
                txtCodigoPais.Text = string.Empty;
                txtCodigoPais.IsEnabled = true;
                txtNome.Text = string.Empty;
                
                bStatus.Content = string.Empty;
                                
                txtCodigo.Focus();                
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
            }
        }

        /// <summary>
        /// Saving loads the record for the typed code and then overwrites code, country code and
        /// name. Re-saving the same code updates that record. Errors leave the window open with the
        /// message in the status bar.
        /// </summary>
        private void saveForm(bool close)
        {
            try
            {

                Pais o = PaisBLL.get(txtCodigo.getIntValue());
                o.Codigo = txtCodigo.getIntValue();
                o.Codigo__Pais = txtCodigoPais.Text;
                o.Nome = txtNome.Text;
                
                PaisBLL.saveTransaction(o);

                // Locks the code so later saves in save-and-continue target the same record.
                txtCodigo.IsEnabled = false;
                                
                bStatus.Content = "Gravado.";
                
                // In closeOnSave mode the close flag is ignored: both save buttons and F2/F3 hide
                // the window. Hide is used rather than Close.
                if (closeOnSave)
                {
                    selectedObject = o;
                    Hide();
                }
                else
                {
                    if (close) Close();
                }
                
            }
            catch (Exception ex)
            {
                bStatus.Content = ex.getExceptionMessage();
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
            clearForm();
        }
        private void fillForm(Pais o)
        {
            // A Guid.Empty Ide is treated as "not found", so the fields are left as typed.
            if (!o.Ide.Equals(Guid.Empty))
            {
                txtCodigo.Text = o.Codigo.ToString();
                txtCodigoPais.Text = o.Codigo__Pais;
                txtNome.Text = o.Nome;
                
                txtCodigo.IsEnabled = false;
            }
        }
        private void fillForm()
        {

            // Lookups only run while the form holds no loaded record. Lookup by numeric code is
            // preferred; the country-code text is used only when the code box is empty.
            if (!string.IsNullOrEmpty(txtCodigo.Text) && selectedObject.Ide.Equals(Guid.Empty))
            {
                Pais woc = PaisBLL.get(txtCodigo.getIntValue());
                fillForm(woc);
            }
            else if (!string.IsNullOrEmpty(txtCodigoPais.Text) && selectedObject.Ide.Equals(Guid.Empty))
            {
                Pais woc = PaisBLL.get(txtCodigoPais.Text, "");
                fillForm(woc);
            }
        }
        private void txtCodigo_LostFocus(object sender, RoutedEventArgs e)
        {
            fillForm();
        }

        /// <summary>
        /// F2 saves and closes, F3 saves and keeps the window open, F5 clears the form.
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

        private void win_Closed(object sender, EventArgs e)
        {
            if (formPai != null)
                formPai.updateLinq();
        }

        private void newCodigo_Click(object sender, RoutedEventArgs e)
        {
            // A new code is only suggested while the code is still editable, that is, before a
            // record is loaded or saved.
            if (txtCodigo.IsEnabled)
            {
                txtCodigo.Text = PaisBLL.nextCodigo().ToString();
                txtCodigoPais.Focus();
            }
        }

    }
}
